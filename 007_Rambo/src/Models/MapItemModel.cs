/*
 * Wraps one MapItem record as a live model for a map object whose definition is T and whose level
 * entries are TLevel, mirroring the item's level, coordinates, state and damage state and
 * re-raising each change as an event keyed by ItemId. The constructor copies the item's values and
 * runs the same change handlers once to seed derived data. It then subscribes those handlers to
 * the item and to perk, player, clan resource, headquarters and sale events, and Dispose removes
 * these subscriptions again. Each state change swaps the ticking strategy that answers timing and
 * speed-up queries, and each damage state change swaps a damage strategy built by MapItemLocation.
 * Most handlers end in CheckUpgradeStatusChanged, while commands such as moving, finishing,
 * aborting and upgrading are forwarded to MapItemLocation with ItemId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using evtedor.battle;
using evtedor.modules.perks;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Gui.Data.MapItemDetails;
using Rambo.Models.HeroEffectManager;
using Rambo.Models.HeroEffectManager.EffectSources;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Perks;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    public abstract class MapItemModel<T, TLevel> : IMapItemModel, IDisposable where T : MapItemDef where TLevel : MapItemLevelDef
    {
        protected readonly ITickScheduler _tickScheduler;
        protected readonly ISharedLogic _sharedLogic;
        protected ObstaclesController _obstaclesController;
        protected readonly IDataCenter _dataCenter;

        protected ITickEvent _stateTick;

        /// <summary>
        /// Strategy for the current state (build, upgrade, expiry or one chosen by a subclass); it
        /// is null for an idle item that does not expire, and then timing queries return 0 or fall
        /// back to State.
        /// </summary>
        protected ITickingStateStrategy _tickingStateStrategy;
        /// <summary>
        /// Built by MapItemLocation while DamageState is non-null and replaced on every damage
        /// state change.
        /// </summary>
        protected ITickingStateStrategy _damageStateStrategy;
        protected readonly MapItemLocation _mapItemLocation;
        /// <summary>
        /// Cached perk boost; UpdatePerkBoost clears _perkBoostValid when perk sources change, and
        /// GetPerksBoost rebuilds the cache on the next read.
        /// </summary>
        private MapObjectStatsBoost _perkBoost;
        private bool _perkBoostValid;

        private readonly IMapZoneEffect _providedMapZoneEffect;
        /// <summary>
        /// Last CanUpgrade result seen by CheckUpgradeStatusChanged; it starts false, so the first
        /// true result counts as a change.
        /// </summary>
        private bool _lastUpgradeStatus;

        /// <summary>
        /// Fixed at construction from the game state and passed to the build and upgrade
        /// strategies; later game state changes do not update it.
        /// </summary>
        private readonly bool _isClanItem;

        /// <summary>
        /// Kept so Dispose can detach the handlers attached to the item in the constructor.
        /// </summary>
        private readonly MapItem _item;

        public event Action<int> StateChanged;
        public event Action<int> BuildingComplete;
        public event Action<int> DamageStateChanged;
        public event Action<int, Vector2> CoordsChanged;
        public event Action<int> LevelChanged;
        public event Action<bool> UpgradeStatusChanged;
        public event Action BoundsChanged;
        public event Action BoostStatsChanged;
        public event Action UpgradeDiscountChanged;

        public T Def { get; protected set; }

        public TLevel LevelDef
        {
            // Level is a zero-based index into the definition's levels, as GetObjectLevelText
            // shows Level+1.
            get { return (TLevel)Def.GetLevelDef(Level); }
        }

        public bool IsTemporary
        {
            get { return MapItemDef.expireDuration.HasValue; }
        }

        public MapItemDef MapItemDef
        {
            get { return Def; }
        }

        public MapItemLevelDef MapItemLevelDef
        {
            get { return LevelDef; }
        }

        public bool IsDestroyed
        {
            // Destroyed means a damage state with startPercent 0 that is either open-ended
            // (endTime 0) or not yet past its endTime; the same state read after endTime no longer
            // counts as destroyed.
            get { return DamageState != null && DamageState.startPercent == 0 && (DamageState.endTime == 0 || _sharedLogic.TimeProvider.GetTime() < DamageState.endTime); }
        }

        public bool IsDamaged
        {
            // Damaged needs a positive startPercent and no endTime, so a partial damage state with
            // a nonzero endTime is not reported as damaged.
            get { return DamageState != null && DamageState.startPercent > 0 && DamageState.endTime == 0; }
        }

        public bool IsBuilding
        {
            // These same two state ids select BuildStrategy and UpgradeStrategy in
            // InitTickingStrategy.
            get { return State.stateId == "building" || State.stateId == "upgrade"; }
        }

        public string DefId
        {
            get; private set;
        }

        public int ItemId
        {
            get; private set;
        }

        public Vector2 Coords
        {
            get; private set;
        }

        public string SlotId
        {
            get; private set;
        }

        public int Size
        {
            get; private set;
        }

        public int Level
        {
            get; private set;
        }

        public MapItemState State
        {
            get; protected set;
        }

        public MapItemStateDef StateDef
        {
            get; private set;
        }

        public MapItemDamageState DamageState
        {
            get; private set;
        }

        public IDamageStateProxy DamageStateProxy
        {
            get;
            private set;
        }

        public virtual bool IsBeyondMap
        {
            get { return false; }
        }

        public Dictionary<string, int> TransientItemDebrisRemoveReward
        {
            get { return _sharedLogic.Defs.commonVariables.clearTransientMapItemDebrisValues.reward; }
        }

        public ITickingStateInfo TickingStateInfo
        {
            get { return _tickingStateStrategy; }
        }

        public ITickingStateInfo DamageStateInfo
        {
            get { return _damageStateStrategy; }
        }

        public virtual bool IsMovable
        {
            get { return _mapItemLocation.IsMovable(ItemId); }
        }

        protected MapItemModel(MapItem item, T def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
        {
            _item = item;
            _sharedLogic = sharedLogic;
            _tickScheduler = tickScheduler;
            _obstaclesController = obstaclesController;
            _dataCenter = dataCenter;

            // Evaluated once; the carrier game state marks the item as a clan item for the
            // strategies created below.
            _isClanItem = GameStateTools.IsCarrier(GameStateManager.GameState);

            // The zone effect is taken from the level at construction and is not recomputed in
            // OnLevelChanged.
            _providedMapZoneEffect = MapModel.GetMapZoneEffect(def, item.level);

            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _sharedLogic, _dataCenter);

            // Def and Level must be set before the calls below, because InitializeCoords reads
            // Def.size and OnStateChanged reads LevelDef, which depends on Level.
            Def = def;
            DefId = item.defId;
            Level = item.level;
            SlotId = item.slotId;
            ItemId = item.itemId;

            // Calling the change handlers directly seeds Coords, State, StateDef, DamageState and
            // both strategies from the item's current values; no outside listener can be attached
            // yet, so the events they raise reach no one.
            InitializeCoords(Converter.VectorToVector2(item.coords));
            OnStateChanged(item.state);
            OnDamageStateChanged(item.damageState);

            // These subscriptions come after the seeding calls, so from here on the item's own
            // change events drive updates.
            item.stateChanged += OnStateChanged;
            item.damageStateChanged += OnDamageStateChanged;
            item.coordsChanged += OnCoordsChanged;
            item.levelChanged += OnLevelChanged;

            // Marks the perk boost cache invalid so that the first GetPerksBoost call builds it.
            UpdatePerkBoost();
            _dataCenter.PerkManager.PerksSourceChanged += UpdatePerkBoost;
            _dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

            // In carrier state with clan resources present, resource changes come from the clan
            // pool, otherwise from the player; the two OnResourceChanged overloads let either
            // event's signature bind.
            if (GameStateTools.IsCarrier(GameStateManager.GameState) && _sharedLogic.Clan != null && _sharedLogic.Clan.resources != null)
            {
                _sharedLogic.Clan.resources.ItemChanged += OnResourceChanged;
            }
            else
            {
                _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
            }

            _dataCenter.MapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
            _dataCenter.SalesModel.UpgradeSaleChanged += UpdateDiscountStatus;
            // Seeds IsUpgradeDiscountAvailable; UpgradeDiscountChanged can only fire if the result
            // differs from the default false.
            UpdateDiscountStatus();

            // Created last because it receives this model once every field above is set.
            DamageStateProxy = dataCenter.MapModel.CreateDamageState(this);
        }

        private void UpdatePerkBoost()
        {
            // Only invalidates; the boost is rebuilt lazily in GetPerksBoost.
            _perkBoostValid = false;
        }

        private void UpdateDiscountStatus()
        {
            bool oldStatus = IsUpgradeDiscountAvailable;
            var sale = _dataCenter.SalesModel.GetActiveUpgradeSale();
            // A discount applies only when an active upgrade sale lists this DefId and still has
            // uses left; for example maxCount 3 with usedCount 3 gives false.
            IsUpgradeDiscountAvailable = (sale != null) && sale.type.upgrades.mapItems.Contains(DefId) && sale.type.upgrades.maxCount > sale.type.upgrades.usedCount;

            // Raised only when the flag flips, so repeated sale updates with the same outcome stay
            // silent.
            if (oldStatus != IsUpgradeDiscountAvailable && UpgradeDiscountChanged != null)
            {
                UpgradeDiscountChanged();
            }
        }

        private void OnUpgradesSaleChanged(SaleTypeData saleTypeData)
        {
            UpdateDiscountStatus();
        }

        public void Move(int x, int y, Action callback)
        {
            // When the target spot is not vacant for this Size, the callback runs immediately
            // instead of being handed to MapItemLocation.
            if (_dataCenter.MapModel.IsVacantPlace(x, y, Size, Coords))
            {
                _mapItemLocation.MoveMapItem(ItemId, x, y, callback);
            }
            else if (callback != null)
            {
                callback();
            }
        }

        public void FinishMapItemBuilding()
        {
            _mapItemLocation.FinishMapItemBuilding(ItemId);
        }

        public void FinishMapItemUpgrade()
        {
            _mapItemLocation.FinishMapItemUpgrade(ItemId);
        }

        public void AbortMapItemBuilding()
        {
            _mapItemLocation.AbortMapItemBuilding(ItemId);
        }

        public bool IsSkillBoostApplicable(MapObjectStatsBoost boost)
        {
            // An energy gain penalty makes any boost applicable, whatever kind of item this is.
            if (boost.energyGainPenalty > 0)
            {
                return true;
            }

            // Offensive stats (damage, shot delay, period, burst reload, duration) count only for
            // items implementing IDefenseModel; health and destruction resistance count for every
            // item.
            bool isDefenseItem = this is IDefenseModel && (boost.damage > 0 || boost.shotDelay > 0 || boost.period > 0 || boost.burstReload > 0 || boost.duration > 0);

            return boost.health > 0 || boost.destructionResistance > 0 || isDefenseItem;
        }

        public void RemoveExpiringMapItem()
        {
            // Non-temporary items are ignored, so calling this on a permanent item sends no
            // command.
            if(!IsTemporary)
                return;

            _sharedLogic.Commands.RemoveExpiringMapItem(ItemId, null);
        }

        public void Abort()
        {
            if (_tickingStateStrategy == null)
            {
                return;
            }

            _tickingStateStrategy.Abort();
        }

        public void SpeedUp(Action callback = null)
        {
            // Without a strategy there is nothing to speed up, but the callback is still invoked,
            // so both paths call back.
            if (_tickingStateStrategy == null)
            {
                if (callback != null)
                    callback();
                return;
            }

            _tickingStateStrategy.SpeedUp();

            if (callback != null)
                callback();
        }

        public void SpeedUpClanMapItem(long time, bool freeSpeedup)
        {
            if (_tickingStateStrategy == null)
            {
                return;
            }

            _tickingStateStrategy.SpeedUpClanMapItem(time, freeSpeedup);
        }

        public void SetObstacleController(ObstaclesController controller)
        {
            // Later coordinate changes use this controller to remove and add the item's footprint.
            _obstaclesController = controller;

            if (BoundsChanged != null)
            {
                BoundsChanged();
            }
        }

        protected void OnBoostStatsChanged()
        {
            if (BoostStatsChanged != null)
            {
                BoostStatsChanged();
            }
        }

        /// <summary>
        /// Taking the field by ref lets the helper set the caller's field to null after disposal,
        /// so a disposed strategy is not left in the passed field.
        /// </summary>
        protected void DisposeTickingStateStrategy(ref ITickingStateStrategy strategy)
        {
            if (strategy != null)
            {
                strategy.Dispose();
                strategy = null;
            }
        }

        public PlayerResources GetSpeedUpCost()
        {
            // Without an active strategy the cost is an empty resource set.
            if (_tickingStateStrategy != null)
            {
                return _tickingStateStrategy.GetSpeedUpCost();
            }

            return new PlayerResources();
        }

        public IMapZoneEffect ProvidedMapZoneEffect
        {
            get { return _providedMapZoneEffect; }
        }

        public bool HasProvidedMapZoneEffect
        {
            get { return _providedMapZoneEffect != null; }
        }

        public MapZoneEffects GetAffectedMapZoneEffects(bool activeOnly = false, Vector2? pos = null)
        {
            return _dataCenter.MapModel.GetAffectedMapZoneEffects(ItemId, activeOnly, pos);
        }

        public PlayerResources GetBuildCost()
        {
            // The definition is looked up by DefId in the shared defs rather than taken from Def.
            var def = _dataCenter.Defs.mapItems[DefId];
            var minedef = def as MineDef;
            if (minedef != null)
            {
                // Mines are priced by the researched mine level, not by this item's Level; if that
                // level entry is not a MineLevelDef, the generic def.buildCost is used.
                int mineLevel = _dataCenter.ResearchModel.GetMineLevel(DefId);
                var mineLevelDef = minedef.levels[mineLevel] as MineLevelDef;
                if (mineLevelDef != null)
                {
                    return PlayerResources.Create(mineLevelDef.buildCost);
                }
            }
            return PlayerResources.Create(def.buildCost);
        }

        public PlayerResources GetBuildCost(out PlayerResources resourcesCost, out PlayerResources deficitResources)
        {
            resourcesCost = null;

            var currentBuildCost = GetBuildCost();
            // When resources suffice, resourcesCost stays null; otherwise it is the price of only
            // the missing part under the "building" category, and the full build cost is returned
            // either way.
            if (_dataCenter.PlayerModel.Resources.IsEnough(currentBuildCost, out deficitResources))
            {
                return currentBuildCost;
            }
            resourcesCost = PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData(), "building"));
            return currentBuildCost;
        }

        public virtual List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
        {
            // Upgrade details need a next level; for example with 4 levels and Level 3 the plain
            // info details for the current level are returned instead.
            IMapItemDetails details = MapItemDetails<MapItemLevelDef>.Create(DefId, _sharedLogic, _dataCenter.PerkManager);

            if (upgrade)
            {
                if (Level+1 < Def.levels.Length)
                {
                    return details.GetUpgradeDetails(Level + 1);
                }

                return details.GetInfoDetails(Level, GetTotalHeroSkillStats(), GetPerksBoost());
            }

            return details.GetInfoDetails(Level, GetTotalHeroSkillStats(),  GetPerksBoost());
        }

        public MapObjectStatsBoost CreateEmptyBoost()
        {
            return new MapObjectStatsBoost();
        }

        public MapObjectStatsBoost GetPerksBoost()
        {
            // Rebuilt when never computed or invalidated by a perk source change; otherwise the
            // cached object itself is returned, so all callers share it.
            if (_perkBoost == null || !_perkBoostValid)
            {
                _perkBoost = MakeClanBoost();
                _perkBoostValid = true;
            }

            return _perkBoost;
        }

        private MapObjectStatsBoost MakeClanBoost()
        {
            MapObjectStatsBoost boost = CreateEmptyBoost();

            float health = 0;
            float damage = 0;

            IPerksProvider perkProvider = GetPerkProvider();

            // Both stats are summed for this item's type from the provider's perks into the locals
            // passed by ref.
            PerkSource.GetPerksWithParam(Def.type, ref health, perkProvider.getBuildingHealthPerk);
            PerkSource.GetPerksWithParam(Def.type, ref damage, perkProvider.getBuildingDamagePerk);

            // Each total is multiplied by 100 and rounded to an int, for example a health total of
            // 0.25 becomes 25.
            boost.health = Mathf.RoundToInt(health * 100f);
            boost.damage = Mathf.RoundToInt(damage * 100f);
            return boost;
        }

        protected virtual IPerksProvider GetPerkProvider()
        {
            // Expiring items get the empty provider and so no perk bonus; in carrier state clan
            // perks apply, elsewhere the target provider is used.
            bool expiring = Def.expireDuration.HasValue;
            if(expiring)
            {
                return _dataCenter.PerkManager.GetEmptyPerkProvider();
            }
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                return _dataCenter.PerkManager.GetClanPerkProvider();
            }
            return _dataCenter.PerkManager.GetTargetPerkProvider();
        }

        private List<KeyValuePair<string, MapObjectStatsBoost>> GetTotalHeroSkillStats()
        {
            var result = new List<KeyValuePair<string, MapObjectStatsBoost>>();
            // Each hero effect source gives one entry labelled with its source name; sources whose
            // effects yield no boost are left out.
            foreach (var skillEffect in _dataCenter.MapModel.HeroEffectManager.GetHeroEffects(this))
            {
                MapObjectStatsBoost skillBoost = GetHeroStatsBoost(skillEffect.Effects);
                if (skillBoost != null)
                {
                    result.Add(new KeyValuePair<string, MapObjectStatsBoost>(skillEffect.GetSourceName(_dataCenter), skillBoost));
                }
            }
            return result;
        }

        public bool CanBeBoostedByHero()
        {
            // Only battle definitions can receive hero boosts; for every other item
            // GetHeroStatsBoost returns null.
            return Def.IsBattle();
        }

        public MapObjectStatsBoost GetHeroStatsBoost(List<MapHeroEffectManager.HeroEffect> effects)
        {
            if (!CanBeBoostedByHero())
            {
                return null;
            }

            MapObjectStatsBoost boost = null;

            // The first non-null boost becomes the result and each later one is passed to
            // MapItemExtension.merge together with it; the result stays null when no effect
            // applies to this item.
            foreach (var skillEffect in effects)
            {
                MapObjectStatsBoost skillBoost = skillEffect.GetStatsBoost(this);

                if (skillBoost == null)
                {
                    continue;
                }

                if (boost == null)
                {
                    boost = skillBoost;
                }
                else
                {
                    MapItemExtension.merge(boost, skillBoost);
                }
            }

            return boost;
        }

        protected virtual void OnLevelChanged(int level)
        {
            // Level is updated before LevelChanged fires so listeners read the new LevelDef; the
            // upgrade status is then rechecked against the new level's upgrade entry.
            Level = level;

            if (LevelChanged != null)
            {
                LevelChanged(ItemId);
            }

            CheckUpgradeStatusChanged();
        }

        /// <summary>
        /// Player level, headquarters level and resource changes can each change an upgrade
        /// restriction, so these handlers only recheck the status.
        /// </summary>
        protected virtual void OnPlayerLevelChanged(int level)
        {
            CheckUpgradeStatusChanged();
        }

        protected virtual void OnHeadquartersLevelChanged(int level)
        {
            CheckUpgradeStatusChanged();
        }

        protected virtual void OnResourceChanged(string name, int value)
        {
            CheckUpgradeStatusChanged();
        }

        /// <summary>
        /// Nullable overload matching the other resource event's signature.
        /// </summary>
        private void OnResourceChanged(string name, int? value)
        {
            CheckUpgradeStatusChanged();
        }

        public virtual void Dispose()
        {
            // Strategies are disposed first, then the subscriptions made in the constructor are
            // removed.
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
            DisposeTickingStateStrategy(ref _damageStateStrategy);

            if (_item != null)
            {
                _item.stateChanged -= OnStateChanged;
                _item.damageStateChanged -= OnDamageStateChanged;
                _item.coordsChanged -= OnCoordsChanged;
                _item.levelChanged -= OnLevelChanged;
            }

            // Clearing these events detaches all of their outside listeners at once.
            UpgradeDiscountChanged = null;
            StateChanged = null;
            DamageStateChanged = null;
            CoordsChanged = null;
            LevelChanged = null;

            _dataCenter.PerkManager.PerksSourceChanged -= UpdatePerkBoost;
            _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
            _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
            _dataCenter.SalesModel.UpgradeSaleChanged -= UpdateDiscountStatus;
            // This removal does not repeat the carrier check used when subscribing; removing a
            // handler that was never added has no effect on a C# event.
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.resources != null)
            {
                _sharedLogic.Clan.resources.ItemChanged -= OnResourceChanged;
            }

            _dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;

            _mapItemLocation.Dispose();
        }

        protected void OnStateChanged(MapItemState mapItemState)
        {
            // Must be read before State is overwritten; InitTickingStrategy uses it to decide
            // whether to raise BuildingComplete.
            bool wasBuilding = State != null && State.stateId == "building";
            State = mapItemState;
            // StateDef comes from the current level's state table, so Level must already be up to
            // date when a state change arrives.
            StateDef = LevelDef.states[State.stateId];

            InitTickingStrategy(wasBuilding);

            if (StateChanged != null)
            {
                StateChanged(ItemId);
            }

            CheckUpgradeStatusChanged();
        }

        protected void InitTickingStrategy(bool wasBuilding)
        {
            // The old strategy is disposed before a new one is chosen, so this method leaves at
            // most one state strategy live.
            DisposeTickingStateStrategy(ref _tickingStateStrategy);

            // BuildingComplete fires whenever the previous state was "building", whatever the new
            // state is.
            if (wasBuilding && BuildingComplete != null)
            {
                BuildingComplete(ItemId);
            }

            switch (State.stateId)
            {
                // An idle item ticks only if its definition expires; otherwise no strategy remains
                // and remaining time and duration read as 0.
                case "idle":
                    if (Def.expireDuration.HasValue)
                    {
                        _tickingStateStrategy = new ExpiringStrategy(this, _sharedLogic, _dataCenter, _tickScheduler);
                    }
                    else
                    {
                        _tickingStateStrategy = null;
                    }
                    break;
                case "building":
                    // Duration is the state's endTime minus startTime; for example start 1000 and
                    // end 61000 give 60000.
                    _tickingStateStrategy = new BuildStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, (long)(State.endTime - State.startTime), _isClanItem);
                    break;
                case "upgrade":
                    _tickingStateStrategy = new UpgradeStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, (long)(State.endTime - State.startTime), _isClanItem);
                    break;
                default:
                    // Any other state id is left to subclasses; the base version does nothing, so
                    // no strategy remains.
                    InitSpecialStateStrategy(State);
                    break;
            }
        }

        private void OnDamageStateChanged(MapItemDamageState damageState)
        {
            DamageState = damageState;

            DisposeTickingStateStrategy(ref _damageStateStrategy);

            // A null damage state just clears the damage strategy; a non-null one gets a fresh
            // strategy from MapItemLocation.
            if (damageState != null)
            {
                if (_mapItemLocation != null)
                {
                    _damageStateStrategy = _mapItemLocation.CreateDamageStrategy(this);
                }
            }

            if (DamageStateChanged != null)
            {
                DamageStateChanged(ItemId);
            }

            CheckUpgradeStatusChanged();
        }

        protected virtual void InitSpecialStateStrategy(MapItemState mapItemState)
        {
        }

        public bool IsMapItemIgnoredInBattle()
        {
            // Operators bind as (type is not heroPlace and battle type is None) or battle type is
            // Obstacle: a heroPlace with None is not ignored, while any Obstacle is.
            return Def.type != "heroPlace" && Def.battleType == "None" || Def.battleType == "Obstacle";
        }

        private void OnCoordsChanged(lanvetor.rambo.vector.Vector coords)
        {
            Vector2 newCoords = Converter.VectorToVector2(coords);
            // The old footprint is removed with the still-unchanged Coords and Size before
            // InitializeCoords overwrites them; reversing the order would remove the new cells
            // instead.
            _obstaclesController.RemoveItemFromWorldMap(Coords, Size, true);
            _obstaclesController.AddItemToWorldMap(newCoords, Size, true);

            if (!IsMapItemIgnoredInBattle())
            {
                // Only items that take part in battle are moved in the battle map helper, which
                // receives the raw coordinates.
                _dataCenter.MapModel.BattleMapHelper.moveItem(ItemId, coords.x, coords.y);
            }

            InitializeCoords(newCoords);
        }

        private void InitializeCoords(Vector2 coords)
        {
            // Size is reloaded from Def on every coordinate update, not only at construction.
            Size = Def.size;
            Coords = coords;

            if (CoordsChanged != null)
            {
                CoordsChanged(ItemId, Coords);
            }
        }

        public virtual string GetPrefabId()
        {
            // The prefab id comes from the current level's entry for the current state id.
            MapItemStateDef itemStateDef = MapItemDef.GetLevelDef(Level).states[State.stateId];
            return itemStateDef.prefabId;
        }

        public virtual string GetExtraPrefabId()
        {
            MapItemStateDef itemStateDef = MapItemLevelDef.states[State.stateId];
            return itemStateDef.extraPrefabId;
        }

        public virtual string GetDestroyedPrefabId()
        {
            return MapItemDef.destroyedPrefabId;
        }

        public virtual string GetObjectNameText()
        {
            if (MapItemDef == null)
                return string.Empty;

            return MapItemDef.GetFormattedName();
        }

        public virtual string GetObjectImage()
        {
            return null;
        }

        public virtual string GetObjectLevelText()
        {
            // Ranked items show no level text; others show Level+1 because Level is zero-based.
            if(MapItemDef.rank != null)
            {
                return null;
            }
            return "formated_level".Localize(Level+1);
        }

        public virtual int? GetObjectFusionCount()
        {
            return null;
        }

        public virtual List<string> GetObjectBonusTexts()
        {
            return null;
        }

        public long GetElapsedStateTime()
        {
            if (_tickingStateStrategy != null)
            {
                return _tickingStateStrategy.GetElapsedTime();
            }
            // Without a strategy, elapsed time is measured from State.startTime; if State is null
            // the current time itself is returned.
            return (long)(_sharedLogic.TimeProvider.GetTime() - (State == null ? 0 : State.startTime));
        }

        public long GetRemainingStateTime()
        {
            return (_tickingStateStrategy != null) ? _tickingStateStrategy.GetRemainingTime() : 0;
        }

        public long GetDurationStateTime()
        {
            return (_tickingStateStrategy != null) ? _tickingStateStrategy.GetDuration() : 0;
        }

        public PlayerResources GetUpgradeCost()
        {
            // A level without an upgrade entry passes null to PlayerResources.Create.
            return PlayerResources.Create(LevelDef.upgrade != null ? LevelDef.upgrade.cost : null);
        }

        public PlayerResources GetInstantUpgradeCost()
        {
            Dictionary<string, int> costToUpgrade = null;

            if (LevelDef.upgrade != null)
            {
                // The cost dictionary is copied so that adding the time entry leaves the shared
                // definition unchanged.
                costToUpgrade = new Dictionary<string, int>(LevelDef.upgrade.cost);
                if (LevelDef.upgrade.duration > 0)
                {
                    // The upgrade duration joins the cost as a "time" resource so the conversion
                    // below prices it with the resources; a zero duration adds nothing.
                    costToUpgrade.Add("time", (int)LevelDef.upgrade.duration);
                }

                // The headquarters category string is used when this item's DefId equals the
                // headquarters model's DefId; all other items use "building".
                costToUpgrade = _sharedLogic.Queries.GetResourcesCost(costToUpgrade, _dataCenter.MapModel.HeadquartersModel.DefId == DefId ? "headquerters" : "building");
            }
            return PlayerResources.Create(costToUpgrade);
        }

        public PlayerResources GetUpgradeCost(out PlayerResources resourcesCost, out PlayerResources deficitResources)
        {
            resourcesCost = null;

            var currentUpgradeCost = GetUpgradeCost();
            if (_dataCenter.PlayerModel.Resources.IsEnough(currentUpgradeCost, out deficitResources))
            {
                return currentUpgradeCost;
            }

            resourcesCost = PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData(), "building"));
            return currentUpgradeCost;
        }

        public bool IsUpgradable
        {
            // A next level must exist and the current level must define an upgrade; for example
            // with 5 levels, Level 4 is never upgradable.
            get { return Level < Def.levels.Length - 1 && Def.levels[Level].upgrade != null; }
        }

        public bool IsUpgradeDiscountAvailable { get; protected set; }

        public bool IsUpgrageRestrictedWithPlayerLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }
            // Restrictions count only when the current level defines an upgrade with a
            // restriction; here the player's level must reach minLevel.
            return restriction != null && restriction.playerLevel != null && _dataCenter.PlayerModel.Level < restriction.playerLevel.minLevel;
                    
        }

        public bool IsUpgrageRestrictedWithClanLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }
            // A clan level restriction blocks the upgrade when there is no clan at all, and
            // otherwise when the current clan level is below it.
            return restriction != null && restriction.clanLevel != null && ((_sharedLogic.Clan != null) ? (_dataCenter.ClanManager.GetCurrentLevel() < restriction.clanLevel) : true);
        }

        public bool IsUpgrageRestrictedWithHeadquartesLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }

            // Without a headquarters model the level is -1, so any headquarters requirement of 0
            // or more blocks the upgrade.
            int headquartersLevel = (_dataCenter.MapModel.HeadquartersModel != null) ? _dataCenter.MapModel.HeadquartersModel.Level : -1;

            if (restriction != null && restriction.mapItems != null)
            {
                int mapItemLevel;
                // "headquarters" is checked first; "clanHeadquarters" is read only when that key
                // is absent.
                if (restriction.mapItems.TryGetValue("headquarters", out mapItemLevel) || restriction.mapItems.TryGetValue("clanHeadquarters", out mapItemLevel))
                {
                    if (headquartersLevel < mapItemLevel)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool IsUpgrageRestrictedWithAcademyLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }
            return restriction != null && restriction.IsRestrictedWithAcademy(_dataCenter.MapModel.GetAcademyLevel());
        }

        private bool IsUpgrageRestrictedWithResources()
        {
            // Outside carrier state the player's resources are checked, in carrier state the
            // clan's.
            if (!GameStateTools.IsCarrier(GameStateManager.GameState))
                return !_dataCenter.PlayerModel.Resources.IsEnough(GetUpgradeCost());

            PlayerResources deficit = null;
            return !_dataCenter.ClanManager.IsResourcesEnough(GetUpgradeCost(), out deficit);
        }

        public bool IsUpgrageRestrictedWithPlayerRole()
        {
            if (!GameStateTools.IsCarrier(GameStateManager.GameState))
                return false;

            // The player's clan role matters only in carrier state.
            return !_dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
        }

        public virtual bool CanUpgrade(bool checkEnoughResources = true)
        {
            // The game state must be a location or carrier, and the item idle, not destroyed,
            // upgradable and free of every restriction; passing false for checkEnoughResources
            // skips only the resource check.
            return (GameStateTools.IsLocation(GameStateManager.GameState) || GameStateTools.IsCarrier(GameStateManager.GameState)) &&
                    IsUpgradable && State.stateId == "idle" && !IsDestroyed &&
                    !IsUpgrageRestrictedWithPlayerLevel() && !IsUpgrageRestrictedWithClanLevel() && !IsUpgrageRestrictedWithHeadquartesLevel() &&
                    !IsUpgrageRestrictedWithAcademyLevel() && !IsUpgrageRestrictedWithPlayerRole() &&
                    (!checkEnoughResources || (!IsUpgrageRestrictedWithResources()));
        }

        protected void CheckUpgradeStatusChanged()
        {
            // Raises UpgradeStatusChanged only when the result differs from the last one, then
            // stores the new value.
            bool canUpgrade = CanUpgrade();
            if (canUpgrade != _lastUpgradeStatus)
            {
                if (UpgradeStatusChanged != null)
                {
                    UpgradeStatusChanged(canUpgrade);
                }

                _lastUpgradeStatus = canUpgrade;
            }
        }

        public virtual void Upgrade(bool instantly, bool spendReal, Action callback)
        {
            // Level is captured now so the statistic reports the level being upgraded to even if
            // Level changes before the callback runs.
            int level = Level;

            PlayerResources upgradeCost = null;

            // The cost is computed only outside carrier state, where it feeds the statistic event;
            // carrier upgrades send no statistic.
            if (!GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                if (instantly)
                {
                    upgradeCost = GetInstantUpgradeCost();
                }
                else
                {
                    upgradeCost = PlayerResources.Create(LevelDef.upgrade.cost);
                    PlayerResources deficitResources;
                    if (!_dataCenter.PlayerModel.Resources.IsEnough(upgradeCost, out deficitResources))
                    {
                        // The missing part is swapped for its converted price: a cost of 100 wood
                        // with 70 owned gives a deficit of 30, so the recorded cost is 70 wood
                        // plus the converted price of 30 wood.
                        upgradeCost = upgradeCost - deficitResources + PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData(), "building"));
                    }
                }
            }

            _mapItemLocation.StartMapItemUpgrade(ItemId, instantly, spendReal, () =>
                {
                    BuildingUpgradeEvent statEvent;
                    if (!GameStateTools.IsCarrier(GameStateManager.GameState) && StatisticSystem.TryCreateEvent(out statEvent))
                    {
                        statEvent.BuildingName = DefId;
                        statEvent.MarketType = Def.marketType;

                        statEvent.CostProduct = upgradeCost.GetResource("product");
                        statEvent.CostBucks = upgradeCost.GetResource("bucks");
                        statEvent.CostWood = upgradeCost.GetResource("wood");
                        statEvent.CostStone = upgradeCost.GetResource("stone");
                        statEvent.CostIron = upgradeCost.GetResource("iron");
                        statEvent.CostReal = upgradeCost.GetResource("real");

                        // Instant upgrades record 0; otherwise the duration is divided by 1000, so
                        // 90000 becomes 90.
                        statEvent.UpgradeTime = instantly ? 0 : (int)(LevelDef.upgrade.duration / 1000.0);

                        statEvent.CurrentBuildingCount = _dataCenter.MapModel.GetMapItemsCountByType(Def.type);
                        statEvent.MaxBuildingCount = _dataCenter.MapModel.GetMapItemsLimit(Def.type);

                        statEvent.BuildingLevel = level + 1;

                        StatisticSystem.SendEvent(statEvent);
                    }
                    if (callback != null)
                    {
                        callback();
                    }
                });
        }

        public bool IsExpired()
        {
            // Only expiring definitions can expire: the state is already "expired", or the item is
            // idle and the current time has reached State.endTime.
            return MapItemDef.expireDuration != null 
                && (State.stateId == "expired" || (State.stateId == "idle" && _sharedLogic.TimeProvider.GetTime() >= State.endTime));
            
        }

        protected MapItemStatModifier _statModifier
        {
            // Read from MapModel on every access rather than stored in this model.
            get { return _dataCenter.MapModel.StatModifier; }
        }


        public int GetBaseHealth()
        {
            // The product is truncated by the int cast, for example health 333 with modifier 1.5
            // gives 499.
            return (int)(MapItemLevelDef.health * _statModifier.HealthModifier);
        }
    }
}
