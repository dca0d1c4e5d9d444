/*
 * Creates UniWeb request objects for each kind of call. Plain calls produce WebRequest, and a URL
 * with a version produces WebRequestCached. Bundle calls produce WebRequestBundle, or
 * WebRequestCachedBundle when a version is given. The returned object is configured but not
 * started.
 */
using System.Collections.Generic;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    internal class WebRequestFactory : Elravan.Network.WebRequestBridge.WebRequestFactory
    {
        public WebRequestFactory()
        {
        }
        
        public override WebRequestBase CreateWebRequest(string url, IEnumerable<IHttpField> paramsArray,
            IEnumerable<UrlRequestHeader> headers)
        {
            return new WebRequest(url, paramsArray, headers);
        }

        public override WebRequestBase CreateWebRequest(string url, IHttpRequestHelper helper,
            IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers)
        {
            return new WebRequest(url, helper, paramsArray, headers);
        }

        public override WebRequestBase CreateWebRequest(string url, byte[] binaryData)
        {
            return new WebRequest(url, binaryData);
        }

        public override WebRequestBase CreateWebRequest(string url, Dictionary<string, string> headersSet,
            byte[] binaryData)
        {
            return new WebRequest(url, headersSet, binaryData);
        }

        public override WebRequestBase CreateWebRequest(string url)
        {
            return new WebRequest(url);
        }

        /// <summary>
        /// A version selects the cached request type rather than a plain one.
        /// </summary>
        public override WebRequestBase CreateWebRequest(string url, int version)
        {
            return new WebRequestCached(url, version);
        }

        public override WebRequestBase CreateBundleRequest(string url)
        {
            return new WebRequestBundle(url);
        }

        public override WebRequestBase CreateBundleRequest(string url, int version)
        {
            // Without a CRC the version is passed with an empty CRC string.
            var request = new WebRequestCachedBundle(url);
            request.Init(version, string.Empty);
            return request;
        }

        /// <summary>
        /// A CRC alone gives a plain bundle request that is not cached, since caching is keyed by
        /// version.
        /// </summary>
        public override WebRequestBase CreateBundleRequest(string url, string crc)
        {
            var request = new WebRequestBundle(url);
            request.Init(crc);
            return request;
        }

        public override WebRequestBase CreateBundleRequest(string url, int version, string crc)
        {
            // With both version and CRC the request is cached, and downloaded bytes must pass the
            // CRC check before they are stored.
            var request = new WebRequestCachedBundle(url);
            request.Init(version, crc);
            return request;
        }
    }
}
