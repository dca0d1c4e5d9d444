/*
 * Represents a bundle backed by a plain folder on disk, whose resource names the provider
 * registers through AddResourceName. LoadBundle only marks the bundle loaded, loads atlas sprites
 * if the options ask for it, fires the one-shot loaded callback and drops itself from the
 * per-frame updates. LoadResources walks the pending requests, skipping names already in the
 * loaded set, then calls ApplyRequests, and stops updating once the request list is empty.
 * LoadingBundle reports progress as the share of requests whose names are already loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elravan.Common;
using Elravan.Resources;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Elravan.Rambo.Resources.Local
{
    internal class Bundle : Elravan.Resources.Bundle
    {
        /// <summary>
        /// Maps the extension-less file name, which requests use as ResourceName, to the path
        /// relative to the bundle folder; for example "icons\sword.png" is stored under the key
        /// "sword".
        /// </summary>
        private readonly Dictionary<string, string> _nameToFileDictionary = new Dictionary<string, string>();

        /// <summary>
        /// LoadBundle sets this flag and UnloadBundle clears it; TryLoadNow checks it.
        /// </summary>
        private bool _bundleWasLoaded;

        public Bundle(string rootDirectory)
        {
            Url = rootDirectory;
            // The name is the last folder segment, lower-cased; for example "Data\Bundles\Weapons"
            // gives "weapons".
            Name = Path.GetFileNameWithoutExtension(rootDirectory).ToLower();
        }

        protected override void UnloadBundle(bool ignoreFlag)
        {
            _bundleWasLoaded = false;
        }

        protected override void LoadBundle()
        {
            _bundleWasLoaded = true;
            if (Options != null && Options.SpriteAtlas)
            {
                LoadAtlas();
            }
            // The callback is set to null after it fires, so each subscription to the loaded event
            // runs once.
            if (_onBundleLoaded != null)
            {
                _onBundleLoaded(Name);
                _onBundleLoaded = null;
            }

            // LoadBundle removes itself from the updates so this step does not repeat on later
            // frames.
            UpdateProvider.Instance.UnSubscribeUpdate(LoadBundle);
        }

        public override void LoadingBundle()
        {
            if (_onBundleLoadingProgress != null)
            {
                // With no requests, progress reports 1.0 rather than dividing by zero.
                if (_requestList.Count == 0)
                {
                    _onBundleLoadingProgress(Name, 1.0f);
                }
                else
                {
                    // For example, 4 requests with 3 names already loaded report 0.75.
                    int completeCount =
                        _requestList.Count(r => _loadedResources.ContainsKey(r.ResourceName));
                    _onBundleLoadingProgress(Name, (float) completeCount/_requestList.Count);
                }
            }
        }

        private void LoadAtlas()
        {
            // Every registered name is requested as a Sprite.
            foreach (string resource in Resources)
            {
                LoadLocalResource(resource, typeof (Sprite));
            }
        }

        private void LoadLocalResource(string name, System.Type type)
        {
            // A name that was never registered through AddResourceName throws KeyNotFoundException
            // here; the backslash join is then normalised, e.g. "Data\Ui" and "icons\sword.png"
            // become "Data/Ui/icons/sword.png".
            string url = Url + @"\" + _nameToFileDictionary[name];
            url = url.Replace('\\', '/');
        }

        protected override void LoadResources()
        {
            foreach (var request in _requestList)
            {
                if (_loadedResources.ContainsKey(request.ResourceName))
                {
                    continue;
                }
                // For an atlas bundle, the first request that is not yet loaded triggers LoadAtlas
                // over every name, and the loop stops because nothing is left to handle one by
                // one.
                if (Options != null && Options.SpriteAtlas)
                {
                    LoadAtlas();
                    break;
                }

                LoadLocalResource(request.ResourceName, request.ResourceType);
            }

            // ApplyRequests runs after every pass; this per-frame step is removed only once no
            // requests remain.
            ApplyRequests();
            if (_requestList.Count == 0)
            {
                UpdateProvider.Instance.UnSubscribeUpdate(LoadResources);
            }
        }

        protected override bool TryLoadNow(IResourceRequest request)
        {
            // A name that is already loaded completes the request synchronously; every other path
            // returns false.
            if (_loadedResources.ContainsKey(request.ResourceName))
            {
                request.ResourceLoaded(_loadedResources[request.ResourceName]);
                return true;
            }
            if (_bundleWasLoaded)
            {
                string url = Url + @"\" + _nameToFileDictionary[request.ResourceName];
                url = url.Replace('\\', '/');
                return false;
            }

            return false;
        }

        public void AddResourceName(string name)
        {
            if (!Resources.Contains(name))
            {
                // Resources receives the extension-less key, and the dictionary keeps the first
                // path seen for that key. GetFileNameWithoutExtension returns null only for null
                // input, which is what the next check guards against.
                string searchPattern = Path.GetFileNameWithoutExtension(name);
                Resources.Add(searchPattern);
                if (searchPattern != null && !_nameToFileDictionary.ContainsKey(searchPattern))
                {
                    _nameToFileDictionary.Add(searchPattern, name);
                }
            }
        }
    }
}
