/*
 * Maps each kind of request to a concrete request class: plain requests, a version-cached request
 * and bundle requests. For bundles, a version selects WebRequestCachedBundle, which relies on
 * Unity's cache. Callers get back a WebRequestBase.
 */
using System.Collections.Generic;

namespace Elravan.Network.WebRequestBridge.Unity
{
    internal class WebRequestFactory : Elravan.Network.WebRequestBridge.WebRequestFactory
    {
        public WebRequestFactory()
        {
        }

        public override WebRequestBase CreateWebRequest(string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers)
        {
            return new WebRequest(url, paramsArray, headers);
        }

        public override WebRequestBase CreateWebRequest(string url, IHttpRequestHelper helper, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers)
        {
            return new WebRequest(url, helper, paramsArray, headers);
        }

        public override WebRequestBase CreateWebRequest(string url, byte[] binaryData)
        {
            return new WebRequest(url, binaryData);
        }

        public override WebRequestBase CreateWebRequest(string url, Dictionary<string, string> headersSet, byte[] binaryData)
        {
            return new WebRequest(url, binaryData);
        }

        public override WebRequestBase CreateWebRequest(string url)
        {
            return new WebRequest(url);
        }

        /// <summary>
        /// Here a version means a response cached under that version, not a bundle.
        /// </summary>
        public override WebRequestBase CreateWebRequest(string url, int version)
        {
            return new WebRequestCached(url, version);
        }

        public override WebRequestBase CreateBundleRequest(string url)
        {
            return new WebRequestBundle(url);
        }

        /// <summary>
        /// An empty CRC makes WebRequestCachedBundle load without a CRC check.
        /// </summary>
        public override WebRequestBase CreateBundleRequest(string url, int version)
        {
            var request = new WebRequestCachedBundle(url);
            request.Init(version,string.Empty);
            return request;
        }

        public override WebRequestBase CreateBundleRequest(string url, string crc)
        {
            return new WebRequestBundle(url);
        }

        /// <summary>
        /// The CRC is passed as text and parsed when the request starts; a string that does not
        /// parse falls back to loading without a check.
        /// </summary>
        public override WebRequestBase CreateBundleRequest(string url, int version, string crc)
        {
            var request = new WebRequestCachedBundle(url);
            request.Init(version,crc);
            return request;
        }
    }
}
