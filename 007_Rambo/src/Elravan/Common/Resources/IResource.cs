using System;
using RSG;

namespace Elravan.Common.Resources
{
    /// <summary>
    /// A handle on one resource; Dispose says the holder no longer needs it.
    /// </summary>
    public interface IResource : IDisposable
    {
        string ResourceName { get; }
    }

    /// <summary>
    /// A handle on one resource of type T, which may still be loading: GetAsset calls back once
    /// it is there (at once when it already is); Asset is null until then.
    /// </summary>
    public interface IResource<T> : IResource
    {
        T Asset { get; }

        void GetAsset(Action<T> onLoaded);

        /// <summary>
        /// A promise of the asset, resolved when GetAsset would call back.
        /// </summary>
        IPromise<T> GetByPromise();
    }
}
