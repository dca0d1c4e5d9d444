/*
 * Specialises the WWW request for AssetBundle downloads. After a successful transfer it extracts
 * the bundle and turns a null bundle, a thrown exception, or a Unity log error saying the data is
 * not a valid asset bundle into a failed request. Progress reports the real WWW progress instead
 * of the base value of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge.Unity
{
    internal class WebRequestBundle : WebRequest
    {
        protected bool _assetException;

        public WebRequestBundle(string url, IEnumerable<IHttpField> paramsArray, IEnumerable<UrlRequestHeader> headers) :
            base(url, paramsArray, headers)
        {
        }

        public WebRequestBundle(string url, byte[] binaryData) :
            base(url, binaryData)
        {
        }

        public WebRequestBundle(string url) :
            base(url)
        {
        }

        public override AssetBundle AssetBundle
        {
            get
            {
                if (_wwwLoader != null && _wwwLoader.isDone && string.IsNullOrEmpty(_wwwLoader.error))
                    return _wwwLoader.assetBundle;

                return null;
            }
        }

        public override float Progress
        {
            get
            {
                // 0 before start or after the loader is dropped, 1 once done, else the WWW
                // progress.
                if( _wwwLoader == null )
                    return 0;

                if( _wwwLoader.isDone )
                    return 1;

                return _wwwLoader.progress;
            }
        }

        protected override bool AdditionalErrorCheck()
        {
            _assetException = false;

            try
            {
                // The log handler is attached only while the bundle is read, so errors Unity logs
                // during extraction are seen; finally detaches it on every path.
                Application.logMessageReceived += LogMessageReceivedCallback;
                var assetBundle = AssetBundle;
                // This check runs after the log handler may have set InvalidBundle, so for a null
                // bundle its SetError call comes last.
                if (assetBundle == null)
                {
                    SetError(LoaderErrorCode.NullBundle, "Bundle is null");
                    _assetException = true;
                }
            }
            catch (Exception e)
            {
                var error = e.ToString();
                Tracer.LogWarning("Exception on bundle extract : \n" + error, TagType.NETWORK);
                SetError(LoaderErrorCode.Unspecified, error);
                _assetException = true;
            }
            finally
            {
                Application.logMessageReceived -= LogMessageReceivedCallback;
            }

            if (_assetException)
                return false;

            return true; // or check errors here and change to false
        }

        void LogMessageReceivedCallback(string msg, string trace, LogType type)
        {
            if( type == LogType.Error || type == LogType.Exception )
            {
                if (msg.Contains("is not a valid asset bundle"))
                {
                    // check error only for our process
                    // not valid bundle is when UNITY loads incorrect data
                    SetError(LoaderErrorCode.InvalidBundle, msg);
                    _assetException = true;
                }
            }
        }

        protected override void OnDispose()
        {
            // Detaches again in case disposal happens while the handler is still attached;
            // removing a handler that is not attached has no effect.
            Application.logMessageReceived -= LogMessageReceivedCallback;
            base.OnDispose();
        }
    }
}
