/*
 * Puts a versioned byte cache in front of a UniWeb GET. StartRequest looks up the URL's cache name
 * and version. On a hit no network request is made and the first Update reports success with the
 * cached bytes. On a miss the normal request runs and a successful non-empty result is written
 * back. Any error clears the cache entry for that name.
 */
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.Unity
{
    internal class WebRequestCached : UniWeb.WebRequest
    {
        readonly int _version = -1;
        private string _name;
        private CacheData _cached;
        private bool _loadFromCache;

        public WebRequestCached(string url, int version) :
            base(url)
        {
            _version = version;
        }

        protected override void OnDispose()
        {            
            if (_cached != null)
            {
                _cached.Dispose();
                _cached = null;
            }
            base.OnDispose();
        }

        internal override void StartRequest()
        {
            _name = _nameProvider.GetName(Url);
            _cached = _cache.GetBytes(_name, _version);
            if (_cached == null)
            {
                base.StartRequest();
            }
            else
            {
                _loadFromCache = true;
            }
        }

        internal override bool Update()
        {
            if (_loadFromCache)
            {
                InvokeDone();
                return true;
            }

            var result = base.Update();
            // Only a finished response with at least one byte and no error is stored.
            if (result && Bytes.Length > 0 && ErrorCode == LoaderErrorCode.NoError)
            {
                _cache.SetBytes(_name, _version, Bytes);
            }

            return result;
        }

        public override byte[ ] Bytes
        {
            get
            {
                if (_loadFromCache)
                {
                    if (_cached != null)
                        return _cached.Data;
                    return new byte[0];
                }

                return base.Bytes;
            }
        }

        public override void SetError(LoaderErrorCode errorCode, string errorMessage)
        {
            base.SetError(errorCode, errorMessage);

            if (errorCode != LoaderErrorCode.NoError)
            {                
                // Also runs for errors raised inside the base Update, since SetError is virtual.
                _cache.ClearCache(_name);
            }
        }
    }
}
