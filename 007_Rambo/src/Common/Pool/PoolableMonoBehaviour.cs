/*
 * Base class for pooled Unity components. ReturnToPool raises ReadyToReturnToPool, which a pool
 * handles, and Dispose or destruction of the GameObject detaches the component from the pool once.
 */
using System;

using UnityEngine;

namespace Rambo.Common.Pool
{
	public abstract class PoolableMonoBehaviour : MonoBehaviour, IPoolableObject
	{
		#region IPoolableObject implementation

		public event Action<IPoolableObject> ReadyToReturnToPool;

		public void ReturnToPool()
		{
			if (ReadyToReturnToPool != null)
			{
				ReadyToReturnToPool(this);
			}
		}

		#endregion

		#region IObserverObject implementation

		public void Dispose()
		{
			// Destroy leads to OnDestroy, which calls Dispose again; the flag makes that second
			// call return.
			if (_isDisposed)
			{
				return;
			}
			_isDisposed = true;
			ReadyToReturnToPool = null;
			UnityEngine.Object.Destroy(gameObject);
			OnDispose();
		}

		protected void OnDestroy()
		{
			Dispose();
		}

		protected virtual void OnDispose()
		{
		}

		#endregion

		public abstract void Deinit();

		#region private fields

		private bool _isDisposed;

		#endregion
	}
}
