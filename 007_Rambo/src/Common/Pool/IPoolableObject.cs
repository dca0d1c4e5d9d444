/*
 * Disposable pooled object with a ReadyToReturnToPool event, an explicit return and
 * deinitialization.
 */
using System;

namespace Rambo.Common.Pool
{
    public interface IPoolableObject : IDisposable
    {
        event Action<IPoolableObject> ReadyToReturnToPool;

        void ReturnToPool();

        void Deinit();
    }
}
