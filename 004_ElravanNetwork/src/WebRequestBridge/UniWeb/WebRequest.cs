/*
 * Runs one HTTP exchange through HTTP.Request and reports the outcome through the WebRequestBase
 * members. StartRequest picks the method and body from what the constructor stored, applies the
 * timeout and sends. The caller then polls Update until it returns true. That happens once the
 * request throws, gets a status other than 200 or 201, or succeeds and passes the
 * AdditionalLoadingActionsDone hook. Response headers are copied only on success, so
 * ResponseHeaders stays null otherwise, while the byte, message and text getters read the live
 * response and fall back to empty values.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Network.WebRequestBridge.UniWeb
{
    internal class WebRequest : WebRequestFormBased
    {
        /// <summary>
        /// Request handle.
        /// </summary>
        protected HTTP.Request _request;

        private Dictionary<string, string> _responseHeaders;

        /// <summary>
        /// Seconds given to HTTP.Request, copied from WebRequestFactory.RequestTimeout (30 unless
        /// changed) when the object is built, so later changes to that setting do not reach this
        /// request.
        /// </summary>
        protected float _timeout = WebRequestFactory.RequestTimeout;

        private readonly Dictionary<string, string> _headersSet;

        public WebRequest( string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers ) :
            base( url, paramsArray, headers )
        {
        }

        public WebRequest( string url, IHttpRequestHelper helper, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers ) :
            base( url, helper, paramsArray, headers )
        {
        }

        public WebRequest( string url, byte[ ] binaryData ) :
            base( url, binaryData )
        {
        }

        public WebRequest(string url, Dictionary<string, string> headersSet, byte[] binaryData) :
            base(url, binaryData)
        {
            _headersSet = headersSet;
        }

        public WebRequest( string url ) :
            base( url )
        {
        }        

        internal override void StartRequest()
        {
            // The order of checks decides the method: explicit headers first, then a raw body,
            // then form fields, else a plain GET; a headers set alone is enough to send a POST.
            if (_binaryData != null || _headersSet != null)
            {
                if (_headersSet != null)
                {
                    _request = new HTTP.Request("POST", Url, _headersSet, _binaryData);
                }
                else
                {
                    _request = new HTTP.Request("POST", Url, _binaryData); // if form is not null ==> error                
                }
            }
            else if (_form != null)
            {
                _request = new HTTP.Request( Url, _form );
            }
            else
            {
                _request = new HTTP.Request( "GET", Url );
            }

            _request.timeout = _timeout;

            _request.Send();
        }

        internal override bool Update()
        {
            if( _request == null )
                return true;

            // Returning false asks the caller to poll again; true means the request is finished
            // and InvokeError or InvokeDone has run, or no request exists.
            if( !_request.isDone )
                return false;

            if( _request.exception != null )
            {
                LoaderErrorCode errorCode = LoaderErrorCode.Unspecified;
                if (_request.exception is TimeoutException)
                {
                    errorCode = LoaderErrorCode.Timeout;
                }
                SetError( errorCode, _request.exception.ToString() );
                InvokeError();
                return true;
            }

            // Only 200 and 201 count as success; a 204 or a 302, for example, is reported as
            // Unspecified with the response body as the message.
            if (_request.response.status != 200 && _request.response.status != 201) 
            {
                SetError( LoaderErrorCode.Unspecified, _request.response.Text );
                InvokeError();
                return true;
            }

            // Subclasses can keep polling after the transfer ends and may record an error, which
            // the next check reports.
            if( !AdditionalLoadingActionsDone() )
                return false;

            if (ErrorCode != LoaderErrorCode.NoError)
            {
                InvokeError();
            }
            else
            {
                _responseHeaders = new Dictionary<string, string>();
                var keys = _request.response.headers.Keys;
                foreach (var key in keys)
                {
                    _responseHeaders[key] = _request.response.headers.Get(key);
                }

                InvokeDone();
            }

            return true;
        }

        protected virtual bool AdditionalLoadingActionsDone()
        {
            return true;
        }

        public override byte[ ] Bytes
        {
            get
            {
                if( _request != null && _request.isDone && _request.response != null && _request.response.Bytes != null )
                    return _request.response.Bytes.Data;

                return new byte[0];
            }
        }

        public override string Message
        {
            get
            {
                if (_request != null && _request.isDone && _request.response != null && _request.response.message != null)
                    return _request.response.message;

                return string.Empty;
            }
        }

        public override string ResponseText
        {
            get
            {
                if (_request != null && _request.isDone && _request.response != null && _request.response.Text != null)
                    return _request.response.Text;

                return string.Empty;
            }
        }

        public override Dictionary<string, string> ResponseHeaders
        {
            get { return _responseHeaders; }
        }

        protected override void OnDispose()
        {
            if( _request != null && _request.response != null )
                _request.response.Dispose();

            if( _request != null && _request.upgradedConnection != null )
                _request.upgradedConnection.Dispose();

            if (_responseHeaders != null)
            {
                _responseHeaders.Clear();
                _responseHeaders = null;
            }
            // After this every getter returns its empty fallback, and Update returns true at once.
            _request = null;

            base.OnDispose();
        }

        public override float Progress
        {
            get { return 0.0f; }
        }
    }    
}
