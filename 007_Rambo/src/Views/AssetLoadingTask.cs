using System;
using Elravan.Common;
using Elravan.Common.Resources;

namespace Rambo.Views
{
    /// <summary>
    /// Loading one resource as a task of a task queue: it completes with the asset loaded, fails
    /// when the resource gives none, and once stopped ignores a late callback and releases the
    /// resource.
    /// </summary>
    public class AssetLoadingTask : ITask<AssetLoadingTask>
    {
        private IResource<UnityEngine.Object> _resource;
        private bool _stopped;

        public AssetLoadingTask(IResource<UnityEngine.Object> resource)
        {
            _resource = resource;
        }

        public Action<AssetLoadingTask> Complete { get; set; }

        public Action<AssetLoadingTask> Error { get; set; }

        public UnityEngine.Object Asset { get; private set; }

        public void Start()
        {
            _stopped = false;
            _resource.GetAsset(OnLoaded);
        }

        public void Stop()
        {
            _stopped = true;
            if (_resource != null)
            {
                _resource.Dispose();
            }
        }

        private void OnLoaded(UnityEngine.Object asset)
        {
            if (_stopped)
                return;

            Asset = asset;
            if (asset == null)
            {
                if (Error != null)
                    Error(this);
                return;
            }

            if (Complete != null)
                Complete(this);
        }
    }
}
