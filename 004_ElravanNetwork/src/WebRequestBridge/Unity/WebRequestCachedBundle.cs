using UnityEngine;

namespace Elravan.Network.WebRequestBridge.Unity
{
    internal class WebRequestCachedBundle : WebRequestBundle
    {
        private int _version;
        private string _crc;

        public WebRequestCachedBundle(string url, System.Collections.Generic.IEnumerable<IHttpField> paramsArray, System.Collections.Generic.IEnumerable<UrlRequestHeader> headers) : base(url, paramsArray, headers)
        {
        }

        public WebRequestCachedBundle(string url, byte[] binaryData) : base(url, binaryData)
        {
        }

        public WebRequestCachedBundle(string url) : base(url)
        {
        }

        public void Init(int ver, string crc)
        {
            _version = ver;
            _crc = crc;
        }

        override internal void StartRequest()
        {
            if (string.IsNullOrEmpty(_crc))
            {
                _wwwLoader = WWW.LoadFromCacheOrDownload(Url, _version);
            }
            else
            {
                // The CRC must be an unsigned decimal number such as "305419896". A value that
                // does not parse loads without a CRC check instead of failing.
                uint crcValue;
                if(uint.TryParse(_crc, out crcValue) == true){
                    _wwwLoader = WWW.LoadFromCacheOrDownload(Url, _version, crcValue);
                }else{
                    _wwwLoader = WWW.LoadFromCacheOrDownload(Url, _version);
                }
            }
            _timeoutStartTime = Time.time;
        }
    }
}
