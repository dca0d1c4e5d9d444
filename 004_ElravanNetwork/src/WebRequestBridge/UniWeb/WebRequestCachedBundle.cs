/*
 * Loads an asset bundle from cached bytes when the cache holds this URL's name at the requested
 * version, and otherwise downloads it through the base bundle request. Downloaded bytes that pass
 * the CRC check are written back to the cache under that name and version. While a cached load
 * runs, Unity error logs are caught and turned into InvalidBundle errors. Any error drops the
 * cache entry for the name. Init sets version and CRC before StartRequest, and StartRequest
 * resolves the name that every later cache call uses.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    internal class WebRequestCachedBundle : WebRequestBundle
    {
        /// <summary>
        /// Cached copy found at start; while set, Bytes returns its data and OnDispose disposes it.
        /// </summary>
        private CacheData _cached;

        private string _name;

        private bool _loadFromCache;

        /// <summary>
        /// Stays -1 unless Init sets it; it is the version used both to look up and to store the
        /// cache entry.
        /// </summary>
        private int _version = -1;

        public WebRequestCachedBundle(string url, IEnumerable<IHttpField> paramsArray,
            IEnumerable<UrlRequestHeader> headers) : base(url, paramsArray, headers)
        {
        }

        public WebRequestCachedBundle(string url, byte[] binaryData) : base(url, binaryData)
        {
        }

        public WebRequestCachedBundle(string url) : base(url)
        {
        }

        /// <summary>
        /// The factory calls this right after construction and passes an empty CRC when the caller
        /// gave none.
        /// </summary>
        public void Init(int ver, string crc)
        {
            _version = ver;
            _crc = crc;
        }

        /// <summary>
        /// Unsubscribes the log handler too, so a request disposed mid-load stops reacting to later
        /// error logs.
        /// </summary>
        protected override void OnDispose()
        {
            Application.logMessageReceived -= LogMessageReceivedCallback;
            if (_cached != null)
            {
                _cached.Dispose();
                _cached = null;
            }

            base.OnDispose();
        }

        public override byte[] Bytes
        {
            get { return _cached != null ? _cached.Data : base.Bytes; }
        }

        internal override void StartRequest()
        {
            // The name is resolved first because the lookup here, SetBytes and every ClearCache
            // call key on it.
            _name = WebRequestFormBased._nameProvider.GetName(Url);
            _cached = WebRequestFormBased._cache.GetBytes(_name, _version);
            // On a cache miss the normal download runs, and its bytes are stored later in
            // AdditionalLoadingActionsDone.
            if (_cached == null)
            {
                base.StartRequest();
                return;
            }

            _loadFromCache = true;
            
            try
            {
                // Subscribed from the load call until the load finishes so that error logs raised
                // during it become InvalidBundle errors.
                Application.logMessageReceived += LogMessageReceivedCallback;
                Tracer.Log(string.Format("Loading bundle from loaded cache name: {0} version: {1}", _name, _version),
                    TagType.WWW);
                _bundleRequest = AssetBundle.LoadFromMemoryAsync(_cached.Data);
            }
            catch (Exception ex)
            {
                var message = ex.ToString();
                Tracer.LogError("Exception on bundle2 extract : " + _name + " \n" + message, TagType.WWW);
                SetError(LoaderErrorCode.InvalidBundle, message);
            }
            finally
            {
                // If the load call threw or returned no request, no load will finish to
                // unsubscribe, so it is done here.
                if (_bundleRequest == null)
                {
                    Application.logMessageReceived -= LogMessageReceivedCallback;
                }
            }
        }

        /// <summary>
        /// Any Error or Exception log raised anywhere while subscribed marks this request as
        /// failed.
        /// </summary>
        private void LogMessageReceivedCallback(string msg, string trace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception)
            {
                //AssetBundle from memory called on II2CPP is working differently than on Mono
                //On Mono, there is no exceptions throwing on wrong bundle caused by additional assets missing
                //so this code should route to correct error handling for other platforms
                SetError(LoaderErrorCode.InvalidBundle, msg);
            }
        }

        /// <summary>
        /// Returns true once the request has finished. Errors are checked first, so an error set by
        /// the log callback or SetError ends the request before any load completes.
        /// </summary>
        internal override bool Update()
        {
            if (ErrorCode != LoaderErrorCode.None)
            {
                Application.logMessageReceived -= LogMessageReceivedCallback;
                WebRequestFormBased._cache.ClearCache(_name);
                InvokeError();
                return true;
            }

            if (_loadFromCache)
            {
                if (AdditionalLoadingActionsDone())
                {
                    Application.logMessageReceived -= LogMessageReceivedCallback;
                    // Checked again because the log callback can set an error while the load is
                    // finishing.
                    if (ErrorCode != LoaderErrorCode.None)
                    {
                        Tracer.LogWarning(string.Format("Failed to load bundle from cache ({0}), clearing cache, name: {1}",ErrorCode, _name), TagType.WWW);
                        
                        WebRequestFormBased._cache.ClearCache(_name);
                        InvokeError();
                    }
                    else
                    {
                        Tracer.Log(string.Format("Load from cache is done, name: {0}", _name), TagType.WWW);
                        
                        InvokeDone();
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }

            return base.Update();
        }

        /// <summary>
        /// Cached bytes count as passing, since they are stored only after passing this check on
        /// download.
        /// </summary>
        protected override bool CheckCrc()
        {
            return _loadFromCache || base.CheckCrc();
        }

        protected override bool AdditionalLoadingActionsDone()
        {
            // Stores only on the download path, only while _bundleRequest is still null, and only
            // when the response has data and the CRC check passes.
            if (_loadFromCache == false && _bundleRequest is null && _request != null && _request.response != null &&
                _request.response.Bytes != null
                && _request.response.Bytes.Data != null && CheckCrc())
            {
                WebRequestFormBased._cache.SetBytes(_name, _version, _request.response.Bytes.Data);
            }

            return base.AdditionalLoadingActionsDone();
        }

        /// <summary>
        /// Dropping the entry on every real error means a bundle that failed to load is not served
        /// from the cache again.
        /// </summary>
        public override void SetError(LoaderErrorCode errorCode, string errorMessage)
        {
            base.SetError(errorCode, errorMessage);
            if (errorCode != LoaderErrorCode.None)
            {
                WebRequestFormBased._cache.ClearCache(_name);
            }
        }
    }
}
