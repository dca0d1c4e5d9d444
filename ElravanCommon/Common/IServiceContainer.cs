using System.Collections.Generic;

namespace Elravan.Common
{
    /// <summary>
    /// The client's service container: maps each service interface to the class that implements it
    /// and hands out one instance of it to everyone who asks.
    /// </summary>
    public interface IServiceContainer
    {
        /// <summary>
        /// Maps TService to TImplementation; the instance is made on the first Use, or at once when
        /// the class is marked [InstantiateAtRegister].
        /// </summary>
        void RegisterType<TService, TImplementation>() where TImplementation : TService;

        /// <summary>
        /// The one instance of the service; null when nothing is registered for it.
        /// </summary>
        T Use<T>();

        /// <summary>
        /// The instances of every registered service that is a T, in the order of registration.
        /// </summary>
        IEnumerable<T> UseMany<T>();

        /// <summary>
        /// Hands this container to the object.
        /// </summary>
        void ShareContainer(IContainerDependent to);

        /// <summary>
        /// Disposes every instance made so far; the next Use makes a new one.
        /// </summary>
        void UnRegisterAll();
    }
}
