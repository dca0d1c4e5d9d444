/*
 * Manages builder characters that move between a base map item and the items under construction.
 * UpdateBuilders is called per map item: a building item without a slot gets a builder, otherwise
 * its builder is sent back to the base. Creating a builder needs an asynchronously loaded prefab,
 * so creations are queued as closures in _callback and all run when the load completes. Items that
 * stop building in the meantime are recorded so that their queued creation is skipped. Builders
 * leave the list when they raise Released, and Dispose destroys them all.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Views.Common
{
    class BuildersManager : IDisposable
    {
        private const string _builderPrefabName = "Builder";
        /// <summary>
        /// This is set by Init, and AddBuilder reads its ItemId, so Init must run before any
        /// building item is reported.
        /// </summary>
        private IMapItemView _buildersBase = null;
        private readonly List<BuilderView> _activeBuilders = new List<BuilderView>();
        /// <summary>
        /// Holds item ids whose queued builder creation should be skipped; it is cleared after each
        /// completed load.
        /// </summary>
        private List<int> _buildersForRemove = new List<int>();
        private IResource<GameObject> _resource;

        /// <summary>
        /// Multicast delegate of pending builder creations; it is non-null only while a prefab load
        /// is pending.
        /// </summary>
        Action<GameObject> _callback;

        public void Init(IMapItemView buildersBase)
        {
            _buildersBase = buildersBase;
        }

        public bool IsInitialized => _buildersBase != null;

        public void UpdateBuilders(int mapItemId, IMapItemView view)
        {
            if (view != null && view.IsBuilding && string.IsNullOrEmpty(view.SlotId) && !view.Model.IsDestroyed)
            {
                AddBuilder(view, view);
            }
            else
            {
                foreach (var builder in _activeBuilders)
                {
                    if (builder.MapItemId == mapItemId)
                    {
                        // A builder whose MapItemId equals the base's ItemId is idle at the base,
                        // so it is not sent home.
                        if (_buildersBase == null || builder.MapItemId != _buildersBase.ItemId)
                        {
                            builder.EndWork(_buildersBase);
                            return;
                        }
                    }
                }

                // The id is recorded only while a load is pending, so that load's queued closure
                // for this item skips creation.
                if (_callback != null)
                    _buildersForRemove.Add(mapItemId);
            }
        }
        
        void AddBuilder(IMapItemView targetMapItemView, IMapItemView startMapItemView)
        {
            // An idle builder at the base is reused instead of loading the prefab again.
            var ownBuilder = _activeBuilders.FirstOrDefault(b => b.MapItemId == _buildersBase.ItemId);
            if (ownBuilder != null)
            {
                ownBuilder.StartWork(targetMapItemView);
                return;
            }

            _callback += builderPrefab =>
            {
                if (_buildersForRemove.Contains(targetMapItemView.ItemId))
                {
                    _buildersForRemove.Remove(targetMapItemView.ItemId);
                    return;
                }

                var builderObject = UnityEngine.Object.Instantiate(builderPrefab);
                GameObjectManager.Instance.MoveToParent(GoType.Location, builderObject.transform);
                builderObject.name = "Builder_" + _activeBuilders.Count;
                var builder = builderObject.GetComponent<BuilderView>();
                builder.StartWork(targetMapItemView, startMapItemView);
                builder.Released += OnBuilderReleased;
                _activeBuilders.Add(builder);
            };
            
            // The previous prefab handle is released before a new one is requested. Closures
            // already queued stay in _callback and all run on the next completed load.
            DisposeBuilderResource();
            _resource = ResourceStorage.Instance.Get<GameObject>(_builderPrefabName);
            _resource.GetAsset(OnResourceLoaded);
        }

        private void OnResourceLoaded(GameObject builderPrefab)
        {
            _callback(builderPrefab);
            _callback = null;   
            _buildersForRemove.Clear();
        }

        void OnBuilderReleased(BuilderView builder)
        {
            builder.Released -= OnBuilderReleased;
            _activeBuilders.Remove(builder);
        }

        public void Dispose()
        {
            _buildersBase = null;
            foreach (var builder in _activeBuilders)
            {
                builder.Released -= OnBuilderReleased;
                UnityEngine.Object.Destroy(builder.gameObject);
            }

            _activeBuilders.Clear();
            _buildersForRemove.Clear();
            _callback = null;
            DisposeBuilderResource();
        }

        private void DisposeBuilderResource()
        {
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }

        }
    }
}
