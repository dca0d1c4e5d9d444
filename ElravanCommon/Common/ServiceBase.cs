using System;
using System.Collections.Generic;

namespace Elravan.Common
{
    /// <summary>
    /// Base of the client's services: the container hands itself over through SetContainer, after
    /// which Use finds the other services. Dispose runs OnDispose once.
    /// </summary>
    public abstract class ServiceBase : IServiceBase, IContainerDependent, IDisposable
    {
        private IServiceContainer _container;

        public bool IsDisposed { get; private set; }

        public void SetContainer(IServiceContainer container)
        {
            _container = container;
            OnContainerSet();
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        public virtual void OnContainerSet()
        {
        }

        protected T Use<T>()
        {
            return _container.Use<T>();
        }

        protected IEnumerable<T> UseMany<T>()
        {
            return _container.UseMany<T>();
        }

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
