/*
 * Loading task that loads the clanmarket asset bundle and remembers, across all instances, whether
 * it is already loaded.
 */
using System;
using Elravan.Resources;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class LoadClanMarketTask : ILoadingTask
    {
        private const string _bundleName = "clanmarket";
        /// <summary>
        /// Static, so one load covers every instance; it becomes true only in OnBundleLoaded and
        /// false only in Stop.
        /// </summary>
        private static bool _isLoaded = false;

        public LoadClanMarketTask()
        {
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Weight { get { return 10; } }
        public float Progress { get { return -1; } }
        public string LoadingText { get { return null; } }
        public bool SendLoadingEvent { get; private set; }
        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "LCMT"; } }

        public void Start()
        {
            // When the bundle is already marked loaded, Complete is raised synchronously inside
            // Start instead of waiting for ResourceStorage.
            if (!_isLoaded)
                ResourceStorage.Instance.LoadBundle(_bundleName, OnBundleLoaded);
            else
                OnBundleLoaded(_bundleName);
        }

        private void OnBundleLoaded(string bundle)
        {
            _isLoaded = true;

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
            // Clearing the flag before unloading makes the next Start of any instance load the
            // bundle again.
            _isLoaded = false;
            ResourceStorage.Instance.UnLoadBundle(_bundleName);
        }
    }
}
