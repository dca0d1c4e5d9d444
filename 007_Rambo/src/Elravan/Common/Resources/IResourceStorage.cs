using System;
using RSG;

namespace Elravan.Common.Resources
{
    /// <summary>
    /// Where the client's assets come from: resources by name, and the bundles that hold them.
    /// </summary>
    public interface IResourceStorage
    {
        IResource<T> Get<T>(string assetName) where T : UnityEngine.Object;

        IPromise<T> GetPromise<T>(string assetName) where T : UnityEngine.Object;

        void LoadBundle(string bundleName, Action<string> bundleLoaded, Action<string, float> bundleLoadingProgress);

        void LoadBundle(string bundleName, Action<string> bundleLoaded);

        void UnLoadBundle(string bundleName);

        /// <summary>
        /// Bytes to download for the bundle.
        /// </summary>
        long GetBundleSize(string bundleName);
    }
}
