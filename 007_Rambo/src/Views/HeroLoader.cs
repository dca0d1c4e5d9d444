/*
 * Loads a hero prefab asynchronously under a given place transform and raises Complete with the
 * new instance. While the load runs, a placeholder built from the heroPlace preload prefab sits at
 * the place. Loading the same hero id again is skipped while its load is pending or after it
 * finished. A different id first clears the place through RemoveHero, which destroys every child
 * and detaches their animators from the camera's SwithToLow event.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Log;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using UnityEngine;
using Elravan.Resources;

namespace Rambo.Views
{
    public class HeroLoader
    {
        private string _currentHeroDefId;
        private Transform _heroPlace;
        private IResource<GameObject> _currentHeroLoader;
        private IDataCenter _dataCenter;
        /// <summary>
        /// When true, LoadHero does nothing if the place already has any child.
        /// </summary>
        private bool _checkChild;
        private GameObject _preloadedHero;
        private bool _heroLoaded;
        private GameCamera _camera;

        public event Action<GameObject> Complete;

        public HeroLoader(IDataCenter dc, Transform point, bool checkChild = false)
        {
            _dataCenter = dc;
            _checkChild = checkChild;
            _heroPlace = point;
            _camera = CameraManager.Instance.GetCamera(CameraType.LocalIsland);
        }

        /// <summary>
        /// Children are copied into a list first because detaching them inside the foreach would
        /// change the transform being enumerated.
        /// </summary>
        public void RemoveHero()
        {
            StopLoadingHero();
            _heroLoaded = false;
            var children = new List<Transform>();
            foreach (Transform child in _heroPlace)
            {
                if (child != null)
                {
                    children.Add(child);
                }
            }
            foreach (var child in children)
            {
                var itemViewComponents = child.GetComponentsInChildren<AnimatorBase>();
                foreach (var itemVewu in itemViewComponents)
                {
                    // Detached before destroying, so the camera no longer calls SwitchToLow on
                    // animators that are gone.
                    _camera.SwithToLow -= itemVewu.SwitchToLow;
                }
                // Destroy is deferred to the end of the frame; unparenting first makes childCount
                // drop at once, which the _checkChild test depends on.
                child.SetParent(null);
                UnityEngine.Object.Destroy(child.gameObject);
            }
            children.Clear();
        }

        /// <summary>
        /// Checks run in order: no place, then clear on a new id, then a null id, then a pending
        /// load, then an already loaded same id, then existing children. Example: calling
        /// LoadHero("a") twice returns at the pending-load check if the first load is still
        /// running, or at the loaded check if it has finished.
        /// </summary>
        public void LoadHero(string heroDefId)
        {
            if (_heroPlace == null)
            {
                return;
            }
            bool reloadingHero = heroDefId == _currentHeroDefId;
            if (!reloadingHero)
            {
                RemoveHero();
            }

            _currentHeroDefId = heroDefId;
            // A null id leaves the place empty after RemoveHero and starts nothing.
            if (_currentHeroDefId == null)
            {
                return;
            }

            if (_currentHeroLoader != null)
            {
                return;
            }

            if (reloadingHero && _heroLoaded)
            {
                return;
            }

            if (_checkChild && _heroPlace.childCount > 0)
                return;

            // The placeholder is created before the asynchronous request, so it stays visible
            // until the callback removes it.
            CreatePreload();

            _currentHeroLoader = ResourceStorage.Instance.Get<GameObject>(_dataCenter.Defs.heroes[_currentHeroDefId].prefabId);
            _currentHeroLoader.GetAsset((prefab) =>
            {
                // The loader is cleared before placement, so a LoadHero call from a Complete
                // handler is not blocked by the pending-load check.
                _currentHeroLoader = null;
                DestroyPreload();

                GameObject hero = UnityEngine.Object.Instantiate(prefab);
                _heroLoaded = true;

                UnitPlacement.PrepareAndPlaceUnit(hero, _camera, _heroPlace);

                if (Complete != null)
                {
                    Complete(hero);
                }

            });
        }

        private void CreatePreload()
        {
            // Reads the preload asset synchronously through Asset, unlike the hero, which is
            // loaded with a callback.
            var preloadPrefabId = _dataCenter.Defs.mapItems["heroPlace"].preloadPrefabId;
            var preload = ResourceStorage.Instance.Get<GameObject>(preloadPrefabId);
            if (preload == null)
            {
                throw new Exception("HeroLoader preload res is null for " + preloadPrefabId);
            }
            var res = preload.Asset;
            _preloadedHero = UnityEngine.Object.Instantiate(res);
            _preloadedHero.transform.SetParent(_heroPlace);
            _preloadedHero.transform.localPosition = Vector3.zero;
            _preloadedHero.transform.localRotation = Quaternion.identity;
        }

        private void DestroyPreload()
        {
            if (_preloadedHero != null)
            {
                UnityEngine.Object.Destroy(_preloadedHero);
            }
            _preloadedHero = null;
        }

        /// <summary>
        /// Cancels only a pending load and its placeholder; a hero that was already placed stays.
        /// </summary>
        public void StopLoadingHero()
        {
            if (_currentHeroLoader != null)
            {
                _currentHeroLoader.Dispose();
                _currentHeroLoader = null;
            }
            DestroyPreload();
        }
    }
}
