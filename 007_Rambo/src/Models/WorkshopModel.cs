/*
 * Workshop map item model that tracks the active crafting blueprint and the speed-up and collect
 * actions for a craft. It also caches whether any recipe can be crafted from the player's own and
 * clan hero boost consumables. The constructor subscribes to workshop, personal consumable, clan
 * member, clan war and clan-change events. Consumable and war handlers recompute the cached recipe
 * flag and raise AvailableConsumablesChanged, while the clan handlers keep item-level
 * subscriptions current. Server actions go through _sharedLogic.ServerCommands, and the crafting
 * timer lives in a CraftingStrategy that InitSpecialStateStrategy builds for the "crafting" state.
 * Dispose removes the subscriptions the constructor made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Utils;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using QueryAPI = lanvetor.QueryAPI;

namespace Rambo.Models
{
    public class WorkshopModel : MapItemModel<WorkshopDef, MapItemLevelDef>, INewItemsContainable
    {
        public event Action<string> WorkshopStateChanged;
        public event Action AvailableConsumablesChanged;
        
        private Workshop _workshop;
        /// <summary>
        /// Holds a crafting state that InitSpecialStateStrategy received while _workshop was still
        /// null, so the constructor can build the strategy afterwards.
        /// </summary>
        private MapItemState _statetemp;
        /// <summary>
        /// Icon key of the active blueprint's result consumable. OnBlueprintChanged fills it, or
        /// ResultConsumableIconId fills it lazily.
        /// </summary>
        private string _finishedBlueprintSpriteKey;
        /// <summary>
        /// Cached result of UpdateAnyRecipeWasAvailableToCraftValue, exposed as AnyRepiceAvailable.
        /// </summary>
        private bool _anyRecipeAvailable = false;

        public WorkshopModel(Workshop item, WorkshopDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            _workshop = item;
            StateChanged += OnStateChanged;
            _workshop.blueprintIdChanged += OnBlueprintChanged;
            // This fires when the personal consumables dictionary is replaced, and the handler
            // attaches ItemChanged to the new dictionary.
            _sharedLogic.Data.self.heroBoostConsumablesChanged += OnHeroBoostConsumablesChanged;

            if (_sharedLogic.Data.self.heroBoostConsumables != null)
            {
                _sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
            }

            var userId = _sharedLogic.Data.self.userId;

            // Clan subscriptions are made only when the player is listed among the clan's members.
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.members.ContainsKey(userId))
            {
                _sharedLogic.Clan.members[userId].clanHeroBoostConsumablesChanged += OnClanHeroBoostConsumablesChanged;
                _sharedLogic.Clan.warChanged += OnClanWarChanged;
            }

            // Called directly so that ItemChanged is attached to the clan member's consumables if
            // they already exist.
            OnClanHeroBoostConsumablesChanged();

            // InitSpecialStateStrategy stores the state here when it runs while _workshop is null.
            // Replaying it now gives the crafting state its CraftingStrategy.
            if (_statetemp != null)
            {
                InitSpecialStateStrategy(_statetemp);
            }

            UpdateAnyRecipeWasAvailableToCraftValue();

            _sharedLogic.ClanChanged += OnClanChanged;
            // Runs once now, so a clan-material craft left without a clan is checked immediately
            // rather than only on the next clan change.
            OnClanChanged();
        }

        /// <summary>
        /// Asks the sales model on every access, so the discount members reflect the current active
        /// craft sale. Null means there is no sale.
        /// </summary>
        private SaleData SaleData => _dataCenter.SalesModel.GetActiveCraftSale();
        
        /// <summary>
        /// Действует ли скидка на ускорение крафта
        /// </summary>
        public bool IsSpeedUpDiscountAvailable => SaleData != null;

        /// <summary>
        /// Скидка на ускорение крафта
        /// </summary>
        public int SpeedUpDiscount => SaleData?.type.craft.discount ?? 0;
        
        /// <summary>
        /// Текущий ID рецепта
        /// </summary>
        public string ActiveBlueprintId => _workshop.blueprintId;

        /// <summary>
        /// Доступен ли хотя бы один из рецептов для крафта
        /// </summary>
        public bool AnyRepiceAvailable => _anyRecipeAvailable;

        /// <summary>
        /// Merges the player's and the clan member's hero boost consumables into one table. It then
        /// scans the blueprints whose restriction is satisfied and stops at the first one whose
        /// result type is craftable and whose required consumables are all present in at least the
        /// required count. With no materials at all the flag stays false. Example: a blueprint
        /// requiring {x: 3} fails with x = 2 and passes with x = 3 if its type is allowed.
        /// </summary>
        private void UpdateAnyRecipeWasAvailableToCraftValue()
        {
            var materials = new Dictionary<string, int>();
            
            if (_dataCenter.Data.self.heroBoostConsumables != null)
            {
                materials.AddAllKVPFrom(_dataCenter.Data.self.heroBoostConsumables);
            }
            
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.members[_sharedLogic.Data.self.userId].clanHeroBoostConsumables != null)
            {
                materials.AddAllKVPFrom(_sharedLogic.Clan.members[_sharedLogic.Data.self.userId].clanHeroBoostConsumables);
            }
            
            _anyRecipeAvailable = false;

            if (materials.Count <= 0)
            {
                return;
            }
            
            foreach (var pair in _dataCenter.Defs.craftBlueprints)
            {
                if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(pair.Value.restriction))
                {
                    // Each satisfied blueprint starts from its material-type check, and the inner
                    // loop can only turn the flag false. The flag ends true only when the break
                    // fires, so a full pass without a break leaves it false.
                    _anyRecipeAvailable = IsMaterialTypeCraftAvailable(pair.Key);
                
                    foreach (var blueprint in pair.Value.requiredConsumables)
                    {
                        if (!materials.ContainsKey(blueprint.Key) || materials[blueprint.Key] < blueprint.Value)
                        {
                            _anyRecipeAvailable = false;
                        }
                    }

                    if (_anyRecipeAvailable)
                    {
                        break;
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Получить уровень улучшения мастерской, на котором открывается улучшение способностей
        /// </summary>
        public int GetAbilitiesTabUnlockLevel()
        {
            // Returns the level that this workshop's def id maps to in the tab unlock restriction.
            // It returns 0 when the restriction has no map items or does not list this def.
            var restriction = _sharedLogic.Defs.workshopAbilitiesUpgradeSettings.tabUnlockRestriction;

            var upgradeLevel = 0;

            if (restriction.mapItems != null && restriction.mapItems.ContainsKey(_workshop.defId))
            {
                upgradeLevel = restriction.mapItems[_workshop.defId];
            }

            return upgradeLevel;
        }

        /// <summary>
        /// Non-clan result consumables are always craftable here. Clan materials need the player to
        /// be in a clan whose war is non-null.
        /// </summary>
        private bool IsMaterialTypeCraftAvailable(string blueprintId)
        {
            var blueprint = _sharedLogic.Defs.craftBlueprints[blueprintId];
            var heroBoostDef = _sharedLogic.Defs.heroBoostConsumables[blueprint.resultConsumable];
            var isClanMaterial = heroBoostDef.IsClanMaterial();
            return !isClanMaterial || (_sharedLogic.Clan != null && _sharedLogic.Clan.war != null);
        }
        
        public PlayerResources SpeedUpCost
        {
            get
            {
                // Null when no ticking state strategy is set.
                return _tickingStateStrategy?.GetSpeedUpCost();
            }
        }
        
        public int SpeedUpPrice 
        {
            get
            {
                // Returns the "real" entry of the cost for the strategy's remaining time, or 0
                // when there is no strategy.
                if (_tickingStateStrategy == null)
                    return 0;
                var remainingTime = _tickingStateStrategy.GetRemainingTime();
                return _tickingStateStrategy.GetSpeedUpCostByTime(remainingTime)["real"];
            }
        }

        public int DiscountedSpeedUpPrice
        {
            get
            {
                // Returns the value of the first entry of the strategy's GetSpeedUpCost result, or
                // 0 without a strategy. Unlike SpeedUpPrice, it does not look up a named entry.
                return _tickingStateStrategy != null ? _tickingStateStrategy.GetSpeedUpCost().First().Value : 0;
            }
        }

        /// <summary>
        /// The default argument lets the constructor call this without clan data.
        /// </summary>
        private void OnClanChanged(ClanData data = null)
        {
            if (!string.IsNullOrEmpty(_workshop.blueprintId))
            {
                var blueprint = _sharedLogic.Defs.craftBlueprints[_workshop.blueprintId];
                var heroBoostDef = _sharedLogic.Defs.heroBoostConsumables[blueprint.resultConsumable];
                
                // Aborts only when the running craft produces a clan material, the player has no
                // clan, and this map is the player's primary owned map.
                if (heroBoostDef.IsClanMaterial() && _workshop.state.stateId == "crafting" && _sharedLogic.Clan == null &&
                    _dataCenter.MapModel.IsPrimaryOwnedMap())
                {
                    //Скидывать крафт в этом случае должен только основной владелец карты
                    _tickingStateStrategy.Abort();
                }
            }

            // Removing the handler before adding it keeps exactly one handler on the current clan
            // member, so repeated clan changes do not stack subscriptions.
            if (_sharedLogic.Clan != null)
            {

                _sharedLogic.Clan.members[_sharedLogic.Data.self.userId]
                    .clanHeroBoostConsumablesChanged -= OnClanHeroBoostConsumablesChanged;
                _sharedLogic.Clan.members[_sharedLogic.Data.self.userId]
                    .clanHeroBoostConsumablesChanged += OnClanHeroBoostConsumablesChanged;
                
            }
        }
        

        private void OnHeroBoostConsumablesChanged(Dictionary<string, int> dic)
        {
            // Attaches item-level change tracking to the replacement personal consumables
            // dictionary.
            _sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
        }
        
        private void OnClanHeroBoostConsumablesChanged(Dictionary<string, int> dic = null)
        {
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.members[_sharedLogic.Data.self.userId].clanHeroBoostConsumables != null)
            {
                // Removing before adding ensures the clan dictionary carries this handler once,
                // even when this runs repeatedly.
                _sharedLogic.Clan.members[_sharedLogic.Data.self.userId].clanHeroBoostConsumables.ItemChanged -= OnHeroBoostConsumableChanged;
                _sharedLogic.Clan.members[_sharedLogic.Data.self.userId].clanHeroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
            }
        }

        /// <summary>
        /// A war change can flip IsMaterialTypeCraftAvailable for clan materials, so availability
        /// is recomputed.
        /// </summary>
        private void OnClanWarChanged(ClanWarData clanWarData)
        {
            OnHeroBoostConsumableChanged();
        }
        
        /// <summary>
        /// The optional parameters let this serve both as an ItemChanged handler and as a
        /// parameterless call. The arguments are ignored; the whole flag is recomputed before
        /// listeners are notified.
        /// </summary>
        private void OnHeroBoostConsumableChanged(string id = null, int? value = null)
        {
            UpdateAnyRecipeWasAvailableToCraftValue();
            
            AvailableConsumablesChanged?.Invoke();
        }

        public bool SpeedUpDiscountAvailable(string blueprint)
        {
            var saleData = SaleData;
            // True only when an active craft sale exists and lists this blueprint id.
            return saleData != null && saleData.type.craft.blueprints.Contains(blueprint);
        }

        public bool ActiveBlueprintSpeedUpDiscountAvailable()
        {
            return SpeedUpDiscountAvailable(ActiveBlueprintId);
        }
        
        public void Craft(string blueprintId, bool enough)
        {
            // The third argument is the negation of enough, so passing enough = false sends true.
            _sharedLogic.ServerCommands.StartCraft(ItemId, blueprintId, !enough);
        }

        public string ResultConsumableIconId()
        {
            // Lazily fills the icon key from the current blueprint. If no blueprint is set, the
            // key stays empty and is returned as it is.
            if (String.IsNullOrEmpty(_finishedBlueprintSpriteKey))
                OnBlueprintChanged(_workshop.blueprintId);
            
            return _finishedBlueprintSpriteKey;
        }
        protected override void InitSpecialStateStrategy(MapItemState mapItemState)
        {
            // Only the "crafting" state builds a strategy here. Its duration comes from the active
            // blueprint's def, cast to long.
            if (mapItemState.stateId == "crafting")
            {
                if (_workshop == null)
                {
                    _statetemp = mapItemState;
                    return;
                }
                var duration = _sharedLogic.Defs.craftBlueprints[_workshop.blueprintId].duration;
                _tickingStateStrategy = new CraftingStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, (long)duration);
            }
        }
        
        private void OnBlueprintChanged(string blueprintId)
        {
            // An empty id leaves the stored icon key unchanged.
            if (!string.IsNullOrEmpty(blueprintId))
            {
                var def = _sharedLogic.Defs.craftBlueprints[blueprintId];
                var heroBoost = _sharedLogic.Defs.heroBoostConsumables[def.resultConsumable];
                var icon = heroBoost.icon;
                
                _finishedBlueprintSpriteKey = icon;
            }
        }

        public void TryCollect(IGuiManager guiManager)
        {
            // The collect command is sent only while the UI is unlocked and the state is "ready".
            // The reward popup is shown right after the command is issued.
            if (!UiLockController.Locked && State.stateId == "ready")
            {
                _sharedLogic.ServerCommands.CollectCraft(ItemId, false);
                ShowBoostConsumablesRewardCollected(guiManager);

            }
        }


        public void TrySpeedup(IGuiManager guiManager, Action onShopEnteredCallback)
        {
            // Requires a ticking strategy, whose locale keys label the dialog. Confirming runs
            // SpeedUp and then shows the reward. The shop callback is attached only when a dialog
            // was actually returned.
            var keys = _tickingStateStrategy.SpeedUpLocaleKeys ;
            var parameters = new SpeedupDialogParameters (keys.Title, keys.Text,
                keys.ObjectName, SpeedUpCost, () =>
                {
                    SpeedUp();
                    ShowBoostConsumablesRewardCollected(guiManager);
                });
            var dialog = SpeedupDialog.Show(guiManager, parameters);
            if (dialog != null && onShopEnteredCallback != null)
                dialog.OnShopEntered += onShopEnteredCallback;
        }



        public override void Dispose()
        {
            _sharedLogic.ClanChanged -= OnClanChanged;
            // Setting the events to null drops all outside listeners at once.
            WorkshopStateChanged = null;
            AvailableConsumablesChanged = null;
            _workshop.blueprintIdChanged -= OnBlueprintChanged;
            _sharedLogic.Data.self.heroBoostConsumablesChanged -= OnHeroBoostConsumablesChanged;
            
            if (_sharedLogic.Data.self.heroBoostConsumables != null)
            {
                _sharedLogic.Data.self.heroBoostConsumables.ItemChanged -= OnHeroBoostConsumableChanged;
            }

            var userId = _sharedLogic.Data.self.userId;

            // Mirrors the constructor's clan subscriptions and also detaches from the member's
            // consumables dictionary, if one exists.
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.members.ContainsKey(userId))
            {
                var member = _sharedLogic.Clan.members[userId];
                member.clanHeroBoostConsumablesChanged -= OnClanHeroBoostConsumablesChanged;

                if (member.clanHeroBoostConsumables != null)
                {
                    member.clanHeroBoostConsumables.ItemChanged -= OnHeroBoostConsumableChanged;
                }
            }

            if (_sharedLogic.Clan != null)
            {
                _sharedLogic.Clan.warChanged -= OnClanWarChanged;
            }

            base.Dispose();
        }

        private void OnStateChanged(int obj)
        {
            // Forwards base state changes as the new state id string. The int argument is not
            // used.
            WorkshopStateChanged?.Invoke(State.stateId);
        }
        
        public int GetRequiredUpgradeCountForBlueprint(CraftBlueprintDef blueprint)
        {
            // Returns how many workshop levels the blueprint's restriction on this def still
            // needs, never below 0. Example: required 3 at level 1 gives 2, level 5 gives 0, and a
            // blueprint with no entry gives 0.
            var maxLevel = 0;
	        
            if (blueprint.restriction != null && blueprint.restriction.mapItems != null && blueprint.restriction.mapItems.ContainsKey(DefId))
                maxLevel = blueprint.restriction.mapItems[DefId];

            return Mathf.Max(maxLevel - _workshop.level, 0);
        }
        
        public void ShowBoostConsumablesRewardCollected(IGuiManager guiManager)
        {
            // Listeners see "idle" before the chest popup opens. The reward is one unit of the
            // active blueprint's result consumable, so ActiveBlueprintId must still be set when
            // this runs.
            WorkshopStateChanged?.Invoke("idle");
            var manager = new OpenChestManager(_sharedLogic);
	        
            string itemDefId = _sharedLogic.Defs.craftBlueprints[ActiveBlueprintId].resultConsumable;
	        
            var reward = new OpenChestResult(new CollectHeroBoostConsumableResult(itemDefId, 1));
            manager.ShowChestResult(new[] { reward });
        }

        public bool UseStateView => true;

        #region MapUpgradeView
        

        public List<NextLevelItemEntry> GetNewLevelItems()
        {
            // Builds the upgrade preview with one entry per blueprint and one per abilities
            // upgrade entry. Each entry is keyed by the workshop level that unlocks it, and the
            // list is then sorted ascending by that key.
            var availableItems = new List<KeyValuePair<int, NextLevelItemEntry>>();
            
            foreach (var pair in _sharedLogic.Defs.craftBlueprints)
            {
                var state = NextLevelItemEntry.StateType.Unavailable;
                
                var restriction = pair.Value.restriction;
                var def = _sharedLogic.Defs.heroBoostConsumables[pair.Value.resultConsumable];
                
                NextLevelItemEntry entry = null;
                
                int level = 0;
                LocalizedString text = LocalizedString.Empty;
                
                // Satisfied blueprints keep key 0 and sort to the front. Otherwise an entry is New
                // only when its level is exactly the next one. Example: at Level 3 with a required
                // 4, the entry is New and its text shows 5, because the shown number is the
                // required level plus one.
                if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction))
                {
                    state = NextLevelItemEntry.StateType.Available;
                    text = "open".Localize();
                }
                else if (restriction.mapItems != null && restriction.mapItems.ContainsKey(DefId))
                {
                    level = restriction.mapItems[DefId];
                    
                    if (level == Level + 1)
                    {
                        state = NextLevelItemEntry.StateType.New;
                    }
                    
                    text = "lvl_formatted".Localize(restriction.mapItems[DefId] + 1);
                }
                else
                {
                    // A restriction that neither passes nor names this workshop is logged, and the
                    // blueprint is still listed as Unavailable with empty text and key 0.
                    Tracer.LogError("Improper restriction: " + pair.Value.restriction);
                }
                
                entry = new NextLevelItemEntry(def.icon, 0.65f, text, state, def.name, def.desc);
                availableItems.Add(new KeyValuePair<int, NextLevelItemEntry>(level, entry));
            }

            for (int i = 0; i < _sharedLogic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length; i++)
            {
                var upgradeLevel = 0;
                var text = LocalizedString.Empty;
                var state = NextLevelItemEntry.StateType.Unavailable;

                var entry = _sharedLogic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[i];
                
                // Unlike blueprints, ability entries keep their restriction level as the sort key
                // even when already satisfied. Entries without a level for this def stay
                // Unavailable with key 0.
                if (entry.upgradeRestriction.mapItems != null && entry.upgradeRestriction.mapItems.ContainsKey(DefId))
                {
                    upgradeLevel = entry.upgradeRestriction.mapItems[DefId];
                    
                    if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(entry.upgradeRestriction))
                    {
                        state = NextLevelItemEntry.StateType.Available;
                        text = "open".Localize();
                    }
                    else
                    {
                        if (upgradeLevel == Level + 1)
                        {
                            state = NextLevelItemEntry.StateType.New;
                        }
                    
                        text = "lvl_formatted".Localize(entry.upgradeRestriction.mapItems[DefId] + 1);
                    }
                }
                
                var description = LocaleDictionary.WorkshopLocale.NewAbilityLevelDesc;
                var title = LocaleDictionary.WorkshopLocale.NewAbilityLevelName;
                var passiveAbilityEntry = new NextLevelAbilitiesUnlockEntry(null, 0.65f, text, state, title.Key, description.Key);
                // LevelUnlocked counts from 2 for the first upgrade entry.
                passiveAbilityEntry.LevelUnlocked = i + 2;
                availableItems.Add(new KeyValuePair<int, NextLevelItemEntry>(upgradeLevel, passiveAbilityEntry));
            }
            
            // List.Sort is not stable, so entries with equal keys may come out in any order.
            availableItems.Sort(CompareNextItems);

            return availableItems.Select(e => e.Value).ToList();
        }

        private int CompareNextItems(KeyValuePair<int, NextLevelItemEntry> item1, KeyValuePair<int, NextLevelItemEntry> item2)
        {
            // Orders entries ascending by unlock level.
            return item1.Key - item2.Key;
        }
        
        #endregion
    }
}
