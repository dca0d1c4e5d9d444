/*
 * Maps string keys to handlers that are built lazily. Register stores a factory per key, and the
 * first Handle call for a key builds the handler, gives it the owner's service container and
 * caches it. RemoveAll disposes and drops cached handlers but keeps the factories, so the next
 * Handle builds fresh ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;

namespace Rambo.Common
{
	public class HandlersContainer<THandleable>
	{
		private readonly IDictionary<string, IHandler<THandleable>> _handlers = new Dictionary<string, IHandler<THandleable>>();
		private readonly IDictionary<string, Func<IHandler<THandleable>>> _factories = new Dictionary<string, Func<IHandler<THandleable>>>();
		private readonly IContainerDependent _containerDependent;



		public HandlersContainer(IContainerDependent containerDependent)
		{
			_containerDependent = containerDependent;
		}

		private T CreateHandler<T>()
			where T : IHandler<THandleable>, new()
		{
			var handler = new T();
			_containerDependent.ShareContainer(handler);
			return handler;
		}
		private IHandler<THandleable> GetHandler(string key)
		{
			if (!_handlers.ContainsKey(key))
			{
				if (!_factories.ContainsKey(key))
				{
					// A key with no registered factory throws here instead of being ignored.
					throw new InvalidOperationException(string.Format("Try use unregistred handler \"{0}\"!", key));
				}

				var handler = _factories[key]();
				_handlers.Add(key, handler);

				return handler;
			}
			return _handlers[key];
		}

		public void Register<T>(params string[] keys)
			where T : IHandler<THandleable>, new()
		{
			foreach (var key in keys.Distinct())
			{
				// A key registered again keeps its first factory and only logs an error;
				// duplicates within one call are removed first.
				if (_factories.ContainsKey(key))
				{
					Tracer.LogError(string.Format("Handler \"{0}\" already registered.", key), TagType.Critical);
				}
				else
				{
					// Each key gets its own factory, so two keys registered with the same type
					// still yield separate handler instances.
					_factories.Add(key, () => CreateHandler<T>());
				}
			}
		}
		public void Handle(string key, THandleable handleable)
		{
			GetHandler(key).Handle(handleable);
		}

		public void RemoveAll()
		{
			_handlers.Values.OfType<IDisposable>().ForEach(handler => handler.Dispose());	
			_handlers.Clear();
		}
	}
}
