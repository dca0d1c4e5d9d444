/*
 * Loads the "LocationEffectManager" prefab through ResourceStorage as a loading node, instantiates
 * it under the container that the subclass picks, and then lets a subclass-made
 * LocationEffectsLoader fill it with effects. The node passes itself to that loader as the
 * ILoadingListener, so the loader's progress and completion drive this node's progress and
 * completion. If the prefab is missing, the node fails with a LoadingNodeFailedException instead.
 * Stop releases the resource handle.
 */
using System;
using Elravan.Resources;
using Rambo.Battle;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using UnityEngine;
using Object = UnityEngine.Object;
using Elravan.Common.Resources;
using Rambo.Views;

namespace Rambo.Initialization
{
    public abstract class InitLocationEffectManagerTaskAsync : LoadingNodeAsync, ILoadingListener
    {
        private IResource<GameObject> _effectManagerResource;

        protected abstract GoType EffectsContainer { get; }

        public LocationEffectManager EffectManager { get; private set; }

        protected abstract LocationEffectsLoader CreateLoader();

        protected InitLocationEffectManagerTaskAsync()
        {
        }

        /// <summary>
        /// Scales the loader's fraction to this node's volume, so a loader report of 0.5 sets
        /// progress to half of TotalVolume.
        /// </summary>
        void ILoadingListener.ProgressChanged(float progress)
        {
            SetProgress(TotalVolume * progress);
        }

        void ILoadingListener.Completed()
        {
            DoComplete();
        }

        protected override float GetTotalVolume()
        {
            return 10f;
        }

        public override string ErrorCode
        {
            get
            {
                return "BEM";
            }
        }

        /// <summary>
        /// Relies on the prefab carrying a LocationEffectManager component. The manager is
        /// reparented and initialized before it is returned, so the loader always receives a ready
        /// instance.
        /// </summary>
        private LocationEffectManager CreateEffectManager(GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab);
            GameObjectManager.Instance.MoveToParent(EffectsContainer, go.transform);
            LocationEffectManager effectManager = go.GetComponent<LocationEffectManager>();
            effectManager.Initialize();
            return effectManager;
        }

        /// <summary>
        /// Asset callback from OnExecute. Success does not complete the node here; completion waits
        /// for the loader to call ILoadingListener.Completed.
        /// </summary>
        private void OnEffectManagerLoaded(GameObject prefab)
        {
            if (prefab != null)
            {
                EffectManager = CreateEffectManager(prefab);
                var loader = CreateLoader();
                loader.LoadEffects(EffectManager, this);
            }
            else
            {
                string errorMessage = string.Format("Prefab \"{0}\" not found!", "LocationEffectManager");
                OnError(new LoadingNodeFailedException(this, errorMessage, null));
            }
        }

        /// <summary>
        /// Virtual so subclasses can add work after the base completion signal.
        /// </summary>
        protected virtual void DoComplete()
        {
            OnComplete();
        }

        protected override void OnExecute()
        {
            _effectManagerResource = ResourceStorage.Instance.Get<GameObject>("LocationEffectManager");
            _effectManagerResource.GetAsset(OnEffectManagerLoaded);
        }

        /// <summary>
        /// Disposes the handle taken in OnExecute and clears it, so a second call returns at once.
        /// </summary>
        public void Stop()
        {
            if (_effectManagerResource == null) return;
            _effectManagerResource.Dispose();
            _effectManagerResource = null;
        }
    }
}
