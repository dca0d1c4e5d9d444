/*
 * Base for loaders that run one web request at a time and turn its outcome into Complete or Error
 * events. Load disposes any earlier request, subscribes to the new one and either starts it or
 * schedules it, then registers with AsyncMgr; Done starts a delayed request once its time passes
 * and otherwise polls the request. On a finished response the subclass's Parse decides which event
 * fires, and afterwards both events are cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace Elravan.Network
{
    public abstract class RequestLoader
    {
        public event Action<RequestLoader> Complete;
        public event Action<RequestLoader> Error;

        public string ActionName { get; protected set; }
        public LoaderErrorCode ErrorCode { get; private set; }
        /// <summary>
        /// Appends the action name, so with _errorMessage "x" and ActionName "Fetch" it reads "x:
        /// Fetch".
        /// </summary>
        public string ErrorMessage => _errorMessage + ": " + ActionName;
        public byte[] Bytes => _request == null ? null : _request.Bytes;

        public string RawData
        {
            get
            {
                // Decoded lazily once per request; Load resets the cache, and text that decodes to
                // empty is decoded again on each access.
                if (string.IsNullOrEmpty(_rawData))
                {
                    if (_request.Bytes != null)
                        _rawData = Encoding.UTF8.GetString(_request.Bytes);
                    else
                        _rawData = string.Empty;
                }

                return _rawData;
            }
        }

        public Dictionary<string, string> ResponseHeaders => _request.ResponseHeaders;
        public WebRequestBridge.WebRequestBase WebRequest => _request;

        /// <summary>
        /// Absolute Time.time value after which a delayed request starts, compared in Done.
        /// </summary>
        private float _timeToStart;
        private bool _delayedStart;
        protected WebRequestBridge.WebRequestBase _request;

        private bool _printLoadedData;

        private string _errorMessage;

        protected abstract bool Parse();
        protected string _rawData = string.Empty;

        protected RequestLoader(string actionName, bool printLoadedData)
        {
            ActionName = actionName;
            _printLoadedData = printLoadedData;
        }

        public void Load(WebRequestBridge.WebRequestBase request, float unityTimeToStart)
        {
            // Dispose any previous request first so the loader owns only one at a time.
            Close();

            _request = request;
            _rawData = string.Empty;

            _request.OnDone += RequestOnDone;
            _request.OnError += RequestOnError;

            // Zero or negative starts immediately; e.g. 12 with Time.time at 10 waits until Done
            // sees Time.time above 12.
            if (unityTimeToStart <= 0.0f)
                StartLoading();
            else
            {
                _delayedStart = true;
                _timeToStart = unityTimeToStart;
            }

            AsyncMgr.Instance.AddLoading(this);
        }

        private void StartLoading()
        {
            PrintLoadDebug();
            _request.StartRequest();
        }

        public void Load(WebRequestBridge.WebRequestBase request)
        {
            Load(request, 0f);
        }

        protected virtual void PrintLoadDebug()
        {
            string debugMessage = System.Text.Encoding.UTF8.GetString(_request.RequestBody);
            if (!string.IsNullOrEmpty(debugMessage))
                Log.Tracer.Log($"    -> Send ({_request.Url}) body:\n{debugMessage}", Log.TagType.Network);
            else
                Log.Tracer.Log($"    -> Send ({_request.Url})", Log.TagType.Network);
        }

        protected virtual void PrintLoadedDebug()
        {
            if (_printLoadedData)
                Log.Tracer.Log($"    <- Response ({_request.Url}) received:\n{RawData}", Log.TagType.Network);
            else
                Log.Tracer.Log($"    <- Response ({_request.Url}) received", Log.TagType.Network);
        }

        internal bool Done()
        {
            // Strict comparison: the start happens on the first poll after the time passes, and
            // that poll still reports not done.
            if (_delayedStart && _timeToStart < Time.time)
            {
                _delayedStart = false;
                StartLoading();
                return false;
            }
            else if (_delayedStart)
                return false;

            // A closed loader counts as finished.
            if (_request == null)
                return true;

            return _request.Update();
        }

        public bool Close()
        {
            _delayedStart = false;
            bool disposed = false;
            if (_request != null)
            {
                _request.Dispose();
                _request = null;
                disposed = true;
            }
            return disposed;
        }

        public float GetProgress()
        {
            return _request == null ? 0.0f : _request.Progress;
        }

        public virtual void SetError(LoaderErrorCode errorCode, string errorMessage)
        {
            if (_request != null)
                _request.SetError(errorCode, errorMessage);

            ErrorCode = errorCode;
            // Messages accumulate one per line across calls, while ErrorCode keeps only the latest
            // code.
            if (string.IsNullOrEmpty(_errorMessage))
                _errorMessage = errorMessage;
            else
                _errorMessage = $"{_errorMessage}{Environment.NewLine}{errorMessage}";
        }

        private void RequestOnDone(WebRequestBridge.WebRequestBase request)
        {
            // Unsubscribing first means a later callback from the same request reaches neither
            // handler.
            UnsubscribeRequest();
            PrintLoadedDebug();
            // Parse can call SetError, which is how a subclass turns a delivered response into the
            // Error event.
            if (Parse())
                InvokeOnComplete();
            else
                InvokeOnError();
        }

        protected void UnsubscribeRequest()
        {
            _request.OnDone -= RequestOnDone;
            _request.OnError -= RequestOnError;
        }

        protected void InvokeOnError()
        {
            if (Error != null)
                Error(this);
            // Both events are cleared after firing, so handlers run at most once and must
            // subscribe again to hear about the next Load.
            Complete = null;
            Error = null;
        }

        protected void InvokeOnComplete()
        {
            if (Complete != null)
                Complete(this);
            Complete = null;
            Error = null;
        }

        private void RequestOnError(WebRequestBridge.WebRequestBase request)
        {
            UnsubscribeRequest();
            // Copies the request's code and message into the loader before notifying.
            SetError(_request.ErrorCode, _request.ErrorMessage);
            InvokeOnError();
        }
    }
}
