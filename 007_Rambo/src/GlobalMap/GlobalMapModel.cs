/*
 * Mirrors the player's open global-map cells from game data into a table of GlobalMapItem objects
 * and raises events as cells appear, get replaced or change owner. OnDataInited empties the table
 * and rebuilds it from the player's openCells. It then follows later cell changes and replacement
 * of the player data, and schedules an enemy spawn on the global tick clock from the last spawn
 * time. Every add or replace goes through SetItem and RemoveItem, which keep the owner
 * subscriptions and the created, destroyed and owner events in step. The factory is built in
 * OnContainerSet, so that must have run before any cell is set. The remaining members answer cell,
 * tribute and reward queries by scanning the table or by delegating to Logic's queries and
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.GlobalMap.HeroPartsCell;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.ServcieContainer;
using evtedor.modules.perks;

namespace Rambo.GlobalMap
{
    public class GlobalMapModel : ModelBase
    {
        /// <summary>
        /// Keyed by cell id; each item is disposed when its id is replaced, removed or the table is
        /// cleared.
        /// </summary>
        private readonly Dictionary<string, GlobalMapItem> _openCells = new Dictionary<string, GlobalMapItem>();
        private GlobalMapItemFactory _factory;
        private ITickEvent _tickEvent;

        public bool Initialized { get; private set; }

        public event Action<GlobalMapItem> MapItemCreated;

        public event Action<string> MapItemDestroyed;

        public event Action GlobalMapInitialized;

        public event Action<string, string> MapItemOwnerChanged;

        public event Action<string, string> MapItemStateChanged;

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // SetItem depends on this factory, which needs Logic, DataCenter and the global tick
            // clock available here.
            _factory = new GlobalMapItemFactory(Logic, DataCenter, Logic.GlobalTicks);
        }

        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);

            // A repeat run, such as from OnSelfChanged, starts from an empty table; ClearItems
            // disposes items without raising MapItemDestroyed.
            ClearItems();

            // The player's data comes anew (self) with each switch back to his own map: its cells
            // are taken again from it.
            gameData.selfChanged -= OnSelfChanged;
            // Removing before adding keeps one selfChanged subscription however often this method
            // runs.
            gameData.selfChanged += OnSelfChanged;

            if (gameData.self.globalMap != null)
            {
                gameData.self.globalMap.lastSpawnTimeChanged += GlobalMapOnLastSpawnTimeChanged;
                // Calling the handler directly schedules the pending spawn from the stored time
                // now, not only on a later change.
                GlobalMapOnLastSpawnTimeChanged(gameData.self.globalMap.lastSpawnTime);

                gameData.self.globalMap.openCells.ItemChanged += ItemChanged;
                // Each stored cell goes through SetItem, so listeners get one MapItemCreated per
                // cell before GlobalMapInitialized.
                foreach (var cell in gameData.self.globalMap.openCells)
                {
                    SetItem(cell.Key, cell.Value);
                }
            }

            // With no global map in the player data, the model still counts as initialized, with
            // an empty table.
            Initialized = true;
            GlobalMapInitialized?.Invoke();
        }

        private void OnSelfChanged(PlayerData self)
        {
            // Re-runs the full init against the current Logic.Data rather than the passed player
            // object.
            OnDataInited(Logic.Data);
        }

        public string[] GetAvailableToOpenCells(string cellId)
        {
            // Reads the static defs, so the result lists openable neighbours whether or not they
            // are already open.
            return Logic.Defs.globalMap.cells[cellId].openCells;
        }

        private void GlobalMapOnLastSpawnTimeChanged(double lastSpawnTime)
        {
            // Only one spawn tick is ever pending: any earlier one is disposed before scheduling.
            _tickEvent?.Dispose();
            _tickEvent = null;

            // Times are in milliseconds: a last spawn at 5,000,000 with secondsToSpawn 600
            // schedules the tick at 5,600,000.
            _tickEvent = Logic.GlobalTicks.AddAt(lastSpawnTime + (Logic.Defs.spawnSettings.secondsToSpawn * 1000), OnComplete);
        }

        private void OnComplete()
        {
            _tickEvent?.Dispose();
            _tickEvent = null;

            // The tick is cleared first, so if the spawn updates lastSpawnTime the handler above
            // schedules the next one cleanly.
            Logic.Commands.SpawnEnemy();
        }

        private void ClearItems()
        {
            foreach (var item in _openCells.Values)
            {
                item.Dispose();
            }

            _openCells.Clear();
        }

        /// <summary>
        /// Reverses OnDataInited: disposes items, drops the openCells subscription, clears the
        /// creation and destruction listeners and cancels the pending spawn.
        /// </summary>
        public void Uninit()
        {
            ClearItems();

            if (Logic != null && Logic.Data != null && Logic.Data.self.globalMap != null)
            {
                Logic.Data.self.globalMap.openCells.ItemChanged -= ItemChanged;
            }

            MapItemCreated = null;
            MapItemDestroyed = null;

            _tickEvent?.Dispose();
            _tickEvent = null;

            Initialized = false;
        }

        public GlobalMapItem GetOpenCell(string cellId)
        {
            return _openCells.ContainsKey(cellId) ? _openCells[cellId] : null;
        }

        public GlobalMapItem GetOpenCell(int x, int y)
        {
            // Linear scan by def coordinates; gives the first open cell at (x, y), or null when
            // none is open there.
            var cell = _openCells.Values.FirstOrDefault(c => c.Def.coords.x == x && c.Def.coords.y == y);

            return cell == null ? null : GetOpenCell(cell.CellId);
        }

        public List<GlobalMapItem> GetOpenCells()
        {
            return _openCells.Values.ToList();
        }

        private void ItemChanged(string id, GlobalMapCell cell)
        {
            // A changed cell is always rebuilt as a new item, so views see destroy then create for
            // the same id.
            var mapCell = SetItem(id, cell);

            // The owner event is raised here only for cells that have an owner after the change.
            if (mapCell.PlayerId != null)
            {
                OnCellOwnerChanged(mapCell.CellId, mapCell.PlayerId);
            }
        }

        private GlobalMapItem SetItem(string id, GlobalMapCell cell)
        {
            // Removing first unhooks the old item's owner handler and fires MapItemDestroyed
            // before the new MapItemCreated.
            if (_openCells.ContainsKey(id))
            {
                RemoveItem(id);
            }

            var item = _factory.Create(cell);
            _openCells[id] = item;
            // An item's own later owner changes are forwarded as MapItemOwnerChanged.
            item.PlayerIdChanged += OnCellOwnerChanged;
            MapItemCreated?.Invoke(item);

            return item;
        }

        private void RemoveItem(string id)
        {
            var item = _openCells[id];
            item.PlayerIdChanged -= OnCellOwnerChanged;
            item.Dispose();
            _openCells.Remove(id);
            MapItemDestroyed?.Invoke(id);
        }

        private void OnCellOwnerChanged(string cellId, string playerId)
        {
            MapItemOwnerChanged?.Invoke(cellId, playerId);
        }

        public string GetCellId(int x, int y)
        {
            // Coordinates are joined with "x", so (3, 7) looks up "3x7"; null when the defs have
            // no cell there.
            var key = x + "x" + y;

            return Logic.Defs.globalMapCellIndex.ContainsKey(key) ? Logic.Defs.globalMapCellIndex[key] : null;
        }

        public bool IsOurCell(string cellId)
        {
            var userId = Logic.Data.self.userId;

			// The open check runs first so the indexer is never reached for a closed cell, which
			// is never ours.
			return IsCellOpen(cellId) && _openCells[cellId].PlayerId == userId;
        }

        /// <summary>
        /// Builds display rows for a hero cell reward. With parts, each hero in the pack gives its
        /// icon and min–max range; otherwise each ability gives its id with its level as both
        /// bounds. mainElementData takes the headline entry from battleReward when it carries the
        /// same kind, else from the def's main hero or ability.
        /// </summary>
        public List<HeroPartsCellAvailableRewardData> GetAvailableDataForHeroCellReward(GlobalMapCellHeroPartsDef_heroCellReward heroCellReward, out KeyValuePair<string, int>? mainElementData,
            string cellId, BattleRewardAtStake_heroCellReward battleReward = null)
        {
            var items = new List<HeroPartsCellAvailableRewardData>();

            if (heroCellReward.parts != null)
            {
                heroCellReward.parts.heroPartsPack.ForEach((z) =>
                {
                    items.Add(new HeroPartsCellAvailableRewardData(
                        Logic.Defs.heroes[z.Key].smallIcon,
                        z.Value.min,
                        z.Value.max));
                });

                var rewardHeroDefId = battleReward != null && battleReward.parts != null ? battleReward.parts.defId : heroCellReward.parts.mainHero.defId;
                // The headline hero amount falls back to the main hero's min, not its max.
                var rewardHeroAmount = battleReward != null && battleReward.parts != null ? battleReward.parts.amount : heroCellReward.parts.mainHero.min;
                var rewardHeroIconDef = Logic.Defs.heroes[rewardHeroDefId].smallIcon;

                mainElementData =  new KeyValuePair<string, int>(rewardHeroIconDef, rewardHeroAmount);
            }
            else
            {
                foreach (var pack in heroCellReward.abilities.heroAbilitiesPack)
                {
                    pack.ForEach((z) =>
                    {
                        items.Add(new HeroPartsCellAvailableRewardData(
                            z.Key,
                            z.Value.level,
                            z.Value.level));
                    });
                }

                var rewardAbiDefId = battleReward != null && battleReward.abilities != null ? battleReward.abilities.defId : heroCellReward.abilities.mainAbility.defId;
                var rewardAbiLvl = battleReward != null && battleReward.abilities != null ? battleReward.abilities.level : heroCellReward.abilities.mainAbility.level;

                // For abilities the headline key is the ability def id itself, not an icon.
                mainElementData = new KeyValuePair<string, int>(rewardAbiDefId, rewardAbiLvl);
            }

            return items;
        }

        public bool IsCellOpen(string cellId)
        {
            return _openCells.ContainsKey(cellId);
        }

        public bool IsCellLocked(string cellId)
        {
            return Logic.Queries.IsCellLocked(cellId);
        }

        public bool IsCellBuyable(string cellId)
        {
            return Logic.Queries.IsCellBuyable(cellId);
        }

        public bool IsCellOpen(int x, int y)
        {
            var cell = GetCellId(x, y);

            if (cell != null)
            {
                return IsCellOpen(cell);
            }

            return false;
        }

        /// <summary>
        /// The table is not touched here; it changes only when the game data's openCells does.
        /// </summary>
        public void OpenCell(string cellId, bool spendReal)
        {
            Logic.Commands.OpenGlobalMapCell(cellId, spendReal);
        }
        
        public void CollectTribute(string resType, Action<bool> cb)
        {
            // Sampled before the command so the callback reports true only when HasGem was false
            // before collecting and true afterwards.
            var hadGem = DataCenter.SalesModel.HasGem();

            Logic.Commands.CollectTribute(resType, () =>
            {
                cb?.Invoke(hadGem == false && DataCenter.SalesModel.HasGem());
            });
        }

        public bool IsStorageFilledForTribute(string resType, int value)
        {
            return Logic.Queries.IsStorageFilledFor(resType, value);
        }

        /// <summary>
        /// The share the player's perks add to a mine's yield of the resource (0.1 for ten per
        /// cent more).
        /// </summary>
        public float GetMineProducePerksValue(string resourceType)
        {
            return (float) DataCenter.PerkManager.GetSelfPerkProvider().getValue(PerkProviderBase.getMineProduceEffectId(resourceType));
        }

        public int GetResTributeRate(string res)
        {
            return Logic.Queries.GetResTributeRate(res);
        }
        /// <summary>
        /// Returns the wait in milliseconds until tribute can be collected, taking the longest wait
        /// for the zone tribute and each owned mine resource to reach minTributeAmount. Because
        /// maxDelay starts at 0, amounts already at or past the minimum give 0.
        /// </summary>
        public long GetTributeDelay()
        {
            long time = Logic.TimeProvider.GetTime();
            long maxDelay = 0;

            int minTributeAmount = Logic.Defs.commonVariables.minTributeAmount;
            string userId = Logic.Data.self.userId;
            Dictionary<string, int> tribute = new Dictionary<string, int>();
            Dictionary<string, long> storage = new Dictionary<string, long>();
            foreach(var item in _openCells.Values)
            {
                if(item.PlayerId != userId)
                {
                    continue;
                }

                if (item.Def is GlobalMapCellMineDef)
                {
                    var mineDef = item.Def as GlobalMapCellMineDef;
                    // The first entry in the rate dictionary's enumeration is taken as the mine's
                    // resource type.
                    string type = mineDef.rate.First(delegate (KeyValuePair<string, int> pair) { return true; }).Key;
                    if (!tribute.ContainsKey(type))
                    {
                        tribute.Add(type, 0);
                    }
                    if (!storage.ContainsKey(type))
                    {
                        storage.Add(type, 0);
                    }
                    int rate = mineDef.rate[type];
                    tribute[type] += rate;
                    // Rates are per hour: rate 10 with 1,800,000 ms elapsed stores
                    // 10*1,800,000/3,600,000 = 5, and the long division drops any fraction.
                    storage[type] += rate * (time - item.LastTributeTime) / 3600000;
                }
            }
            var resourceData = Logic.Queries.GetZoneTribute((double)time);
            int cellRate = Logic.Queries.GetZonesTributeRate(resourceData.cellCount);
            
            // Zone wait in float: minimum 100, zone tribute 40 and cellRate 30 give
            // 3,600,000*60/30 = 7,200,000 ms.
            maxDelay = Math.Max(maxDelay, (long)(3600000f * (minTributeAmount - resourceData.tribute) / cellRate));

            foreach (var resType in storage)
            {
                // With minimum 20, five stored and total rate 10 per hour, the wait is
                // 3,600,000*15/10 = 5,400,000 ms.
                maxDelay = Math.Max(maxDelay, 3600000L * (minTributeAmount - storage[resType.Key]) / tribute[resType.Key]);
            }

            return maxDelay;
        }

        /// <summary>
        /// Lists the resource types the player can collect, without duplicates: sale pickup
        /// resources with a positive amount, "bucks" once if any owned cell is a zone, and the
        /// first capacity resource of each owned mine.
        /// </summary>
        public IEnumerable<string> GetTributeResources()
        {
            List<string> result = new List<string>();
            if(Logic.Data.self.resourceSalePickupRes != null)
            {
                foreach (var resType in Logic.Data.self.resourceSalePickupRes.Keys)
                {
                    if (Logic.Data.self.resourceSalePickupRes[resType] > 0)
                    {
                        result.Add(resType);
                    }
                }
            }
            string userId = Logic.Data.self.userId;
            foreach (var item in _openCells)
            {
                if (item.Value.PlayerId != userId)
                {
                    continue;
                }

                var zone = item.Value.Def as GlobalMapCellZoneDef;
                if (zone != null) // статичный
                {
                    if (!result.Contains("bucks")) {
                        result.Add("bucks");
                    }
                    continue;
                }
                var mine = item.Value.Def as GlobalMapCellMineDef;
                if (mine != null) // добывающий
                {
                    var resource = mine.capacity.First(delegate (KeyValuePair<string, int> pair) { return true; });
                    if (!result.Contains(resource.Key))
                    {
                        result.Add(resource.Key);
                    }
                }
            }
            // Order follows discovery: sale pickup resources first, then cell resources in table
            // order.
            return result;
        }

        public string GetFirstPlayerEnemyBaseCellId()
        {
            return Logic.Queries.GetFirstPlayerEnemyBaseCellId();
        }

        public string GetLastCapturedCell(string cellType)
        {
            return Logic.Queries.GetLastCapturedCell(cellType);
        }
    }
}
