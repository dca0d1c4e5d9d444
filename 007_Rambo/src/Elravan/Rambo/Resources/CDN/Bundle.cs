/*
 * Downloads one bundle from its URL as an engine asset bundle and serves named assets out of it.
 * LoadBundle runs as an update callback until the download can start. A static counter shared by
 * all instances caps concurrent downloads at the limit passed in, so a bundle waits while others
 * hold every slot. Failures retry after the delays in the attempt list and then report a load
 * error. Success hands the asset bundle to LoadResources, which fills waiting requests and stops
 * updating once none remain.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Resources;
using UnityEngine;

namespace Elravan.Rambo.Resources.CDN
{
    /// <summary>
    /// A bundle downloaded as an asset bundle; its resources are loaded out of it on request.
    /// </summary>
    internal class Bundle : Elravan.Resources.Bundle
    {
        /// <summary>
        /// Downloads in progress across all instances. StartDownload raises it, and FinishDownload
        /// lowers it on both success and error, so every slot is given back.
        /// </summary>
        private static int _loading;

        private readonly int _version;
        private readonly bool _cached;
        private readonly int _maxLoads;
        /// <summary>
        /// One delay per retry. With [2, 5], a first failure waits 2, a second waits 5, and a third
        /// reports the error.
        /// </summary>
        private readonly List<float> _attemptsTime;

        private BundleLoader _loader;
        private AssetBundle _assetBundle;
        /// <summary>
        /// Index into _attemptsTime of the next retry. It is reset to 0 after success or a final
        /// failure, so a later load gets every retry again.
        /// </summary>
        private int _attempt;
        private Timer _retryTimer;

        public Bundle(string url, BundleInfo info, bool cached, int maxLoads, List<float> attemptsTime)
        {
            Url = url;
            Name = info.Name;
            Size = info.Size;
            _version = info.Version;
            _cached = cached;
            _maxLoads = maxLoads;
            _attemptsTime = attemptsTime;
            if (info.Resources != null)
                Resources.AddRange(info.Resources);
        }

        protected override void LoadBundle()
        {
            // Already downloaded: stop polling and report at once.
            if (_assetBundle != null)
            {
                UpdateProvider.Instance.UnSubscribeUpdate(LoadBundle);
                OnBundleLoaded();
                return;
            }

            // Waits its turn while the other bundles take all download slots.
            if (_loader != null || _retryTimer != null || _loading >= _maxLoads)
                return;

            // Unsubscribed before starting, so the download begins only once.
            UpdateProvider.Instance.UnSubscribeUpdate(LoadBundle);
            StartDownload();
        }

        public override void LoadingBundle()
        {
            // Progress is reported only while a loader exists.
            if (_onBundleLoadingProgress != null && _loader != null)
                _onBundleLoadingProgress(Name, _loader.GetProgress());
        }

        protected override void UnloadBundle(bool ignoreFlag)
        {
            if (_assetBundle == null)
                return;

            // Passing false keeps assets already loaded from the bundle alive; the download must
            // run again before more can be loaded.
            _assetBundle.Unload(false);
            _assetBundle = null;
        }

        protected override void LoadResources()
        {
            if (_assetBundle == null)
            {
                // The first waiting request brings the bundle in.
                if (_loader == null && _retryTimer == null)
                    Load(null, null);
                return;
            }

            // Only names not loaded yet are read from the bundle. Each name is loaded once, with
            // the type of the first request that asks for it.
            foreach (var request in _requestList.Where(r => !_loadedResources.ContainsKey(r.ResourceName)).ToList())
                _loadedResources[request.ResourceName] = _assetBundle.LoadAsset(request.ResourceName, request.ResourceType);

            ApplyRequests();
            // Stops polling once every request has been served.
            if (_requestList.Count == 0)
                UpdateProvider.Instance.UnSubscribeUpdate(LoadResources);
        }

        protected override bool TryLoadNow(IResourceRequest request)
        {
            if (!_loadedResources.ContainsKey(request.ResourceName))
                return false;

            request.ResourceLoaded(_loadedResources[request.ResourceName]);
            return true;
        }

        private void StartDownload()
        {
            _loading++;
            _loader = new BundleLoader(Name);
            _loader.Complete += OnDownloaded;
            _loader.Error += OnDownloadError;
            UpdateProvider.Instance.SubscribeUpdate(LoadingBundle, false);

            var factory = WebRequestFactory.Instance;
            // Cached bundles pass their version to the request; uncached ones pass only the URL.
            _loader.Load(_cached ? factory.CreateBundleRequest(Url, _version) : factory.CreateBundleRequest(Url));
        }

        private void OnDownloaded(RequestLoader loader)
        {
            // Read before FinishDownload, because FinishDownload clears _loader.
            _assetBundle = _loader.AssetBundle;
            FinishDownload();
            OnBundleLoaded();
        }

        private void OnDownloadError(RequestLoader loader)
        {
            var errorCode = loader.ErrorCode;
            FinishDownload();

            if (_attempt < _attemptsTime.Count)
            {
                Tracer.LogWarning("Bundle " + Name + " failed (" + errorCode + "), retrying", TagType.ASSET_LOADING);
                // The post-increment uses the current delay and moves to the next one. While the
                // timer exists, LoadBundle's guard blocks new starts until Retry clears it.
                _retryTimer = Timer.Create(_attemptsTime[_attempt++], Retry, false);
                return;
            }

            _attempt = 0;
            OnLoadError(errorCode);
        }

        private void Retry()
        {
            _retryTimer = null;
            Load(null, null);
        }

        private void FinishDownload()
        {
            _loading--;
            _loader.Complete -= OnDownloaded;
            _loader.Error -= OnDownloadError;
            _loader = null;
            UpdateProvider.Instance.UnSubscribeUpdate(LoadingBundle);
        }

        private void OnBundleLoaded()
        {
            _attempt = 0;
            if (_onBundleLoadingProgress != null)
                _onBundleLoadingProgress(Name, 1f);

            // Callbacks are taken and cleared before the call, so a callback that starts another
            // load keeps its new registrations.
            var onLoaded = _onBundleLoaded;
            _onBundleLoaded = null;
            _onBundleLoadingProgress = null;
            if (onLoaded != null)
                onLoaded(Name);
        }
    }
}
