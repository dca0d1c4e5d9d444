using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Network;
using Elravan.Rambo;
using Object = UnityEngine.Object;

namespace Elravan.Resources
{
    /// <summary>
    /// One bundle of resources. Load brings the bundle in (LoadBundle runs on the next frame);
    /// Request asks for one of its resources, which is handed over at once when TryLoadNow has it,
    /// and otherwise by LoadResources, which runs every frame while requests wait.
    /// </summary>
    public abstract class Bundle
    {
        protected Action<string> _onBundleLoaded;
        protected Action<string, float> _onBundleLoadingProgress;
        protected readonly List<IResourceRequest> _requestList = new List<IResourceRequest>();
        protected readonly Dictionary<string, Object> _loadedResources = new Dictionary<string, Object>();

        private readonly List<string> _resources = new List<string>();

        /// <summary>
        /// Raised when the bundle cannot be loaded; ErrorCode says why.
        /// </summary>
        public event Action<Bundle> LoadError;

        public string Name { get; protected set; }

        public string Url { get; protected set; }

        public BundleOptions Options { get; set; }

        /// <summary>
        /// The names of the resources in the bundle.
        /// </summary>
        public List<string> Resources
        {
            get { return _resources; }
        }

        public LoaderErrorCode ErrorCode { get; protected set; }

        /// <summary>
        /// Bytes to download; 0 for a bundle that is not downloaded.
        /// </summary>
        public long Size { get; protected set; }

        public void Load(Action<string> onLoaded, Action<string, float> onProgress)
        {
            _onBundleLoaded += onLoaded;
            _onBundleLoadingProgress += onProgress;
            Subscribe(LoadBundle);
        }

        public void Request(IResourceRequest request)
        {
            if (TryLoadNow(request))
                return;

            _requestList.Add(request);
            Subscribe(LoadResources);
        }

        public void Unload()
        {
            UnloadBundle(false);
        }

        /// <summary>
        /// Forgets the loaded copies of the resources no one holds.
        /// </summary>
        public void UnloadResources(Func<string, bool> isUnused)
        {
            foreach (var name in _loadedResources.Keys.Where(isUnused).ToList())
                _loadedResources.Remove(name);
        }

        /// <summary>
        /// Reports the loading progress through the Load callback.
        /// </summary>
        public virtual void LoadingBundle()
        {
        }

        protected abstract void LoadBundle();

        protected abstract void UnloadBundle(bool ignoreFlag);

        protected abstract void LoadResources();

        protected abstract bool TryLoadNow(IResourceRequest request);

        /// <summary>
        /// Hands every waiting request whose resource is loaded its resource.
        /// </summary>
        protected void ApplyRequests()
        {
            foreach (var request in _requestList.ToList())
            {
                Object resource;
                if (!_loadedResources.TryGetValue(request.ResourceName, out resource))
                    continue;

                _requestList.Remove(request);
                request.ResourceLoaded(resource);
            }
        }

        protected void OnLoadError(LoaderErrorCode errorCode)
        {
            ErrorCode = errorCode;
            if (LoadError != null)
                LoadError(this);
        }

        private static void Subscribe(Action action)
        {
            UpdateProvider.Instance.UnSubscribeUpdate(action);
            UpdateProvider.Instance.SubscribeUpdate(action, false);
        }
    }
}
