using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elravan.Log;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Elravan.Common
{
    /// <summary>
    /// The client's service container. RegisterType maps a service interface to its class; the
    /// first Use makes the one instance and hands it this container (SetContainer, which runs its
    /// OnContainerSet). A class marked [CreateMonoObject] is made as a component on a GameObject of
    /// its own; one marked [InstantiateAtRegister] is made at once when registered.
    /// </summary>
    public class Container : IServiceContainer
    {
        private readonly List<KeyValuePair<Type, Type>> _registrations = new List<KeyValuePair<Type, Type>>();
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void RegisterType<TService, TImplementation>() where TImplementation : TService
        {
            _registrations.RemoveAll(r => r.Key == typeof(TService));
            _registrations.Add(new KeyValuePair<Type, Type>(typeof(TService), typeof(TImplementation)));

            if (typeof(TImplementation).IsDefined(typeof(InstantiateAtRegisterAttribute), true))
                Use<TService>();
        }

        public T Use<T>()
        {
            var service = typeof(T);
            var implementation = FindImplementation(service);
            if (implementation == null)
            {
                Tracer.LogWarning("No service registered for " + service.Name, TagType.ELRAVAN);
                return default(T);
            }

            return (T)GetInstance(implementation);
        }

        public IEnumerable<T> UseMany<T>()
        {
            return _registrations
                .Where(r => typeof(T).IsAssignableFrom(r.Value))
                .Select(r => r.Value)
                .Distinct()
                .Select(GetInstance)
                .Cast<T>()
                .ToList();
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(this);
        }

        /// <summary>
        /// Disposes the instances made so far (destroying the GameObjects of component services)
        /// and forgets them; the registrations stay, so the next Use makes a fresh instance.
        /// </summary>
        public void UnRegisterAll()
        {
            var instances = _instances.Values.ToList();
            _instances.Clear();

            foreach (var instance in instances)
            {
                var disposable = instance as IDisposable;
                if (disposable != null)
                    disposable.Dispose();

                var component = instance as Component;
                if (component != null)
                    Object.Destroy(component.gameObject);
            }
        }

        /// <summary>
        /// The class registered for the service, or, when the service is itself a registered
        /// class, that class.
        /// </summary>
        private Type FindImplementation(Type service)
        {
            foreach (var registration in _registrations)
            {
                if (registration.Key == service)
                    return registration.Value;
            }

            foreach (var registration in _registrations)
            {
                if (registration.Value == service)
                    return registration.Value;
            }

            return null;
        }

        private object GetInstance(Type implementation)
        {
            object instance;
            if (_instances.TryGetValue(implementation, out instance))
                return instance;

            instance = Create(implementation);
            _instances[implementation] = instance;

            var dependent = instance as IContainerDependent;
            if (dependent != null)
                dependent.SetContainer(this);

            return instance;
        }

        private object Create(Type implementation)
        {
            var monoObject = (CreateMonoObjectAttribute)Attribute.GetCustomAttribute(implementation, typeof(CreateMonoObjectAttribute), true);
            if (monoObject != null)
            {
                var gameObject = new GameObject(monoObject.Name);
                if (monoObject.DontDestroyOnLoad)
                    Object.DontDestroyOnLoad(gameObject);
                return gameObject.AddComponent(implementation);
            }

            return Activator.CreateInstance(implementation, true);
        }
    }
}
