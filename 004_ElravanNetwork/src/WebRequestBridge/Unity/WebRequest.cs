/*
 * Loads a URL through Unity's WWW class and reports the result through the WebRequestBase members.
 * StartRequest picks POST with a raw body, POST with a form, or GET, and starts an inactivity
 * timer. Update is polled by the caller and fails the request when no rise in progress is seen for
 * Timeout seconds. Otherwise it waits for WWW to finish, then reports the error, or runs the
 * AdditionalErrorCheck hook and reports success. Response headers are kept only on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Elravan.Network.WebRequestBridge.Unity
{
    internal class WebRequest : WebRequestFormBased
    {
        /// <summary>
        /// Request handle.
        /// </summary>
        protected WWW _wwwLoader;

        /// <summary>
        /// Time.time when the request started or when progress last rose; a value of 0 leaves the
        /// timeout check off until progress first rises.
        /// </summary>
        protected float _timeoutStartTime;
        private int _maxTimerInterval = 30;

        private Dictionary<string, string> _responseHeaders;

        public WebRequest( string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers ) :
            base(url, paramsArray, headers)
        {
        }

        public WebRequest(string url, IHttpRequestHelper helper, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers) :
            base(url, helper, paramsArray, headers)
        {
        }

        public WebRequest( string url, byte[ ] binaryData ) :
            base(url, binaryData) 
        {
        }

        public WebRequest(string url) :
            base(url) 
        {
        }

        protected int Timeout
        {
            get { return _maxTimerInterval; }
            set { _maxTimerInterval = value; }
        }

        internal override void StartRequest()
        {
            try
            {
                if (_binaryData != null)
                {
                    _wwwLoader = new WWW(Url, _binaryData);
                }
                else if (_form != null)
                {
                    _wwwLoader = new WWW(Url, _form);
                }
                else
                {
                    _wwwLoader = new WWW(Url);
                }
            }
            catch (Exception e)
            {
                // A constructor failure is reported at once and leaves _wwwLoader null, so the
                // next Update returns true without further work.
                this.SetError(LoaderErrorCode.Unspecified, e.ToString());
                InvokeError();
                return;
            }

            _timeoutStartTime = Time.time;
        }

        internal override bool Update()
        {
            if (_wwwLoader == null)
                return true;

            // Inactivity timeout, measured in scaled game time. Example: started at 10, progress
            // rose at 25, no rise since; at 55.5 the elapsed 30.5 exceeds 30 and the request
            // fails. The loader is dropped, so the following Update returns true at the null
            // check.
            if ((_timeoutStartTime > 0) && ((Time.time - _timeoutStartTime) > _maxTimerInterval))
            {
                _wwwLoader = null;
                SetError(LoaderErrorCode.Timeout, "request timeout");
                InvokeError();
                return false;
            }

            if (IsProgressChanged())
            {
                _timeoutStartTime = Time.time;
            }

            if (!_wwwLoader.isDone)
            {                
                return false;
            }

            if (!string.IsNullOrEmpty(_wwwLoader.error))
            {
                var error = _wwwLoader.error;
                var errorCode = LoaderErrorCode.Unspecified;
                // Only a WWW error text containing this phrase maps to CrcMismatch; every other
                // error is Unspecified.
                if (error.Contains("CRC Mismatch"))
                {
                    errorCode = LoaderErrorCode.CrcMismatch;
                }
                SetError(errorCode, error);
                InvokeError();
            }
            else if (AdditionalErrorCheck())
            {
                _responseHeaders = _wwwLoader.responseHeaders;
                InvokeDone();
            }
            else
            {
                // In the bundle subclass the hook records its error before returning false, so
                // only the error event is raised here.
                InvokeError();
            }

            return true;
        }

        protected virtual bool AdditionalErrorCheck()
        {
            return true; // or check errors here and change to false
        }

        private float _highestProgress;
        private bool IsProgressChanged()
        {
            // _highestProgress is never reset. Progress counts only when it passes it.
            var progress = _wwwLoader == null ? 0 : _wwwLoader.progress;
            if (progress > _highestProgress)
            {
                _highestProgress = progress;
                return true;
            }

            return false;
        }

        protected override void OnDispose()
        {
            if (_wwwLoader != null)
            {
                _wwwLoader.Dispose();
                _wwwLoader = null;
            }

            base.OnDispose();
        }

        public override byte[ ] Bytes
        {
            get
            {
                // Bytes are returned only for a finished request without an error; otherwise an
                // empty array.
                if ( _wwwLoader != null && _wwwLoader.isDone && string.IsNullOrEmpty( _wwwLoader.error ) )
                    return _wwwLoader.bytes;

                return new byte[0];
            }
        }

        public override string Message
        {
            get { return string.Empty; }
        }

        public override string ResponseText
        {
            get { return string.Empty; }
        }

        public override Dictionary<string, string> ResponseHeaders
        {
            get { return _responseHeaders; }
        }

        public override float Progress
        {
            get { return 0.0f; }
        }
    }
}
