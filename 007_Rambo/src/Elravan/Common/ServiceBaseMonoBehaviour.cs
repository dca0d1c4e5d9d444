using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Common
{
    /// <summary>
    /// ServiceBase for services that live on a GameObject ([CreateMonoObject]): the container hands
    /// itself over through SetContainer, after which Use finds the other services.
    /// </summary>
    public abstract class ServiceBaseMonoBehaviour : MonoBehaviour, IServiceBase, IContainerDependent, IDisposable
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
