/*
 * Represents a folder-backed bundle whose load completes only when a 2.0 Timer fires. When no
 * timer exists yet, LoadResources calls LoadBundle, which creates the timer and subscribes
 * LoadingBundle to report progress. When the timer fires, LoaderOnComplete marks the bundle
 * loaded, loads atlas sprites if the options ask for it, fires the one-shot loaded callback,
 * subscribes LoadResources and stops the progress updates. From then on LoadResources handles the
 * pending requests and unsubscribes once the request list is empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elravan.Common;
using Elravan.Resources;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Elravan.Rambo.Resources.LocalDelayed
{
    internal class Bundle : Elravan.Resources.Bundle
    {
        private readonly Dictionary<string, string> _nameToFileDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Created once by LoadBundle; a non-null timer means loading has started.
        /// </summary>
        private Timer _loadTimer;
        /// <summary>
        /// Set by LoaderOnComplete; until then LoadResources leaves requests pending.
        /// </summary>
        private bool _loaded;

        public Bundle(string rootDirectory)
        {
            Url = rootDirectory;
            Name = Path.GetFileNameWithoutExtension(rootDirectory).ToLower();
        }

        protected override void LoadBundle()
        {
            if (_loadTimer == null)
            {
                // The timer calls LoaderOnComplete after 2.0, and LoadingBundle starts reporting
                // progress meanwhile.
                _loadTimer = Timer.Create(2.0f, LoaderOnComplete, false);
                UpdateProvider.Instance.SubscribeUpdate(LoadingBundle, false);
            }
            else if (_onBundleLoaded != null)
            {
                // When LoadBundle is called after the timer already exists, the pending loaded
                // callback fires at once, even if the timer has not fired yet.
                _onBundleLoaded(Name);
                _onBundleLoaded = null;
            }

            // LoadBundle removes itself from the updates so it does not run again each frame.
            UpdateProvider.Instance.UnSubscribeUpdate(LoadBundle);
        }

        public override void LoadingBundle()
        {
            if (_onBundleLoadingProgress != null && _loadTimer != null)
            {
                // Progress jumps straight to 1.0 on every frame once the timer exists; no partial
                // values are reported.
                _onBundleLoadingProgress(Name, 1.0f);
            }
        }

        private void LoaderOnComplete()
        {
            _loaded = true;
            if (Options != null && Options.SpriteAtlas)
            {
                LoadAtlas();
                // After the atlas sprites load, UnloadBundle(false) is called; in this class it
                // has an empty body.
                UnloadBundle(false);
            }
            if (_onBundleLoaded != null)
            {
                _onBundleLoaded(Name);
                _onBundleLoaded = null;
            }
            // Request handling moves to LoadResources and the progress updates stop.
            UpdateProvider.Instance.SubscribeUpdate(LoadResources, false);
            UpdateProvider.Instance.UnSubscribeUpdate(LoadingBundle);
        }

        private void LoadAtlas()
        {
            foreach (string resource in Resources)
            {
                LoadLocalResource(resource, typeof (Sprite));
            }
        }

        private void LoadLocalResource(string name, System.Type type)
        {
            // Throws KeyNotFoundException for a name not registered through AddResourceName;
            // backslashes become forward slashes.
            string url = Url + @"\" + _nameToFileDictionary[name];
            url = url.Replace('\\', '/');
        }

        public void AddResourceName(string name)
        {
            if (!Resources.Contains(name))
            {
                // Resources receives the extension-less key, and the dictionary keeps the first
                // path seen for it, e.g. "icons\sword.png" under "sword".
                string searchPattern = Path.GetFileNameWithoutExtension(name);
                Resources.Add(searchPattern);
                if (searchPattern != null && !_nameToFileDictionary.ContainsKey(searchPattern))
                {
                    _nameToFileDictionary.Add(searchPattern, name);
                }
            }
        }

        protected override void UnloadBundle(bool ignoreFlag)
        {
        }

        protected override void LoadResources()
        {
            foreach (var request in _requestList)
            {
                if (_loadedResources.ContainsKey(request.ResourceName))
                {
                    continue;
                }

                // In the first pass, the first unloaded request calls LoadBundle, which creates
                // the timer; later requests in the same pass then fall into this branch and wait
                // for _loaded.
                if (_loadTimer != null)
                {
                    if (_loaded)
                    {
                        if (Options != null && Options.SpriteAtlas)
                        {
                            LoadAtlas();
                            // LoadAtlas covers every name, so one call is enough and the loop
                            // stops.
                            break;
                        }

                        LoadLocalResource(request.ResourceName, request.ResourceType);
                    }
                }
                else
                {
                    LoadBundle();
                }
            }
            // The per-frame step is removed only once the request list is empty.
            ApplyRequests();
            if (_requestList.Count == 0)
            {
                UpdateProvider.Instance.UnSubscribeUpdate(LoadResources);
            }
        }

        protected override bool TryLoadNow(IResourceRequest request)
        {
            // Succeeds only for names already in the loaded set, whatever the timer state.
            if (_loadedResources.ContainsKey(request.ResourceName))
            {
                request.ResourceLoaded(_loadedResources[request.ResourceName]);
                return true;
            }

            return false;
        }
    }
}
