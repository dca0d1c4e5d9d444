/*
 * Loads a location in two asynchronous steps through ResourceStorage. The location prefab is
 * instantiated at the origin and moved under the parent for LocationParentType, then the ambient
 * LevelData prefab is instantiated inside it and attached with SetLevelData. Subclasses supply the
 * prefab ids and the parent type. The callback given to Load is called once at the end: with null
 * if the location prefab failed, and with a location lacking level data if only the ambient
 * failed.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using UnityEngine;
 
namespace Rambo.Locations
{
    public abstract class LocationLoader
    {
        protected abstract string LocationPrefabId { get; }
        protected abstract string AmbientPrefabId { get; }
        protected abstract GoType LocationParentType { get; }
 
        /// <summary>
        /// Keyed by prefab id; a non-empty dictionary marks the loader as already started.
        /// </summary>
        private readonly IDictionary<string, IResource> _prefabLoaders = new Dictionary<string, IResource>();
 
        private LevelLocation _loadedLocation;
        private LevelData _loadedAmbient;
        private Action<LevelLocation> _locationLoaded;
        
        private void LoadPrefab<T>(string prefabId, Action<T> loadedCallback)
            where T : UnityEngine.Object
        {
            // A prefab id that was requested before is ignored, and its new callback is never
            // called.
            if (_prefabLoaders.ContainsKey(prefabId))
            {
                return;
            }
            IResource<T> resource = ResourceStorage.Instance.Get<T>(prefabId);
            resource.GetAsset(loadedCallback);
            _prefabLoaders.Add(prefabId, resource);
        }
 
        private void DoLocationLoaded()
        {
            if (_locationLoaded == null)
            {
                return;
            }
            _locationLoaded(_loadedLocation);
        }
 
        private void LocationLoaded(LevelLocation prefab)
        {
            if (prefab == null)
            {
                Tracer.LogError("Can't load location prefab", TagType.ASSET_LOADING);
                DoLocationLoaded();
                return;
            }
            _loadedLocation = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            if (_loadedLocation == null)
            {
                Tracer.LogError("Can't instantiate location prefab", TagType.ASSET_LOADING);
                DoLocationLoaded();
                return;
            }
            GameObjectManager.Instance.MoveToParent(LocationParentType, _loadedLocation.transform);
            // The ambient is loaded only after the location exists, because it is placed under the
            // location's transform.
            LoadPrefab<LevelData>(AmbientPrefabId, AmbientLoaded);
        }
 
        private void AmbientLoaded(LevelData prefab)
        {
            if (prefab == null)
            {
                Tracer.LogError("Can't load ambient prefab", TagType.ASSET_LOADING);
                DoLocationLoaded();
                return;
            }
            _loadedAmbient = prefab.gameObject.InstantiateInParent<LevelData>(_loadedLocation.transform, false);
            _loadedLocation.SetLevelData(_loadedAmbient);
            DoLocationLoaded();
        }
 
        public void Load(Action<LevelLocation> locationLoaded)
        {
            // Each instance loads once; loaded resources stay recorded, so a second Load throws
            // even after the first has completed.
            if (_prefabLoaders.Count > 0)
            {
                throw new InvalidOperationException("Location is already loading");
            }
            _locationLoaded = locationLoaded;
            LoadPrefab<LevelLocation>(LocationPrefabId, LocationLoaded);
        }
    }
}
