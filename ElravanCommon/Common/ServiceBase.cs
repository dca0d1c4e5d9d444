using System;

namespace Elravan.Common
{
    /// <summary>
    /// Base of the client's services: Dispose runs OnDispose once.
    /// </summary>
    public abstract class ServiceBase : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
                return;

            IsDisposed = true;
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
