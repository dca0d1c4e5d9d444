using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Network
{
    /// <summary>
    /// Drives the loaders: every frame it polls each one until its request is done, then drops it.
    /// It lives on a GameObject of its own that survives scene loads.
    /// </summary>
    internal class AsyncMgr : MonoBehaviour
    {
        private static AsyncMgr _instance;

        private readonly List<RequestLoader> _loaders = new List<RequestLoader>();

        public static AsyncMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject("AsyncMgr");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<AsyncMgr>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A loader loaded again from its own callback is added a second time, so its new request
        /// is still polled after the old entry is dropped.
        /// </summary>
        public void AddLoading(RequestLoader loader)
        {
            _loaders.Add(loader);
        }

        /// <summary>
        /// Polls a copy, since a finished loader's callbacks may start new loads.
        /// </summary>
        public void Update()
        {
            foreach (var loader in _loaders.ToArray())
            {
                if (loader.Done())
                    _loaders.Remove(loader);
            }
        }
    }
}
