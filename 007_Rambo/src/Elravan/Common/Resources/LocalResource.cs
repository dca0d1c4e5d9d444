/*
 * Wraps an asset from the engine's Resources folders behind the IResource interface, loading it
 * synchronously the first time Asset is read. GetAsset and GetByPromise deliver the asset at once,
 * with the promise already resolved.
 */
using System;
using RSG;

namespace Elravan.Common.Resources
{
    /// <summary>
    /// A resource from the engine's own Resources folders, loaded on first use.
    /// </summary>
    public class LocalResource<T> : IResource<T> where T : UnityEngine.Object
    {
        private T _asset;

        public LocalResource(string assetName)
        {
            ResourceName = assetName;
        }

        public string ResourceName { get; private set; }

        public T Asset
        {
            // When Load finds nothing the field stays null, so every later read calls Load again.
            // After Dispose the next read also loads afresh.
            get { return _asset ?? (_asset = UnityEngine.Resources.Load<T>(ResourceName)); }
        }

        public void GetAsset(Action<T> onLoaded)
        {
            onLoaded(Asset);
        }

        public IPromise<T> GetByPromise()
        {
            var promise = new Promise<T>();
            promise.Resolve(Asset);
            return promise;
        }

        public void Dispose()
        {
            _asset = null;
        }
    }
}
