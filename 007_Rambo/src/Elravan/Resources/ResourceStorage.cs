/*
 * Serves the client's assets. Get finds the bundle that lists a name, counts the request and
 * queues a handle with that bundle, or falls back to a LocalResource when no bundle lists the
 * name. Each BundleResource releases its count once on Dispose, so the counters hold how many
 * handles are alive per name. UnloadUnused asks every bundle to drop resources with no count and
 * then lets the engine free unreferenced assets. The constructor and Uninit wire and unwire each
 * bundle's load error to BundleLoadError and set or clear the shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Rambo;
using RSG;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Elravan.Resources
{
    /// <summary>
    /// The client's assets, from the bundles its provider lists. A resource that no bundle lists
    /// comes from the engine's Resources (LocalResource), and a bundle the provider does not list
    /// counts as loaded and empty. Resources handed out are counted until their handles are
    /// disposed; UnloadUnused forgets the bundles' copies of the ones no one holds.
    /// </summary>
    public class ResourceStorage : IResourceStorage
    {
        private readonly BundleCollection _bundles;
        /// <summary>
        /// Live handles per asset name. A name is removed rather than kept at 0 when its last
        /// handle goes: two Get calls give 2, one Dispose gives 1, and the second Dispose removes
        /// the name.
        /// </summary>
        private readonly Dictionary<string, int> _counters = new Dictionary<string, int>();

        public ResourceStorage(BundleProvider provider)
        {
            _bundles = provider.CreateBundleCollection();
            foreach (var bundle in _bundles.Bundles)
                bundle.LoadError += OnBundleLoadError;

            // The most recently built storage becomes Instance.
            Instance = this;
        }

        public static ResourceStorage Instance { get; private set; }

        public event Action<Bundle> BundleLoadError;

        public IResource<T> Get<T>(string assetName) where T : Object
        {
            var bundle = _bundles.GetBundleByResourceName(assetName);
            // Names no bundle lists are not counted, so UnloadUnused never affects them.
            if (bundle == null)
                return new LocalResource<T>(assetName);

            int count;
            _counters.TryGetValue(assetName, out count);
            _counters[assetName] = count + 1;

            var resource = new BundleResource<T>(this, assetName);
            // The count is already raised when the bundle sees the request, so the name is held
            // even if the bundle answers inside Request.
            bundle.Request(resource);
            return resource;
        }

        public IPromise<T> GetPromise<T>(string assetName) where T : Object
        {
            return Get<T>(assetName).GetByPromise();
        }

        public void LoadBundle(string bundleName, Action<string> bundleLoaded)
        {
            LoadBundle(bundleName, bundleLoaded, null);
        }

        public void LoadBundle(string bundleName, Action<string> bundleLoaded, Action<string, float> bundleLoadingProgress)
        {
            var bundle = _bundles.GetBundle(bundleName);
            if (bundle == null)
            {
                // An unlisted bundle reports full progress and then loaded right away, so callers
                // wait the same way as for a real bundle.
                Tracer.Log("Bundle " + bundleName + " is not listed; its resources come from the engine", TagType.Resources);
                if (bundleLoadingProgress != null)
                    bundleLoadingProgress(bundleName, 1f);
                if (bundleLoaded != null)
                    bundleLoaded(bundleName);
                return;
            }

            bundle.Load(bundleLoaded, bundleLoadingProgress);
        }

        public IPromise<string> LoadBundleByPromise(string bundleName)
        {
            var promise = new Promise<string>();
            // Resolves with the bundle name passed to the loaded callback.
            LoadBundle(bundleName, promise.Resolve);
            return promise;
        }

        public void UnLoadBundle(string bundleName)
        {
            var bundle = _bundles.GetBundle(bundleName);
            if (bundle != null)
                bundle.Unload();
        }

        public long GetBundleSize(string bundleName)
        {
            var bundle = _bundles.GetBundle(bundleName);
            // 0 for a bundle that is not listed.
            return bundle != null ? bundle.Size : 0;
        }

        /// <summary>
        /// The name of the bundle that holds the resource, or null.
        /// </summary>
        public string GetBundleByResourceName(string resourceName)
        {
            var bundle = _bundles.GetBundleByResourceName(resourceName);
            return bundle != null ? bundle.Name : null;
        }

        public List<string> GetBundleResourcesList(string bundleName)
        {
            var bundle = _bundles.GetBundle(bundleName);
            return bundle != null ? bundle.Resources : new List<string>();
        }

        /// <summary>
        /// Counts every resource handed out so far as no longer held.
        /// </summary>
        public void ClearCounters()
        {
            // Handles still alive find no entry when they are disposed later, so their Release
            // does nothing.
            _counters.Clear();
        }

        public void UnloadUnused()
        {
            foreach (var bundle in _bundles.Bundles)
                bundle.UnloadResources(name => !_counters.ContainsKey(name));

            // Then the engine frees assets no longer referenced anywhere.
            UnityEngine.Resources.UnloadUnusedAssets();
        }

        public void Uninit()
        {
            foreach (var bundle in _bundles.Bundles)
            {
                bundle.LoadError -= OnBundleLoadError;
                bundle.Unload();
            }

            // Drops every subscriber, not only those added through this storage.
            BundleLoadError = null;
            // Clears Instance only if no newer storage has taken it.
            if (Instance == this)
                Instance = null;
        }

        private void Release(string assetName)
        {
            int count;
            // An unknown name, for example one dropped by ClearCounters, is ignored.
            if (!_counters.TryGetValue(assetName, out count))
                return;

            if (count > 1)
                _counters[assetName] = count - 1;
            else
                _counters.Remove(assetName);
        }

        private void OnBundleLoadError(Bundle bundle)
        {
            if (BundleLoadError != null)
                BundleLoadError(bundle);
        }

        /// <summary>
        /// A resource asked of a bundle, handed over when the bundle has it.
        /// </summary>
        private class BundleResource<T> : IResource<T>, IResourceRequest where T : Object
        {
            private readonly ResourceStorage _storage;
            private Action<T> _onLoaded;
            private bool _loaded;
            private bool _disposed;

            public BundleResource(ResourceStorage storage, string resourceName)
            {
                _storage = storage;
                ResourceName = resourceName;
            }

            public string ResourceName { get; private set; }

            public Type ResourceType
            {
                get { return typeof(T); }
            }

            public T Asset { get; private set; }

            public void GetAsset(Action<T> onLoaded)
            {
                // Before the load, callbacks accumulate, and all of them run once in
                // ResourceLoaded.
                if (_loaded)
                    onLoaded(Asset);
                else
                    _onLoaded += onLoaded;
            }

            public IPromise<T> GetByPromise()
            {
                var promise = new Promise<T>();
                GetAsset(promise.Resolve);
                return promise;
            }

            public void ResourceLoaded(Object resource)
            {
                var gameObject = resource as GameObject;
                // Takes the asset as T. If T is a component type and a GameObject arrived, it
                // takes that component from it, such as a prefab asked for as its Image; otherwise
                // Asset is null.
                Asset = resource as T ?? (gameObject != null && typeof(Component).IsAssignableFrom(typeof(T)) ? gameObject.GetComponent(typeof(T)) as T : null);
                // Marked loaded even after Dispose, so any later GetAsset answers at once.
                _loaded = true;

                // Callbacks are cleared before they run and are skipped for a disposed handle.
                var onLoaded = _onLoaded;
                _onLoaded = null;
                if (!_disposed && onLoaded != null)
                    onLoaded(Asset);
            }

            public void Dispose()
            {
                // A second Dispose returns here, so the count drops only once per handle.
                if (_disposed)
                    return;

                _disposed = true;
                _onLoaded = null;
                _storage.Release(ResourceName);
            }
        }
    }
}
