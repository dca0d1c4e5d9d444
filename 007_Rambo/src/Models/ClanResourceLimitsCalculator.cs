/*
 * Computes and caches, per clan resource type, the storage capacity summed over the clan's
 * finished storage map items. It recomputes the cache whenever clan perk trees, map items, item
 * states or item levels change. Once game data is created, it hooks perk tree changes on the
 * player data, including each newly assigned self, and then does a first full pass. Computing a
 * capacity also subscribes to the items and trees it reads, so later changes to them trigger
 * another full pass.
 */
using System.Collections.Generic;
using Rambo.Extension;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class ClanResourceLimitsCalculator
    {
        private readonly SharedLogic.ISharedLogic _sharedLogic;
        private readonly Services.ModelServices.IDataCenter _dataCenter;

        private readonly Dictionary<string, long> _resourcesLimits = new Dictionary<string, long>();

        /// <summary>
        /// The constructor casts sharedLogic to NativeSharedLogic to hook DataCreated, so any other
        /// ISharedLogic implementation throws here.
        /// </summary>
        public ClanResourceLimitsCalculator(SharedLogic.ISharedLogic sharedLogic, Services.ModelServices.IDataCenter dataCenter)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;

            ((SharedLogic.NativeSharedLogic) _sharedLogic).DataCreated += OnDataCreated;
        }

        private void OnDataCreated(GameData gameData)
        {
            _sharedLogic.Data.self.clanPerksTreesChanged += _ => { UpdateResourcesCapacity(); };
            // The player's data comes anew (self) with each switch back to his own map.
            _sharedLogic.Data.selfChanged += self => self.clanPerksTreesChanged += _ => { UpdateResourcesCapacity(); };
            UpdateResourcesCapacity();
        }

        /// <summary>
        /// Rebuilds the cache only for resource types present in the clan's own resources, walking
        /// them in the data center's sorted order; with no clan it returns at once and leaves the
        /// cache as it was.
        /// </summary>
        public void UpdateResourcesCapacity()
        {
            if (_sharedLogic.Clan == null)
            {
                return;
            }

            _resourcesLimits.Clear();

            if (_sharedLogic.Clan.resources != null)
            {
                foreach (var resource in _dataCenter.ClanManager.Resources.GetDataSorted())
                {
                    if (_sharedLogic.Clan.resources.ContainsKey(resource.Key))
                    {
                        _resourcesLimits.Add(resource.Key,UpdateResourceCapacity(resource.Key));
                    }
                }
            }
        }

        private void OnPerkTreesItemChanged(string param, int? item)
        {
            UpdateResourcesCapacity();
        }

        private void OnClanMapItemChanged(int param, MapItem item)
        {
            UpdateResourcesCapacity();
        }

        private void OnClanMapItemLevelChanged(int param)
        {
            UpdateResourcesCapacity();
        }

        private void OnClanMapItemStateChanged(MapItemState param)
        {
            UpdateResourcesCapacity();
        }

        /// <summary>
        /// Sums the capacity for one type over the clan map items; with no clan map it returns 0.
        /// </summary>
        private long UpdateResourceCapacity(string resourceType)
        {
            long res = 0;

            var clanItems = _sharedLogic.Clan.map;
            var provider = _dataCenter.PerkManager.GetClanPerkProvider();
            if (clanItems != null)
            {
                // Removing before adding keeps one handler per event, even though this runs once
                // per resource type on every pass.
                _sharedLogic.Clan.map.items.ItemChanged -= OnClanMapItemChanged;
                _sharedLogic.Clan.map.items.ItemChanged += OnClanMapItemChanged;

                if (_sharedLogic.Clan.perksTrees != null)
                {
                    var clanPerksTreesData = _sharedLogic.Clan.perksTrees;
                    foreach (var tree in clanPerksTreesData.Keys)
                    {
                        var treeData =  clanPerksTreesData[tree];
                        treeData.ItemChanged -= OnPerkTreesItemChanged;
                        treeData.ItemChanged += OnPerkTreesItemChanged;
                    }
                }
                
                
                foreach (var itemPair in clanItems.items)
                {
                    var item = itemPair.Value;
                    // Items whose def is not a resource storage contribute nothing and get no
                    // subscriptions.
                    var def = _sharedLogic.Defs.mapItems[item.defId] as ResourceStorageBaseDef;
                    if (def == null)
                    {
                        continue;
                    }

                    item.stateChanged -= OnClanMapItemStateChanged;
                    item.stateChanged += OnClanMapItemStateChanged;

                    // A storage that is still building adds no capacity, but its state handler is
                    // already attached, so finishing the build triggers a recount.
                    if (item.state.stateId == "building")
                    {
                        continue;
                    }

                    var level = def.levels[item.level] as ResourceStorageLevelDef;

                    if (!level.capacity.ContainsKey(resourceType))
                    {
                        continue;
                    }

                    // The level handler is attached only to storages whose current level stores
                    // this type.
                    item.levelChanged -= OnClanMapItemLevelChanged;
                    item.levelChanged += OnClanMapItemLevelChanged;

                    res += level.GetCapacity(resourceType, _sharedLogic, item.defId, provider);
                }
            }

            return res;
        }

        /// <summary>
        /// Types missing from the cache, such as ones absent from the clan's resources, are
        /// computed on first request and kept until the next full pass clears them.
        /// </summary>
        public long GetResourceCapacity(string resourceType)
        {
            if (_sharedLogic.Clan == null)
            {
                return 0;
            }
            if (!_resourcesLimits.ContainsKey(resourceType))
            {
                _resourcesLimits.Add(resourceType,UpdateResourceCapacity(resourceType));
            }
            return _resourcesLimits[resourceType];
        }
    }
}
