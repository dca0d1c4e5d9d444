/*
 * Keeps the client-side models of the items on one map, keyed by item id, and rebuilds them from
 * the map data of the player's own game data or of a clan base. Init must run first: it picks the
 * damage-state factory, builds a slot model for every slot def, creates the build-thread
 * controller and either hooks the live game data or waits for DataCenter.DataInited. Each map load
 * resets the location and its obstacles grid, then asks the factory for one model per item.
 * Free-standing items go into the obstacles grid and BattleMapHelper, while slotted items take
 * their slot out of _slots. Item state, position and damage changes feed the build threads and set
 * a dirty flag, which raises MapZoneEffectsChanged once after the next finished command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Log;
using UnityEngine;
using lanvetor.rambo;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Elravan.Server;
using evtedor.client;
using Rambo.Battle.Fx;
using Rambo.Common;
using Rambo.Models.HeroEffectManager;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;

namespace Rambo.Models
{
    public class MapModel : ModelBase
    {
        /// <summary>
        /// State ids compared with IMapItemModel.State.stateId. The building and upgrade states
        /// make OnItemStateChanged count an item as a busy build thread, and the training state is
        /// tested by the training speed-up methods.
        /// </summary>
        public const string IdleStateId = "idle";
        public const string DockSlotType = "dock";
        public const string BuildingStateId = "building";
        public const string UpgradeStateId = "upgrade";
        public const string TrainingStateId = "training";
        public const string ResearchingStateId = "researching";
        public const string ProcessingStateId = "processing";
        public const string CraftingStateId = "crafting";
        public const string ReadyStateId = "ready";
        public const string ExpiredStateId = "expired";

        /// <summary>
        /// Key of the headquarters entry in the player's levels dictionary; OnHqLevelChanged
        /// ignores every other key.
        /// </summary>
        private const string _hqDefId = "headquarters";

        /// <summary>
        /// BattleMapHelper is created once and is readonly, so it lives through Clear and later
        /// loads; entries leave it only through DestroyMapItemModel.
        /// </summary>
        public MapModel()
        {
            BattleMapHelper = new ClientMapHelper();
        }

        /// <summary>
        /// The bool is autoSelect: true for an item that arrives through a live item change, false
        /// for items from a full map load or from Reinit.
        /// </summary>
        public event Action<IMapItemModel, bool> MapItemModelCreated;
        public event Action<IMapItemModel> MapItemModelDestroyed;
        /// <summary>
        /// The bool is reloadMainPrefab: true from SetLocation and map loads, false when a clan
        /// base's location changes.
        /// </summary>
        public event Action<MapLocationInfo, bool> LocationChanged;
        public event Action OnMapItemsInited;
        public event Action MapZoneEffectsChanged;
        /// <summary>
        /// Gives the item id and its model, or null when the item is no longer in _mapItems.
        /// </summary>
        public event Action<int, IMapItemModel> BuildThreadsChanged;
        public event Action<string> SlotAdded;
        public event Action<string> SlotRemoved;
        /// <summary>
        /// Raised only when the level rises after a first level is known, never for the first
        /// value.
        /// </summary>
        public event Action<int> HeadquartersLevelChanged;
        /// <summary>
        /// Raised at the end of Init; unlike most events, Clear does not drop its handlers.
        /// </summary>
        public event Action OnMapModelInited;

        /// <summary>
        /// One model per server item id. CreateMapItemModel uses Dictionary.Add, so an id that is
        /// already present throws ArgumentException.
        /// </summary>
        private readonly Dictionary<int, IMapItemModel> _mapItems = new Dictionary<int, IMapItemModel>();
        /// <summary>
        /// Holds only free slots: a slot model is removed while an item occupies that slot and is
        /// rebuilt when the item is destroyed.
        /// </summary>
        private readonly Dictionary<string, MapSlotModel> _slots = new Dictionary<string, MapSlotModel>();
        /// <summary>
        /// Set by UpdateSignificantDefs to the last headquarters or clan-headquarters model seen;
        /// DestroyItems resets it to null.
        /// </summary>
        private IMapItemModel _headquarters = null;
        /// <summary>
        /// -1 means no level has been read yet, which keeps HeadquartersLevelChanged from firing on
        /// the first assignment.
        /// </summary>
        private int _ownHeadquartersLevel = -1;
        private MapItemModelFactory _factory;
        /// <summary>
        /// Chosen in Init from the DamageSource; CreateDamageState throws while it is null.
        /// </summary>
        private Func<IMapItemModel, IDamageStateProxy> _damageStateFactory = null;
        private MapData _map;
        private BuildThreadsController _buildThreads;
        private ObstaclesController _obstaclesMap;
        private string _ambientPrefabId;
        private string _mapCellId;
        private int? _npcChainCellId;
        private LocationDef _locationDef;
        private MapItemLocation _mapItemLocation;
        /// <summary>
        /// Dirty flag for zone effects, set by item changes and cleared when OnCommandExecuted
        /// raises MapZoneEffectsChanged or when a map load ends.
        /// </summary>
        private bool _mapZoneEffectsChanged;
        private bool _isInitializing;
        /// <summary>
        /// Non-null only after InitClanMap. A map load then matches hero places by ownerId and
        /// checks the clan war's dead heroes.
        /// </summary>
        private ClanDataBase _clan;

        public MapHeroEffectManager HeroEffectManager { get; private set; }

        public readonly ClientMapHelper BattleMapHelper;

        public string ClanMapId { get; private set; }
        public string MapId { get { return _map.id; } }
        /// <summary>
        /// Gives 0 when no cell id was passed in the Init parameters.
        /// </summary>
        public int NpcChainCellId { get { return _npcChainCellId ?? 0; } }
        public int OwnHeadquartersLevel => _ownHeadquartersLevel;
        public event Action<MineUpgrades> MineUpgrade;

        /// <summary>
        /// Factory for DamageSource.None; the model argument is ignored.
        /// </summary>
        private IDamageStateProxy NoDamageFactoryMethod(IMapItemModel model)
        {
            return new NoDamageProxy();
        }

        private IDamageStateProxy FullDamageFactoryMethod(IMapItemModel model)
        {
            return new FullDamageProxy(model);
        }

        /// <summary>
        /// Saved health for an NPC chain fight, looked up by the last opened event id and this
        /// map's cell. Hero places are keyed by the hero id as a string, and every other item by
        /// its item id.
        /// </summary>
        private IDamageStateProxy NpcChainSavedDamageFactoryMethod(IMapItemModel model)
        {
            int cellId = NpcChainCellId;
            string eventId = DataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            HeroPlaceModel heroPlace = model as HeroPlaceModel;
            if (heroPlace != null)
            {
                return new SavedDamageProxy(DataCenter.NpcChainsModel.GetHeroHealthPercent(eventId, cellId, heroPlace.HeroId.ToString()));
            }
            return new SavedDamageProxy(DataCenter.NpcChainsModel.GetMapItemHealthPercent(eventId, cellId, model.ItemId));
        }

        /// <summary>
        /// Same lookup as the NPC chain factory, but from InformersModel and without an event or
        /// cell.
        /// </summary>
        private IDamageStateProxy InformersBaseSavedDamageFactoryMethod(IMapItemModel model)
        {
            HeroPlaceModel heroPlace = model as HeroPlaceModel;
            if (heroPlace != null)
            {
                return new SavedDamageProxy(DataCenter.InformersModel.GetHeroHealthPercent(heroPlace.HeroId.ToString()));
            }
            return new SavedDamageProxy(DataCenter.InformersModel.GetMapItemHealthPercent(model.ItemId));
        }

        /// <summary>
        /// Items that are not hero places get a FullDamageProxy. Heroes read the target clan's war
        /// heroHealth by owner id: a stored 7500 becomes 7500 / 10000 = 0.75, and a hero with no
        /// entry keeps 1.0.
        /// </summary>
        private IDamageStateProxy ClanWarDamageFactoryMethod(IMapItemModel model)
        {
            HeroPlaceModel heroPlace = model as HeroPlaceModel;
            if (heroPlace == null)
            {
              return new FullDamageProxy(model);
            }
            string heroIdString = heroPlace.OwnerId.ToString();
            float healthPercent = 1.0f;
            ClanDataBase clanDataBase = DataCenter.ClanManager.TargetClanDataBase;
            if (clanDataBase.war.heroHealth != null && clanDataBase.war.heroHealth.ContainsKey(heroIdString))
            {
              healthPercent = clanDataBase.war.heroHealth[heroIdString] / 10000f;
            }
            return new SavedDamageProxy(healthPercent);
        }

        /// <summary>
        /// Chooses the zone effect from the def's battleType alone. Any other battle type gives
        /// null, and level is passed on only to the shield effect.
        /// </summary>
        [CanBeNull]
        public static IMapZoneEffect GetMapZoneEffect(MapItemDef mapItemDef, int level = 0)
        {
            switch (mapItemDef.battleType)
            {
                case "StunRemovingTurret":
                    return new StanResistanceZoneEffect();
                case "ShieldGenerator":
                    return new ShieldZoneEffect(mapItemDef, level);
            }
            return null;
        }

        /// <summary>
        /// True when the item lies in the ring between the tower's minRange and maxRange. A tower
        /// without a RangeBoundedMapItemDef and an item in a slot both give false. GetMapItem
        /// throws for an unknown id. mapItemPosition lets a caller test a spot other than the
        /// item's current Coords.
        /// </summary>
        private bool CheckInTowerRange(int mapItemId, IMapItemModel tower, Vector2? mapItemPosition = null)
        {
            RangeBoundedMapItemDef towerDef = tower.MapItemDef as RangeBoundedMapItemDef;
            if (towerDef == null)
            {
                return false;
            }

            IMapItemModel mapItem = GetMapItem(mapItemId);
            if (mapItem.SlotId != null)
            {
                // Shield should not deal with dock slots
                return false;
            }

            var position = mapItemPosition ?? mapItem.Coords;
            // Both positions are cut to whole numbers before the radius test, so an item at x 3.9
            // is tested at x 3.
            Func<int, bool> checkRadius = range => BattleMapHelper.isItemInRadius(
                mapItemId,
                (int)position.x,
                (int)position.y,
                (int)tower.Coords.x,
                (int)tower.Coords.y,
                towerDef.size,
                range);

            // Ring check: with minRange 2 and maxRange 6, an item within 2 is rejected, and one
            // within 6 but not within 2 passes; a minRange of 0 turns off the inner cut.
            if (towerDef.minRange > 0 && checkRadius(towerDef.minRange))
            {
                 return false;
            }
            return checkRadius(towerDef.maxRange);
        }

        /// <summary>
        /// Gathers every zone effect that reaches the given item from any other item. An unknown or
        /// destroyed target gets an empty set.
        /// </summary>
        public MapZoneEffects GetAffectedMapZoneEffects(int mapItemId, bool activeOnly,  Vector2? position = null)
        {
            var effects = new MapZoneEffects();
            if (!_mapItems.ContainsKey(mapItemId))
            {
                return effects;
            }

            IMapItemModel mapItem = GetMapItem(mapItemId);
            if (mapItem.IsDestroyed)
            {
                return effects;
            }

            foreach (var mapItemModel in _mapItems)
            {
                // The item's own effect never counts toward itself.
                if (mapItemModel.Key == mapItemId) continue;
                
                // Providers that are expired or destroyed give nothing, and with activeOnly, so do
                // providers still under construction.
                if (mapItemModel.Value.IsExpired() || mapItemModel.Value.DamageStateProxy.IsDestroyed)
                {
                    continue;
                }
                if (activeOnly && mapItemModel.Value.IsBuilding)
                {
                    continue;
                }

                var zoneEffect = mapItemModel.Value.ProvidedMapZoneEffect;
                if (zoneEffect == null || !zoneEffect.CanAppliedTo(mapItem))
                {
                    continue;
                }
                // position is passed through, so the range is measured from the given spot rather
                // than from the item's current Coords.
                if (CheckInTowerRange(mapItemId, mapItemModel.Value, position))
                {
                    effects.Add(zoneEffect);
                }
            }
            return effects;
        }

        /// <summary>
        /// Ids of items within the tower's maxRange, minus those within minRange, minus known items
        /// the effect cannot apply to. A null effect or a def without range bounds gives an empty
        /// set.
        /// </summary>
        public HashSet<int> GetEffectsTargets(MapItemDef def, Vector2 position, IMapZoneEffect zoneEffect)
        {
            var result = new HashSet<int>();
            if (zoneEffect == null)
            {
                return result;
            }

            var towerDef = def as RangeBoundedMapItemDef;
            if (towerDef == null)
            {
                return result;
            }

            result.UnionWith(BattleMapHelper.getItemsInRadius((int) position.x, (int) position.y, towerDef.size, towerDef.maxRange));
            // The check runs only for ids found in _mapItems, so ids known only to BattleMapHelper
            // stay in the result.
            result.RemoveWhere(itemId => _mapItems.ContainsKey(itemId) && !zoneEffect.CanAppliedTo(_mapItems[itemId]));

            if (towerDef.minRange > 0)
            {
                result.ExceptWith(BattleMapHelper.getItemsInRadius((int) position.x, (int) position.y, towerDef.size, towerDef.minRange));
            }

            return result;
        }

        /// <summary>
        /// With no position given, the tower's current Coords are used, so a caller can preview
        /// targets for a tower at another spot.
        /// </summary>
        public HashSet<int> GetEffectsTargets(IMapItemModel tower, Vector2? towerPosition = null)
        {
            return GetEffectsTargets(tower.MapItemDef, towerPosition ?? tower.Coords, tower.ProvidedMapZoneEffect);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an occupied slot, because occupied slots are taken out
        /// of _slots.
        /// </summary>
        public MapSlotModel GetSlot(string id)
        {
            return _slots[id];
        }

        /// <summary>
        /// Linear scan over free slots only; an empty list means every slot of that type is
        /// occupied or none exists.
        /// </summary>
        public List<MapSlotModel> GetSlotsWithType(string type)
        {
            var slotsWithType = new List<MapSlotModel>();
            foreach (var slot in _slots.Values)
            {
                if (slot.Def.type == type)
                {
                    slotsWithType.Add(slot);
                }
            }
            return slotsWithType;
        }

        public IEnumerable<MapSlotModel> Slots => _slots.Values;

        public ObstaclesController GetObstaclesMap()
        {
            return _obstaclesMap;
        }

        /// <summary>
        /// Must run before any map load, because loads need _buildThreads, _factory and _slots.
        /// Takes the location, ambient prefab, modifiers and the damage source from the parameters.
        /// </summary>
        public void Init(IMapModelParameters parameters)
        {
            _mapCellId = parameters.MapCellId;
            _npcChainCellId = parameters.NpcChainCellId;
            LocationId = parameters.LocationId;
            _ambientPrefabId = parameters.AmbientPrefabId;
            StatModifier = parameters.StatModifier;
            BattleModifierIds = parameters.BattleModifierIds;

            // Every item model later gets its damage proxy through this delegate via
            // CreateDamageState; an unlisted DamageSource throws.
            switch (parameters.DamageSource)
            {
                case DamageSource.None:
                    _damageStateFactory = NoDamageFactoryMethod;
                    break;   
                case DamageSource.ItemState:
                    _damageStateFactory = FullDamageFactoryMethod;
                    break;
                case DamageSource.NpcChain:
                    _damageStateFactory = NpcChainSavedDamageFactoryMethod;
                    break;
                case DamageSource.EnemyClanBase:
                    _damageStateFactory = ClanWarDamageFactoryMethod;
                    break;
                case DamageSource.InformersBase:
                    _damageStateFactory = InformersBaseSavedDamageFactoryMethod;
                    break;
                default:
                    throw new Exception("Unresolved DamageSource: " + parameters.DamageSource);
            }

            // Starts with one model for every defined slot; a map load removes those that items
            // occupy.
            foreach (string mapSlotId in Logic.Defs.mapSlots.Keys)
            {
                _slots[mapSlotId] = new MapSlotModel(mapSlotId, Logic.Defs.mapSlots[mapSlotId]);
            }

            // Created before any handler that can fire item state changes, since
            // OnItemStateChanged and OnMapChanged write to it.
            _buildThreads = new BuildThreadsController();
            _buildThreads.Changed += OnBuildThreadsChanged;

            // Flushes the zone-effects dirty flag after each finished command.
            Logic.CommandExecuted += OnCommandExecuted;
            Logic.ClanCommandComplete += OnClanCommandComplete;

            // With data already present, the handlers are attached now, but Init loads no items
            // itself in this branch. Without data, InitWithData attaches them and loads the map
            // once DataInited fires.
            if (Logic.Data != null)
            {
                Logic.Data.self.levels.ItemChanged += OnHqLevelChanged;
                Logic.Data.selfChanged += OnSelfChanged;
                Logic.Data.mapChanged += OnMapChanged;
            }
            else
            {
                DataCenter.DataInited += InitWithData;
            }

            // Models get GlobalTicks when GameStateTools reports our carrier for the current game
            // state, and MapTicks otherwise.
            var scheduler = GameStateTools.IsOurCarrier(GameStateManager.GameState) ?
                Logic.GlobalTicks : Logic.MapTicks;

            // GetObstaclesMap is passed as a delegate so the factory reads whichever
            // ObstaclesController is current; OnLocationChanged replaces it on each location
            // change.
            _factory = new MapItemModelFactory(Logic, scheduler, DataCenter, GetObstaclesMap);
            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, Logic, DataCenter);

            HeroEffectManager = new MapHeroEffectManager(this, DataCenter.HeroesModel, Logic);

            if (OnMapModelInited != null)
            {
                OnMapModelInited();
            }
        }

        /// <summary>
        /// _clan is set before the load, so OnMapChanged matches hero places by ownerId. Clan hero
        /// keys are strings turned into ints with int.Parse, which throws FormatException on a
        /// non-numeric key.
        /// </summary>
        public void InitClanMap(ClanDataBase clan)
        {
            _clan = clan;
            var heroesList = new Dictionary<int, Hero>();
            if (_clan.heroes != null)
            {
                foreach (var hero in _clan.heroes)
                {
                    heroesList.Add(int.Parse(hero.Key), hero.Value);
                }
            }

            OnMapChanged(_clan.map, heroesList);
            _clan.clanBaseLocationChanged += OnClanBaseLocationChanged;
        }

        private void OnClanBaseLocationChanged(string locationDefId)
        {
            OnLocationChanged(locationDefId, false);
        }

        private void DoMapZoneEffectsChanged()
        {
            if (MapZoneEffectsChanged != null)
            {
                MapZoneEffectsChanged();
            }
        }

        /// <summary>
        /// Turns any number of item changes during one command into one MapZoneEffectsChanged
        /// event; with a clean flag nothing is raised.
        /// </summary>
        private void OnCommandExecuted()
        {
            if (!_mapZoneEffectsChanged)
            {
                return;
            }
            _mapZoneEffectsChanged = false;
            DoMapZoneEffectsChanged();
        }

        /// <summary>
        /// Clan commands flush the zone-effects flag the same way.
        /// </summary>
        private void OnClanCommandComplete(ServerCommandTask obj)
        {
            OnCommandExecuted();
        }
        
        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
        }

        /// <summary>
        /// Runs when data first becomes available. Items left from an earlier load are destroyed
        /// before the reload, because OnMapChanged adds models without removing old ones.
        /// </summary>
        private void InitWithData(GameData gameData)
        {
            gameData.self.levels.ItemChanged += OnHqLevelChanged;
            gameData.selfChanged += OnSelfChanged;
            gameData.mapChanged += OnMapChanged;

            DestroyItems();
            if (gameData.self.levels.ContainsKey(_hqDefId))
            {
                int? level = gameData.self.levels[_hqDefId];
                OnHqLevelChanged(_hqDefId, level);
            }

            OnMapChanged(gameData.map);
        }

        protected override void OnDispose()
        {
            DataCenter.DataInited -= InitWithData;

            base.OnDispose();
        }

        /// <summary>
        /// The player's data comes anew (self) with each switch back to his own map: the
        /// headquarters' level is taken again from it and followed there.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            self.levels.ItemChanged += OnHqLevelChanged;
            if (self.levels.ContainsKey(_hqDefId))
            {
                OnHqLevelChanged(_hqDefId, self.levels[_hqDefId]);
            }
        }

        /// <summary>
        /// Stores the new headquarters level; the (int) cast throws InvalidOperationException for a
        /// null level. Example: -1 to 5 raises nothing, 5 to 6 raises 6, and 6 to 4 or 6 to 6
        /// raises nothing.
        /// </summary>
        private void OnHqLevelChanged(string defId, int? i)
        {
            if (defId == _hqDefId)
            {
                int prev = OwnHeadquartersLevel;
                _ownHeadquartersLevel = (int)i;
                if (i > prev && prev != -1)
                {
                    if (HeadquartersLevelChanged != null)
                    {
                        HeadquartersLevelChanged(OwnHeadquartersLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Raises MapItemModelCreated again for every current model with autoSelect false, without
        /// recreating models, so handlers added after the load still receive each one.
        /// </summary>
        public void Reinit()
        {
            foreach (var mapItemModel in _mapItems.Values)
            {
                if (MapItemModelCreated != null)
                {
                    MapItemModelCreated(mapItemModel, false);
                }
            }
        }

        /// <summary>
        /// Tears down one map. Items are destroyed while the event fields are still set, so
        /// MapItemModelDestroyed and SlotAdded still reach subscribers for each item. Handlers are
        /// then detached, every slot is disposed, and most event fields are nulled. The
        /// build-thread controller, the headquarters level and the DataInited handler are kept.
        /// </summary>
        public void Clear()
        {
            LocationId = null;
            _ambientPrefabId = null;

            if (HeroEffectManager != null)
            {
                HeroEffectManager.Dispose();
            }

            DestroyItems();

            Logic.CommandExecuted -= OnCommandExecuted;
            Logic.ClanCommandComplete -= OnClanCommandComplete;
            if (Logic.Data != null)
            {
                Logic.Data.self.levels.ItemChanged -= OnHqLevelChanged;
                Logic.Data.selfChanged -= OnSelfChanged;
                Logic.Data.mapChanged -= OnMapChanged;
            }
            if (_map != null)
            {
                _map.buildersChanged -= OnBuildersChanged;
                _map.items.ItemChanged -= OnItemChanged;
                _map = null;
            }
            if (_buildThreads != null)
            {
                _buildThreads.Changed -= OnBuildThreadsChanged;
            }
            if (_clan != null)
            {
              _clan.clanBaseLocationChanged -= OnClanBaseLocationChanged;
            }
            _clan = null;

            foreach (MapSlotModel slot in _slots.Values)
            {
                slot.Dispose();
            }
            _slots.Clear();

            SlotAdded = SlotRemoved = null;
            MapItemModelCreated = null;
            MapItemModelDestroyed = null;
            LocationChanged = null;
            BuildThreadsChanged = null;
            MapZoneEffectsChanged = null;
        }

        public bool IsPrimaryOwnedMap()
        {
            // True only outside a clan map, where ClanMapId is empty, and when Logic also reports
            // a primary owned map.
            return String.IsNullOrEmpty(ClanMapId) && Logic.Queries.IsPrimaryOwnedMap();
        }

        /// <summary>
        /// Before Init there is no build-thread controller; this then gives false with both outputs
        /// null.
        /// </summary>
        public bool GetCheapestSpeedUp(string resType, out IMapItemModel model, out PlayerResources cheapestCost)
        {
            if (_buildThreads == null)
            {
                model = null;
                cheapestCost = null;
                return false;
            }
            return _buildThreads.GetCheapestSpeedUp(resType, out model, out cheapestCost);
        }

        /// <summary>
        /// Checks whether there are no intersections between a rectangle or its part at the given position and 
        /// any other rectangles on the map
        /// </summary>
        /// <param name="x">x coordinate in global Unity units</param>
        /// <param name="y">y coordinate in global Unity units</param>
        /// <param name="size">size of a square in global Unity units</param>
        /// <param name="originalCoords">position before movement in case of moveable object; null otherwise</param>
        /// <returns>true if there are no intersections between a rectangle and any other rectangles on the map, false otherwise</returns>
        public bool IsVacantPlace(int x, int y, int size, Vector2? originalCoords)
        {
            // Checks the obstacles grid first, then box overlap against each other item. Only a
            // place free in the grid reaches the loop.
            bool freePlace = _obstaclesMap.IsVacantPlace(x, y, size, originalCoords);
            if (freePlace)
            {
                foreach (var mapItem in _mapItems.Values)
                {
                    // excludes all buildings in dock slots and exact building in comparison
                    if (!String.IsNullOrEmpty(mapItem.SlotId) ||
                        (originalCoords != null && (mapItem.Coords - (Vector2)originalCoords).sqrMagnitude < 0.01f))
                    {
                        continue;
                    }

                    // A clash needs overlap on both axes. Example: an item at x 10 with size 4
                    // covers 10 to 14, and a candidate at x 14 only touches it, so there is no
                    // clash.
                    if (SegmentsIntersect(mapItem.Coords.x, mapItem.Coords.x + mapItem.Size, x, x + size))
                    {
                        if (SegmentsIntersect(mapItem.Coords.y, mapItem.Coords.y + mapItem.Size, y, y + size))
                        {
                            freePlace = false;
                            break;
                        }
                    }
                }
            }
            return freePlace;
        }

        /// <summary>
        /// Both ids must be in _mapItems, or the dictionary throws. The old Coords are captured
        /// here. The callback removes both footprints at those old spots and adds them at whatever
        /// Coords the items hold when it runs, so it must run after their coordinates change.
        /// </summary>
        public void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2)
        {
            var item1 = _mapItems[itemId1];
            var item2 = _mapItems[itemId2];

            var oldCoords1 = item1.Coords;
            var oldCoords2 = item2.Coords;
            Action updateCoords = () =>
                                      {
                                          _obstaclesMap.RemoveItemFromWorldMap(oldCoords1, item1.Size);
                                          _obstaclesMap.RemoveItemFromWorldMap(oldCoords2, item2.Size);
                                          _obstaclesMap.AddItemToWorldMap(item1.Coords, item1.Size);
                                          _obstaclesMap.AddItemToWorldMap(item2.Coords, item2.Size);
                                      };
            _mapItemLocation.SwapMapItems(itemId1, x1, y1, itemId2, x2, y2, updateCoords);
        }

        /// <summary>
        /// Strict overlap of two spans; a shared endpoint does not count. (0,4,2,6) gives 4 &gt; 2,
        /// true, and (5,8,1,5) gives 5 &gt; 5, false.
        /// </summary>
        private bool SegmentsIntersect(float aS, float aE, float bS, float bE)
        {
            return aS < bS ? aE > bS : bE > aS;
        }

        public bool TryGetNearestFreeRect(Vector2 point, int size, out Vector2 rectPos)
        {
            // The point is cut to whole numbers before the search.
            return _obstaclesMap.GetNearestFreeRect((int)point.x, (int)point.y, size, out rectPos);
        }

        /// <summary>
        /// Expired items are left out of the count; matches on the def's type.
        /// </summary>
        public int GetMapItemsCountByType(string defType)
        {
            return GetAvailableMapItems().Count(item => item.MapItemDef.type == defType);
        }

        public int GetMapItemsCountByMarketType(string marketType)
        {
            return GetAvailableMapItems().Count(item => item.MapItemDef.marketType == marketType);
        }

        /// <summary>
        /// Own map: the limit comes from Logic. Clan map: a clan headquarters def is limited to 1,
        /// and other types use the current headquarters level's mapItemsAmount. A type missing
        /// there, or a clan map with no headquarters loaded, gives 0.
        /// </summary>
        public int GetMapItemsLimit(string defType)
        {
            if (string.IsNullOrEmpty(ClanMapId))
            {
                return Logic.Queries.GetMapItemLimit(defType);
            }
            
            if (Logic.Defs.mapItems.ContainsKey(defType) && Logic.Defs.mapItems[defType] is ClanHeadquartersDef)
            {
                return 1;
            }
            
            if (_headquarters != null)
            {
                HeadquartersLevelDef levelDef = _headquarters.MapItemLevelDef as HeadquartersLevelDef;

                if (levelDef != null && levelDef.mapItemsAmount.ContainsKey(defType))
                {
                    return levelDef.mapItemsAmount[defType];
                }

            }
            
            return 0;
        }

        /// <summary>
        /// Gives the first free slot of that type in dictionary order, or null. Occupied slots are
        /// not in _slots, so any id returned is free.
        /// </summary>
        public string GetAvailableSlot(string slotType)
        {
            foreach (var slot in _slots.Values)
            {
                if (slot.Def.type == slotType)
                {
                    return slot.Id;
                }
            }
            return null;
        }

        /// <summary>
        /// Lowest headquarters level whose amount for defType reaches requiredCount. A level
        /// without an entry keeps the previous amount. Example: amounts 1, none, 3 with
        /// requiredCount 2 give level 2. If no level reaches the count, the current level is
        /// returned. A requiredCount of 0 gives 0.
        /// </summary>
        public int GetRequiredHeadquartersLevel (string defType, int requiredCount)
        {
            if (string.IsNullOrEmpty(defType) || requiredCount < 0)
            {
                throw new System.ArgumentException();
            }

            if (_headquarters == null)
            {
                throw new System.Exception("_headquarters is null in Map Model");
            }

            int level = 0;

            var headQuarterLevels = _headquarters.MapItemDef.levels;
            for (int t = 0; t < headQuarterLevels.Length; t++)
            {
              HeadquartersLevelDef levelDef = headQuarterLevels[t] as HeadquartersLevelDef;
              if (levelDef != null && levelDef.mapItemsAmount.ContainsKey(defType))
              {
                level = levelDef.mapItemsAmount[defType];
              }
              if (level >= requiredCount)
              {
                return t;
              }
            }

            return _headquarters.Level;
        }
      
        /// <summary>
        /// Same scan over the guerilla facility's levels, keyed by market type; a
        /// GuerillaFacilityModel must be on the map. If no level reaches the count, the facility's
        /// current level is returned.
        /// </summary>
        public int GetRequiredGuerillaFacilityLevelForCertainCountLimit(string marketType, int requiredCount)
        {
            GuerillaFacilityModel m = GetItemModel<GuerillaFacilityModel>();
            GuerillaFacilityDef def = m.Def;
            int limitCount = 0;
            for (int t = 0; t < def.levels.Length; t++)
            {
                GuerillaFacilityLevelDef levelDef = def.levels[t] as GuerillaFacilityLevelDef;
                if (levelDef.mapItemsLimit.ContainsKey(marketType))
                {
                    limitCount = levelDef.mapItemsLimit[marketType];
                }
                if (limitCount >= requiredCount)
                {
                    return t;
                }
            }
            return GetGuerillaFacilityLevel();
        }

        /// <summary>
        /// Builds a new list on each call by type test over every model, expired ones included.
        /// </summary>
        public List<T> GetMapItems<T>() where T: class, IMapItemModel
        {
            var mapItems = new List<T>();
            foreach (var mapItem in _mapItems)
            {
                T searchedType = mapItem.Value as T;
                if (searchedType != null)
                {
                    mapItems.Add(searchedType);
                }
            }
            return mapItems;
        }

        public IEnumerable<IMapItemModel> GetMapItems()
        {
            return _mapItems.Values;
        }

        /// <summary>
        /// Lazy: expiry is checked when the result is enumerated, not when it is called.
        /// </summary>
        public IEnumerable<IMapItemModel> GetAvailableMapItems()
        {
            return _mapItems.Values.Where(v => !v.IsExpired());
        }

        /// <summary>
        /// Matches on the model's ItemId and not on the dictionary key; null when no model of type
        /// T has that id.
        /// </summary>
        public T GetMapItem<T>(int id) where T : class, IMapItemModel
        {
            List<T> mapItems = GetMapItems<T>();

            return mapItems.FirstOrDefault(mapItem => mapItem.ItemId == id);
        }

        public bool IsMapItemExist<T>() where T : class, IMapItemModel
        {
            return _mapItems.Values.OfType<T>().Any();
        }

        public bool IsMapItemExist(int id)
        {
            return _mapItems.Values.Any(mapItem => mapItem.ItemId == id);
        }

        public IMapItemModel GetMapItem(int mapItemId)
        {
            if (!_mapItems.ContainsKey(mapItemId))
            {
                throw new ArgumentException(String.Format("Undefined mapItemId = {0}", mapItemId));
            }
            return _mapItems[mapItemId];
        }

        /// <summary>
        /// Reads the raw Logic.Data.map items rather than the loaded models or _map, so on a clan
        /// map it still scans the player's data. Gives -1 when no item has that def id.
        /// </summary>
        public int GetMaxLevelByDef(string defId)
        {
            int level = -1;
            foreach (MapItem item in Logic.Data.map.items.Values)
            {
                if (item.defId == defId && item.level > level)
                {
                    level = item.level;
                }
            }
            return level;
        }

        public IMapItemModel HeadquartersModel => _headquarters;

        public AcademyModel AcademyModel => GetItemModel<AcademyModel>();

        public AirportModel AirportModel => GetItemModel<AirportModel>();

        public WorkshopModel WorkshopModel => GetItemModel<WorkshopModel>();

        /// <summary>
        /// First model of type T in dictionary order, or null; later matches are ignored.
        /// </summary>
        private T GetItemModel<T>() where T : class, IMapItemModel
        {
            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value is T)
                {
                    return (T) mapItem.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// -1 stands for no academy on the map.
        /// </summary>
        public int GetAcademyLevel()
        {
            return AcademyModel != null ? AcademyModel.Level : -1;
        }

        public int GetGuerillaFacilityLevel()
        {
            GuerillaFacilityModel m = GetItemModel<GuerillaFacilityModel>();
            return m != null ? m.Level : -1;
        }

        /// <summary>
        /// A GuerillaFacilityModel must be on the map.
        /// </summary>
        public string GetGuerillaFacilityDefId()
        {
            GuerillaFacilityModel m = GetItemModel<GuerillaFacilityModel>();
            return m.DefId;
        }

        /// <summary>
        /// These three read _buildThreads directly, so they need Init to have run.
        /// </summary>
        public bool HasFreeBuilders
        {
            get { return _buildThreads.HasFreeBuilders; }
        }

        public int CurrentBuildThreads
        {
            get { return _buildThreads.CurrentThreads; }
        }

        public int MaxBuildThreads
        {
            get { return _buildThreads.MaxThreads; }
        }

        public MapItemStatModifier StatModifier { get; private set; }

        public List<string> BattleModifierIds { get; private set; }

        public string LocationId { get; private set; }

        public Bounds GetBuildLocationBounds()
        {
            return _obstaclesMap.Bounds;
        }

        public LocationDef GetLocation()
        {
            return _locationDef;
        }

        public string GetTerrainType()
        {
            return _locationDef.terrainType;
        }

        /// <summary>
        /// Needs a loaded headquarters. It checks storage defs listed in the current headquarters
        /// level's mapItemsAmount, in def dictionary order. It gives the first one whose level
        /// capacity names the resource, or a null pair when none does.
        /// </summary>
        public KeyValuePair<string, ResourceStorageDef> GetStorageDefByResource(string resourceName)
        {
            HeadquartersLevelDef hqLD = (HeadquartersLevelDef) _headquarters.MapItemLevelDef;
            foreach (KeyValuePair<string, MapItemDef> mapItemDef in Logic.Defs.mapItems)
            {
                ResourceStorageDef resStorageDef = mapItemDef.Value as ResourceStorageDef;
                if (resStorageDef != null && hqLD.mapItemsAmount.ContainsKey(mapItemDef.Key))
                {
                    foreach (MapItemLevelDef levelDef in resStorageDef.levels)
                    {
                        ResourceStorageLevelDef itm = levelDef as ResourceStorageLevelDef;
                        if (itm != null)
                        {
                            foreach (KeyValuePair<string, int> pair in itm.capacity)
                            {
                                if (pair.Key == resourceName)
                                {
                                    return new KeyValuePair<string, ResourceStorageDef>(mapItemDef.Key, resStorageDef);
                                }
                            }
                        }
                    }
                }
            }
            return new KeyValuePair<string, ResourceStorageDef>(null, null);
        }

        /// <summary>
        /// defType is used as the def key and is also compared with each model's def type. With 5
        /// levels, a model at level 4 or above makes it true; an unknown def gives false.
        /// </summary>
        public bool HasItemMaxLevel(string defType)
        {
            MapItemDef mapItemDef;
            if (!DataCenter.Defs.mapItems.TryGetValue(defType, out mapItemDef))
            {
                return false;
            }

            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value.MapItemDef.type == defType && mapItem.Value.Level >= mapItemDef.levels.Count() - 1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsDefExist(string defId)
        {
            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value.DefId == defId)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Copies the keys first, because DestroyMapItemModel removes entries from _mapItems while
        /// the loop runs.
        /// </summary>
        private void DestroyItems()
        {
            IEnumerable<int> itemIds = new List<int> (_mapItems.Keys);
            foreach (int itemId in itemIds)
            {
                DestroyMapItemModel(itemId);
            }
            _mapItems.Clear();
            _headquarters = null;
        }

        public Texture GetBitmap()
        {
            return _obstaclesMap.Bitmap;
        }

        public Vector2 GetZeroPoint()
        {
            return _obstaclesMap.GetZeroPoint();
        }
        
        public Vector2 GetCenterPoint()
        {
          return _obstaclesMap.Bounds.center.Vector3ToVector2();
        }

        /// <summary>
        /// Looks up the location, which throws for an unknown id. It builds a fresh obstacles grid
        /// from that location's contour and re-adds the footprints of free-standing items. Every
        /// item, slotted ones too, is then given the new grid. BattleMapHelper is left as it is.
        /// </summary>
        private void OnLocationChanged(string locationDefId, bool reloadMainPrefab)
        {
            _locationDef = Logic.Defs.locations[locationDefId];
            _obstaclesMap = new ObstaclesController(_locationDef.buildContour);
            foreach (var mapItem in _mapItems)
            {
                IMapItemModel item = mapItem.Value;
                if (item.SlotId == null)
                {
                    _obstaclesMap.AddItemToWorldMap(item.Coords, item.Size);
                }
                item.SetObstacleController(_obstaclesMap);
            }

            var mli = new MapLocationInfo(_locationDef, _ambientPrefabId);
            if (LocationChanged != null)
            {
                LocationChanged(mli, reloadMainPrefab);
            }
        }

        private void OnMapChanged(MapData map)
        {
            // Heroes come from the player's own data when the map's owner is the player, and from
            // Logic.Data.owner otherwise.
            OnMapChanged(map, map.owner == Logic.Data.self.userId ? Logic.Data.self.heroes : Logic.Data.owner.heroes);
        }

        public void SetLocation(string locationId)
        {
            OnLocationChanged(locationId, true);
        }

        private string GetLocation(string cellId)
        {
            return Logic.Queries.GetCurrentLocation(cellId);
        }

        /// <summary>
        /// Loads a map into the model. Existing models are not destroyed here, so a reload into a
        /// filled model must empty _mapItems first, as InitWithData does.
        /// </summary>
        private void OnMapChanged(MapData map, Dictionary<int, Hero> heroes)
        {
            _map = map;
            ClanMapId = _map.clanId;
            // A null builder count becomes 0 build threads.
            _buildThreads.MaxThreads = map.builders ?? 0;
            // Detaching before attaching keeps one handler even when the same MapData object
            // arrives again.
            _map.buildersChanged -= OnBuildersChanged;
            _map.buildersChanged += OnBuildersChanged;
            _map.items.ItemChanged -= OnItemChanged;
            _map.items.ItemChanged += OnItemChanged;

            // A LocationId passed to Init wins. Otherwise it comes from the map cell, and if that
            // also gives null, the player's primary location is used.
            if (LocationId == null)
            {
              LocationId = GetLocation(_mapCellId);
            }
            string locationId = LocationId ?? Logic.Data.self.primaryLocation;
            // The location and obstacles grid are set up before items are created, since
            // CreateMapItemModel adds footprints to _obstaclesMap.
            OnLocationChanged(locationId, true);
            foreach (KeyValuePair<int, MapItem> item in map.items)
            {
                // A hero place is skipped when its hero is not in heroes, or when its id cannot be
                // parsed or found. It is also skipped when the hero's mapItemId does not point
                // back to this place, or when, on a clan map at war, a hero at this place is
                // listed as dead.
                HeroPlace heroPlace = item.Value as HeroPlace;
                if (heroPlace != null)
                {
                  // old MapItems in multiplayer may still contain heroes
                  if (heroes == null || heroes.Values.All(h => h.heroId != heroPlace.heroId))
                  {
                      continue;
                  }
                  int heroIdInt;
                  // Own maps key heroes by heroId; clan maps key them by ownerId, matching the int
                  // keys built in InitClanMap.
                  if (_clan == null)
                  {
                      heroIdInt = heroPlace.heroId;
                  }
                  else
                  {
                      if (!Int32.TryParse(heroPlace.ownerId, out heroIdInt))
                      {
                          Tracer.LogWarning($"Failed to parse ownerId: {heroPlace.ownerId}", TagType.SOZ);
                          continue;
                      }
                  }
                  Hero hero;
                  if (!heroes.TryGetValue(heroIdInt, out hero))
                  {
                      Tracer.LogWarning($"Failed to get hero with {(_clan == null ? "heroId" : "ownerId")}: {heroIdInt}", TagType.SOZ);
                      continue;
                  }
                  // Old clan base MapItems may also contain heroes, we should filter such heroes out
                  if (!hero.mapItemId.HasValue || hero.mapItemId.Value != heroPlace.itemId)
                  {
                      continue;
                  }
                  // Dead heroes are keyed by the string form of the heroes dictionary key.
                  if (_clan != null && _clan.war != null && _clan.war.deadHeroes != null && heroes.Any(kvp => kvp.Value.mapItemId == heroPlace.itemId && _clan.war.deadHeroes.ContainsKey(kvp.Key.ToString())))
                  {
                      continue;
                  }
                }
                
                CreateMapItemModel(item.Key, item.Value, false);
            }
            
            // The headquarters is picked only after all models exist.
            foreach (var mapItem in _mapItems)
            {
                UpdateSignificantDefs(mapItem.Value);
            }

            // Runs after item creation, so only slots that stayed free are initialised.
            foreach (MapSlotModel slot in _slots.Values)
            {
              slot.Init(DataCenter.RestrictionManager);
            }
            
            if (OnMapItemsInited != null)
            {
              OnMapItemsInited();
            }

            // Creating models marks zone effects dirty through OnItemStateChanged; clearing the
            // flag keeps a load from raising MapZoneEffectsChanged after the next command.
            _mapZoneEffectsChanged = false;
        }

        /// <summary>
        /// A non-null item is handled as a new model with autoSelect true; null means the item was
        /// removed.
        /// </summary>
        private void OnItemChanged(int itemId, MapItem mapItem)
        {
            if (mapItem != null)
            {
                CreateMapItemModel(itemId, mapItem, true);
            }
            else
            {
                DestroyMapItemModel(itemId);
            }
        }

        private void OnBuildersChanged(int? builders)
        {
            // A null builder count keeps the previous maximum.
            if (builders != null)
            {
                _buildThreads.MaxThreads = (int) builders;
            }
        }

        /// <summary>
        /// Called after loads and on level changes; the last headquarters seen wins, and nothing
        /// here clears it.
        /// </summary>
        private void UpdateSignificantDefs(IMapItemModel item)
        {
            if (item.MapItemDef is HeadquartersDef || item.MapItemDef is ClanHeadquartersDef)
            {
                _headquarters = item;
            }
        }

        /// <summary>
        /// Builds a model from the item's def, which throws if the def id is unknown. It attaches
        /// the change handlers and places the item. It raises MapItemModelCreated and ends with
        /// OnItemStateChanged, so items under construction or upgrade join the build threads.
        /// </summary>
        private void CreateMapItemModel(int itemId, MapItem item, bool autoSelect)
        {
            MapItemDef itemDef = Logic.Defs.mapItems[item.defId];
            IMapItemModel model = _factory.Create(itemDef, item); 
            model.LevelChanged += OnItemLevelChanged;
            model.StateChanged += OnItemStateChanged;
            model.CoordsChanged += OnItemCoordsChanged;
            model.DamageStateChanged += OnItemDamageStateChanged;
            _mapItems.Add(itemId, model);
            // Free-standing items go into the obstacles grid. They also go into BattleMapHelper,
            // unless the model is ignored in battle.
            if (item.slotId == null)
            {
                _obstaclesMap.AddItemToWorldMap(model.Coords, model.Size);
                if (!model.IsMapItemIgnoredInBattle())
                {
                    BattleMapHelper.addItem(itemId, model.Size, (int) model.Coords.x, (int) model.Coords.y);
                }
            }
            else if (_slots.ContainsKey(item.slotId))
            {
                MapSlotModel slot = _slots[item.slotId];
                slot.Dispose();
                _slots.Remove(item.slotId);
                if (SlotRemoved != null)
                {
                    SlotRemoved(item.slotId);
                }
            }
            if (MapItemModelCreated != null)
            {
                MapItemModelCreated(model, autoSelect);
            }
            OnItemStateChanged(itemId);
        }

        /// <summary>
        /// Unknown ids only log a warning. The footprint is removed from the grid even for slotted
        /// items, while BattleMapHelper removal mirrors the condition used when the item was added.
        /// </summary>
        private void DestroyMapItemModel(int itemId)
        {
            if (!_mapItems.ContainsKey(itemId))
            {
                Tracer.LogWarning("No such model among map items " + itemId, TagType.SOZ);
                return;
            }
            IMapItemModel model = _mapItems[itemId];
            _obstaclesMap.RemoveItemFromWorldMap(model.Coords, model.Size);
            string slotId = model.SlotId;
            if (slotId == null && !model.IsMapItemIgnoredInBattle())
            {
                BattleMapHelper.removeItem(itemId);
            }
            DestroyItem(itemId, _mapItems);
            // Runs after removal, so the model is not found and the id drops out of the build
            // threads.
            OnItemStateChanged(itemId);
            // A freed slot gets a new model, initialised and announced with SlotAdded.
            // Logic.Defs.mapSlots must contain the slot id, or the lookup throws.
            if (slotId != null && !_slots.ContainsKey(slotId))
            {
                var newModel = _slots[slotId] = new MapSlotModel(slotId, Logic.Defs.mapSlots[slotId]);
                newModel.Init(DataCenter.RestrictionManager);
                if (SlotAdded != null)
                {
                    SlotAdded(slotId);
                }
            }
        }

        /// <summary>
        /// Detaches the handlers, marks zone effects dirty if the model provided one, and disposes
        /// the model. It then removes the model and raises MapItemModelDestroyed with the disposed
        /// model.
        /// </summary>
        private void DestroyItem(int itemId, Dictionary<int, IMapItemModel> items)
        {
            IMapItemModel model = items[itemId];
            model.LevelChanged -= OnItemLevelChanged;
            model.StateChanged -= OnItemStateChanged;
            model.CoordsChanged -= OnItemCoordsChanged;
            model.DamageStateChanged -= OnItemDamageStateChanged;
            if (model.HasProvidedMapZoneEffect)
            {
                _mapZoneEffectsChanged = true;
            }
            model.Dispose();
            items.Remove(itemId);
            if (MapItemModelDestroyed != null)
            {
                MapItemModelDestroyed(model);
            }
        }

        private void OnItemLevelChanged(int itemId)
        {
            UpdateSignificantDefs(_mapItems[itemId]);
        }

        /// <summary>
        /// Any state other than building marks zone effects dirty. Building and upgrade put the
        /// item in the build threads, and any other state or a missing model takes it out. Example:
        /// upgrade adds the item and sets the flag, building adds it without the flag, ready
        /// removes it and sets the flag.
        /// </summary>
        private void OnItemStateChanged(int itemId)
        {
            IMapItemModel model = null;
            if (_mapItems.ContainsKey(itemId))
            {
                model = _mapItems[itemId];
            }

            if (model != null)
            {
                if (model.State.stateId != BuildingStateId)
                {
                    _mapZoneEffectsChanged = true;
                }
                switch (model.State.stateId)
                {
                    case UpgradeStateId:
                    case BuildingStateId:
                        _buildThreads.Add(itemId, model);
                        return;
                }
            }
            _buildThreads.Remove(itemId);
        }

        /// <summary>
        /// Moves and damage only set the dirty flag; listeners hear of it after the next finished
        /// command.
        /// </summary>
        private void OnItemCoordsChanged(int itemId, Vector2 coords)
        {
            _mapZoneEffectsChanged = true;
        }

        private void OnItemDamageStateChanged(int itemId)
        {
            _mapZoneEffectsChanged = true;
        }

        /// <summary>
        /// The model is null when the change comes from an item that has already been removed.
        /// </summary>
        private void OnBuildThreadsChanged(int itemId)
        {
            if (BuildThreadsChanged != null)
            {
                BuildThreadsChanged(itemId, _mapItems.ContainsKey(itemId) ? _mapItems[itemId] : null);
            }
        }

        public BuildThreadsController GetBuildThreadsController()
        {
            return _buildThreads;
        }

        /// <summary>
        /// Goes through DataCenter.MapModel rather than this instance. Adds the training speed-up
        /// cost of each camp in the training state and the speed-up cost of each dead hero; one
        /// camp can add both.
        /// </summary>
        public PlayerResources GetSpeedupTrainingCost()
        {
            var totalCost = new PlayerResources();
            var camps = DataCenter.MapModel.GetMapItems<TrainingGroundModel>();
            foreach (TrainingGroundModel camp in camps)
            {
                if (camp.State.stateId == TrainingStateId)
                {
                    totalCost += camp.GetTrainingSpeedUpCost();
                }
                if (camp.Hero != null && camp.Hero.Dead)
                {
                    totalCost += camp.Hero.CalculateSpeedUpCost();
                }
            }
            return totalCost;
        }

        /// <summary>
        /// Mirrors the cost loop: camps in training and dead heroes are each sped up separately.
        /// </summary>
        public void SpeedupTraining()
        {
            var camps = DataCenter.MapModel.GetMapItems<TrainingGroundModel>();
            foreach (TrainingGroundModel camp in camps)
            {
                if (camp.State.stateId == TrainingStateId)
                {
                    camp.SpeedUp();
                }
                if (camp.Hero != null && camp.Hero.Dead)
                {
                    camp.Hero.SpeedUp();
                }
            }
        }

        public void SpeedupTrainingForFree()
        {
            Logic.Commands.SpeedUpTrainingForFree();
        }

        /// <summary>
        /// Acts only when the player's map has mine upgrades for its current cell. MineUpgrade is
        /// raised from the command's callback with the value read before the command was sent.
        /// </summary>
        public void ApplyMineCapture()
        {
            MineUpgrades mineUpgrades;
            if (Logic.Data.map.mineUpgrades != null &&
                Logic.Data.map.mineUpgrades.TryGetValue(Logic.Data.map.cellId,
                                                        out mineUpgrades))
            {
                Logic.Commands.ApplyMineCapture(
                    () =>
                        {
                            if (MineUpgrade != null)
                            {
                                MineUpgrade(mineUpgrades);
                            }
                        });
            }
        }

        /// <summary>
        /// Includes every model, expired and destroyed ones too, and gives each effect type once.
        /// </summary>
        public IEnumerable<LocationEffectType> GetAllLocationEffectTypes()
        {
            return _mapItems.Values.Select(item => item.ProvidedMapZoneEffect)
                .Where(effect => effect != null).Select(effect => effect.EffectType).Distinct();
        }

        /// <summary>
        /// Throws until Init has chosen a damage factory.
        /// </summary>
        public IDamageStateProxy CreateDamageState(IMapItemModel model)
        {
            if (_damageStateFactory == null)
            {
                throw new InvalidOperationException("Damage State Factory not initialized!");
            }

            return _damageStateFactory(model);
        }
    }
}
