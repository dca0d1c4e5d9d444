/*
 * Serves a URL from a version-keyed local byte cache when it can and downloads it otherwise,
 * storing successful downloads back in the cache. StartRequest picks the path: on a cache hit no
 * network request starts, Update finishes on its first call, and Bytes returns the cached data.
 * Any error clears the cached entry for the name.
 */
using Elravan.Log;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    internal class WebRequestCached : WebRequest
    {
        private string _name;
        private CacheData _cached;
        private bool _loadFromCache;

        /// <summary>
        /// Cache entries are keyed by the name derived from the URL plus this version, so a
        /// different version misses the cache.
        /// </summary>
        private readonly int _version = -1;

        public WebRequestCached(string url, int version) : base(url)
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

        override internal void StartRequest()
        {
            _name = _nameProvider.GetName(Url);
            _cached = _cache.GetBytes(_name, _version);

            if (_cached == null)
            {
                base.StartRequest();
                return;
            }

            _loadFromCache = true;

            Tracer.Log("create request from cache", TagType.Resources);
        }

        public override float Progress
        {
            get
            {
                return 0;
            }
        }

        override internal bool Update()
        {
            if (_loadFromCache)
            {
                InvokeDone();
                return true;
            }

            bool done = base.Update();
            // Only a finished download with bytes and no error is cached, so empty or failed
            // responses are not stored.
            if (done && base.Bytes.Length > 0 && ErrorCode == LoaderErrorCode.NoError)
            {
                _cache.SetBytes(_name, _version, base.Bytes);
            }

            return done;
        }

        public override byte[] Bytes
        {
            get
            {
                return _loadFromCache ? _cached.Data : base.Bytes;
            }
        }

        public override void SetError(LoaderErrorCode errorCode, string errorMessage)
        {

            base.SetError(errorCode, errorMessage);

            if (errorCode != LoaderErrorCode.NoError)
            {
                _cache.ClearCache(_name);
            }
        }

    }
}
