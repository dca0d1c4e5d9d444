/*
 * Produces an asset URI provider for the active CDN URL. When resources come from bundles it uses
 * a per-asset version map fetched from the server, and an empty map otherwise. Results are
 * reported only through the Complete and Error callbacks, and AssetsUriProvider is set only on the
 * completing paths.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Rambo.Configuration;
using Rambo.Initialization.Promise;
using Elravan.Network;
using Elravan.Rambo.Resources;
using Elravan.Server;

namespace Rambo.Initialization.Tasks
{
    public class LoadAssetsManifestTask : ILoadingTask
    {
        private HttpRequest _request;

        public LoadAssetsManifestTask()
        {
        }

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        public int Weight
        {
            get { return 10; }
        }

        public float Progress
        {
            get { return -1f; }
        }

        public string LoadingText
        {
            get { return null; }
        }
        public bool SendLoadingEvent { get { return true; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LMT"; }
        }

        public RawCdnAssetsUriProvider AssetsUriProvider { get; private set; }

        /// <summary>
        /// Complete must be assigned before Start, because for non-bundle loaders it is raised
        /// synchronously inside Start; on every path a null callback is skipped.
        /// </summary>
        public void Start()
        {
            if (Config.Instance.ResourceLoaderType == ResourceLoaderType.Bundle)
            {
                _request = new HttpRequest(UrlType.Assets, "assetsManifest", "GET");
                _request.PrintLoadedData = false;
                _request.Complete += RequestOnComplete;
                _request.Error += RequestOnError;

                _request.Start();
            }
            else
            {
                AssetsUriProvider = new RawCdnAssetsUriProvider(Config.Instance.ActiveCdnUrl, new Dictionary<string, int>());

                if (Complete != null)
                {
                    Complete(this);
                }
            }
        }

        private void RequestOnError(HttpRequest task)
        {
            // Both handlers detach on either outcome so the request cannot call them again; after
            // an error, AssetsUriProvider stays null.
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;

            if (Error != null)
            {
                Error(this);
            }
        }

        private void RequestOnComplete(HttpRequest task)
        {
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;

            Dictionary<string, int> assetsVersion;

            try
            {
                // A body that fails to parse as a name-to-integer map becomes an empty map, so a
                // malformed manifest still completes instead of raising Error.
                assetsVersion = JsonReader.Deserialize<Dictionary<string, int>>(_request.ResponseBody);
            }
            catch (Exception)
            {
                assetsVersion = new Dictionary<string, int>();
            }

            AssetsUriProvider = new RawCdnAssetsUriProvider(Config.Instance.ActiveCdnUrl, assetsVersion);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        /// <summary>
        /// Stop does nothing when no request was started, as on the non-bundle path.
        /// </summary>
        public void Stop()
        {
            if (_request != null)
                _request.Stop();
        }
    }
}
