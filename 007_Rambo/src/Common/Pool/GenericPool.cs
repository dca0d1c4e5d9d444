/*
 * Recycles objects made by a factory. Free objects wait on a stack, handed-out ones are tracked in
 * a set, and each object's ReadyToReturnToPool event is wired to StoreObject so the object can
 * return itself. Objects are Deinit-ed when created and whenever stored, so GetObject hands out
 * reset objects.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;

namespace Rambo.Common.Pool
{
	internal class GenericPool<T> : IDisposable where T : IPoolableObject
	{
		public GenericPool(Func<T> factoryMethod, int? baseCapacity = null)
		{
			if (factoryMethod == null)
				throw new ArgumentNullException("factoryMethod", @"factoryMethod is null");
			if (baseCapacity != null && baseCapacity < 0)
				throw new ArgumentOutOfRangeException("baseCapacity", baseCapacity, string.Format("baseCapacity ({0}) is out of range", baseCapacity));

			_factoryMethod = factoryMethod;
			_busyObjects = new HashSet<T>();
			// A base capacity preallocates that many objects; without one, the pool starts empty
			// and grows by one object for each GetObject call that finds no free object.
			if (baseCapacity != null)
			{
				_freeObjects = new Stack<T>(baseCapacity.Value);
				Allocate(baseCapacity.Value);
			}
			else
			{
				_freeObjects = new Stack<T>();
			}
		}

		public T GetObject()
		{
			if (_freeObjects.Count == 0)
			{
				Allocate(1);
			}
			T poolObject = _freeObjects.Pop();
			_busyObjects.Add(poolObject);
			return poolObject;
		}

		public void StoreObject(T poolObject)
		{
			// Any object not currently handed out throws here, including one stored twice.
			if (!_busyObjects.Contains(poolObject))
			{
				throw new InvalidOperationException("Trying to store object from another pool");
			}
			poolObject.Deinit();
			_busyObjects.Remove(poolObject);
			_freeObjects.Push(poolObject);
		}

		private void Allocate(int count)
		{
			for (var i = 0; i < count; i++)
			{
				var poolObject = _factoryMethod();
				poolObject.ReadyToReturnToPool += objectFromPool => StoreObject((T) objectFromPool);
				poolObject.Deinit();
				_freeObjects.Push(poolObject);
			}
		}

		public void Dispose()
		{
			// Busy objects are disposed too, with a warning, before all free ones.
			if (_busyObjects.Count > 0)
			{
				Tracer.LogWarning(string.Format("Disposing of pool with {0} busy objects", _busyObjects.Count), TagType.ASSET_LOADING);
				foreach (var busyObject in _busyObjects)
				{
					busyObject.Dispose();
				}
				_busyObjects.Clear();
			}

			while (_freeObjects.Count > 0)
			{
				_freeObjects.Pop().Dispose();
			}
		}

		private readonly Func<T> _factoryMethod;
		private readonly Stack<T> _freeObjects;
		private readonly HashSet<T> _busyObjects;
	}
}
