/*
 * Downloads an asset bundle and turns the downloaded bytes into a loaded AssetBundle, with an
 * optional MD5 check of those bytes first. AdditionalLoadingActionsDone drives the post-download
 * work: it runs CheckCrc, starts one AssetBundleCreateRequest from the response, and then waits
 * for that request to finish and stores its bundle. While the create call runs, Unity error logs
 * are caught so that they mark the bundle invalid. Disposal unloads the bundle, waiting on the
 * update loop if creation has not finished yet.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Elravan.Common;
using Elravan.Log;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    internal class WebRequestBundle : WebRequest
    {
        /// <summary>
        /// Holds the pending in-memory bundle creation. It is null before creation starts and again
        /// once OnBundleRequestDone or disposal takes its result.
        /// </summary>
        protected AssetBundleCreateRequest _bundleRequest;
        protected AssetBundle _bundle;

        /// <summary>
        /// Set when creating the bundle threw or Unity logged an error during the call, so
        /// AdditionalLoadingActionsDone finishes instead of waiting.
        /// </summary>
        protected bool _assetException;
        /// <summary>
        /// Expected hex MD5 of the downloaded bytes; empty skips the check. It is cleared after the
        /// first match so that later polls skip rehashing.
        /// </summary>
        protected string _crc = string.Empty;

        public WebRequestBundle(string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers) : base(url, paramsArray, headers)
        {
            _timeout = WebRequestFactory.BundleRequestTimeout;
        }

        public WebRequestBundle(string url, byte[] binaryData) : base(url, binaryData)
        {
            _timeout = WebRequestFactory.BundleRequestTimeout;
        }

        public WebRequestBundle(string url) : base(url)
        {
            _timeout = WebRequestFactory.BundleRequestTimeout;
        }

        /// <summary>
        /// A null or empty value turns the MD5 check off.
        /// </summary>
        public void Init(string crc)
        {
            _crc = crc;
        }

        protected override void OnDispose()
        {
            Application.logMessageReceived -= LogMessageReceivedCallback;
            DisposeBundleRequest();

            base.OnDispose();
        }

        /// <summary>
        /// A bundle that is still being created cannot be unloaded yet, so an update subscription
        /// waits for it; a finished one is unloaded now.
        /// </summary>
        private void DisposeBundleRequest()
        {
            if (_bundleRequest == null)
            {
                return;
            }

            if (!_bundleRequest.isDone)
            {
                UpdateProvider.Instance.SubscribeUpdate(UnloadBundleAsyncOnDispose, false);
                return;
            }

            DisposeCompletedBundleRequest();
        }

        /// <summary>
        /// Runs after disposal until the create request is done, then unsubscribes itself and
        /// unloads the bundle.
        /// </summary>
        private void UnloadBundleAsyncOnDispose()
        {
            if (!_bundleRequest.isDone)
            {
                return;
            }

            UpdateProvider.Instance.UnSubscribeUpdate(UnloadBundleAsyncOnDispose);
            DisposeCompletedBundleRequest();
        }

        private void DisposeCompletedBundleRequest()
        {
            if (_bundleRequest.assetBundle != null)
            {
                // Unload(false) frees the bundle but leaves any assets already loaded from it
                // alive.
                _bundleRequest.assetBundle.Unload(false);
            }

            _bundleRequest = null;
            _bundle = null;
        }

        /// <summary>
        /// Returns true to end loading on an MD5 mismatch, when disposed before creation starts,
        /// when creation failed, or once the bundle is ready; false means poll again.
        /// </summary>
        override protected bool AdditionalLoadingActionsDone()
        {
            if (!CheckCrc())
            {
                return true;
            }

            if(_bundleRequest == null){
                if(IsDisposed){
                    return true;
                }

                TryStartBundleRequest();

                if (_assetException)
                {
                    return true;
                }

                return false;
            }

            if (_bundleRequest.isDone)
            {
                OnBundleRequestDone();
                return true;
            }
            return false;
        }

        private void TryStartBundleRequest()
        {
            _assetException = false;

            try
            {
                // Subscribed only for the synchronous create call, so errors Unity logs while
                // reading the bytes reach LogMessageReceivedCallback; the finally block removes
                // the handler on every path.
                Application.logMessageReceived += LogMessageReceivedCallback;

                Tracer.Log(string.Format("Loading bundle from request response, uri: {0}", _request.uri), TagType.Resources);

                _bundleRequest = _request.response.AssetBundleCreateRequest();
            }
            catch (System.Exception e)
            {
                var exc = e.ToString();
                
                Tracer.LogError("Exception on bundle extract : " + _request.uri + " \n" + exc, TagType.Resources);
                SetError(LoaderErrorCode.InvalidBundle, exc);

                _assetException = true;
            }
            finally
            {
                Application.logMessageReceived -= LogMessageReceivedCallback;
            }
        }

        /// <summary>
        /// If the request was disposed while creating, the finished bundle is unloaded at once
        /// instead of being kept.
        /// </summary>
        void OnBundleRequestDone()
        {
            _bundle = _bundleRequest.assetBundle;
            _bundleRequest = null;

            if (!IsDisposed)
            {                
                Tracer.Log(string.Format("Bundle request is done, bundle: {0}", _bundle), TagType.Resources);
                return;
            }
            
            if(AssetBundle != null)
            {
                AssetBundle.Unload(false);
                _bundle = null;
            }
            
            Tracer.Log("Disposed bundle request is done", TagType.Resources);
        }

        private void LogMessageReceivedCallback(string msg, string trace, LogType type)
        {
            // Only Error and Exception logs mark the bundle invalid, but every message, warnings
            // included, is still passed to the factory's custom callback.
            if (type == LogType.Error || type == LogType.Exception)
            {
                SetError(LoaderErrorCode.InvalidBundle, msg);
                _assetException = true;
            }

            WebRequestFactory.CustomCallback.Invoke(msg, trace, type);
        }

        public override AssetBundle AssetBundle
        {
            get
            {
                return _bundle;
            }
        }

        public override float Progress
        {
            get
            {
                // Covers only the bundle creation step and returns 0 whenever no create request is
                // pending.
                if(_bundleRequest == null)
                {
                    return 0;
                }

                if(_bundleRequest.isDone)
                {
                    return 1;
                }

                return _bundleRequest.progress;
            }
        }

        protected virtual bool CheckCrc()
        {
            if(string.IsNullOrEmpty(_crc)){
                return true;
            }

            var data = Bytes;
            var md5 = MD5.Create();
            var hashedBytes = md5.ComputeHash(data);
            // Converts the MD5 digest to hex with dashes removed and in lowercase; for example,
            // bytes 0xAB 0x01 give "ab01". The comparison below ignores case anyway.
            string resultString = System.BitConverter.ToString(hashedBytes).Replace("-", string.Empty).ToLower();
            if (resultString.Equals(_crc, System.StringComparison.CurrentCultureIgnoreCase))
            {
                _crc = string.Empty;
                return true;
            }

            SetError(LoaderErrorCode.CrcMismatch, "wrong crc. downloded: " + resultString + " required: " + _crc);
            return false;
        }
    }
}
