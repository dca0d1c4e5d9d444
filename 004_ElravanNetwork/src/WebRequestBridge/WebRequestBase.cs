using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// One web request of the bridge. A RequestLoader starts it and polls Update every frame until
    /// it returns true; the request reports its end through OnDone or OnError.
    /// </summary>
    public abstract class WebRequestBase : IDisposable
    {
        public event Action<WebRequestBase> OnDone;
        public event Action<WebRequestBase> OnError;

        public abstract string Url { get; }

        /// <summary>
        /// The response body.
        /// </summary>
        public abstract byte[] Bytes { get; }

        public abstract byte[] RequestBody { get; }

        public abstract AssetBundle AssetBundle { get; }

        public abstract string Message { get; }

        public abstract string ResponseText { get; }

        public abstract Dictionary<string, string> ResponseHeaders { get; }

        public abstract float Progress { get; }

        public LoaderErrorCode ErrorCode { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsDisposed { get; private set; }

        internal abstract void StartRequest();

        /// <summary>
        /// Returns true once the request has finished, successfully or not.
        /// </summary>
        internal abstract bool Update();

        public virtual void SetError(LoaderErrorCode errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        protected void InvokeDone()
        {
            if (OnDone != null)
                OnDone(this);
        }

        protected void InvokeError()
        {
            if (OnError != null)
                OnError(this);
        }

        /// <summary>
        /// Releases the request once; no callback follows.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
                return;

            IsDisposed = true;
            OnDispose();
            OnDone = null;
            OnError = null;
        }

        protected virtual void OnDispose()
        {
        }
    }
}
