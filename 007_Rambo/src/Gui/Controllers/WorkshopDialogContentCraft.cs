/*
 * Builds and runs the craft tab of a workshop dialog. Init creates one item per crafting
 * blueprint, keyed by blueprint id, and orders them as available special materials, then other
 * available recipes, then unavailable ones. It subscribes to the workshop model's state event,
 * which refreshes the active item and every item's availability. A one-second coroutine keeps the
 * speed-up price current while crafting. Item button events turn into craft, collect or speed-up
 * calls on the workshop model, and Dispose undoes Init so it can run again.
 */
using Elravan.Locale;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Gui.Controllers.Clans;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers {
    public class WorkshopDialogContentCraft : MonoBehaviour {

        [SerializeField] private WorkshopDialogItem _itemPrefab;

        [SerializeField] private RectTransform _itemsContainer;
        [SerializeField] private ScrollRect scroll;

        /// <summary>
        /// Duration handed to MoveAnimated when ScrollToRecipeItem animates the container.
        /// </summary>
        [SerializeField] private float _scrollToRecipeAnimationTime = 0.18f;

        /// <summary>
        /// Seconds between speed-up price refreshes in OnCrafting.
        /// </summary>
        private const float _craftingTick = 1;
        /// <summary>
        /// Set by Init and cleared by Dispose. A second Init without a Dispose in between does
        /// nothing, and a Dispose before Init does nothing.
        /// </summary>
        private bool _inited = false;
        /// <summary>
        /// Null before Init and after Dispose; OnWorkshopStateIdChanged checks for that because the
        /// model event can arrive at any time.
        /// </summary>
        private Dictionary<string, WorkshopDialogItem> _items;
        /// <summary>
        /// Result consumable ids of the blueprints that got an item, so IsRecipeForElementAvailable
        /// answers only for recipes shown in this list.
        /// </summary>
        private HashSet<string> _recipies;
        private WorkshopModel _workshopModel;
        /// <summary>
        /// Written on each click of an available craft button, and read later by StartCrafting when
        /// the spend tool's callback runs.
        /// </summary>
        private string _selectedBlueprintItemId;
        private MovementAnimation _scrollAnimationHelper;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private ITransitionService _transitionService;

        public void Init(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager,
            ITransitionService transitionService, WorkshopModel workshopModel, string scrollToMaterial = null) {

            // Returning here keeps the state handler from being subscribed twice and keeps items
            // from being instantiated twice.
            if (_inited)
            { return; }

            _inited = true;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _logic = logic;
            _transitionService = transitionService;
            _workshopModel = workshopModel;
            // Removed again in Dispose; until then every state change goes through
            // OnWorkshopStateIdChanged.
            _workshopModel.WorkshopStateChanged += OnWorkshopStateIdChanged;
            _scrollAnimationHelper = new MovementAnimation(this);

            var selfAvailableRecipes = new List<WorkshopDialogItem>();

            _items = new Dictionary<string, WorkshopDialogItem>();
            _recipies = new HashSet<string>();

            // The first key comes from GetBlueprintOrderIndex (0, 1 or 2). Ties are broken by the
            // restriction value for this workshop's def id, or 0 when there is no restriction.
            // OrderBy is stable, so equal keys keep dictionary order. Example: two unavailable
            // blueprints with values 3 and 1 show the 1 first.
            var sortedBlueprints = _logic.Defs.craftBlueprints
                .OrderBy(z => GetBlueprintOrderIndex(z.Value))
                .ThenBy(z => z.Value.restriction != null ? z.Value.restriction.mapItems[_workshopModel.DefId] : 0);

            foreach (var kv in sortedBlueprints) {
                
                var blueprintDefId = kv.Key;
                var blueprintDef = kv.Value;

                // Zero means this workshop level allows the blueprint, one means it is shown with
                // a not-available label, and more than one leaves it out of the list.
                var requiredUpgradeCount = workshopModel.GetRequiredUpgradeCountForBlueprint(blueprintDef);
                if (requiredUpgradeCount > 1) {
                    continue;
                }

                var heroBoostConsumableDef = _logic.Defs.heroBoostConsumables[blueprintDef.resultConsumable];
                var specialMaterial = _logic.Defs.heroBoostConsumables[blueprintDef.resultConsumable].IsSpecialMatirial();
                var isAvailable = IsAvailable(blueprintDef);

                // The blueprint that is crafting right now counts as available even when
                // IsAvailable says no, for example after the clan war it needs has ended, so the
                // item still shows its progress and finish controls.
                if (!string.IsNullOrEmpty(_workshopModel.ActiveBlueprintId) && kv.Key == _workshopModel.ActiveBlueprintId
                    && _workshopModel.State.IsCrafting()) { 
                    isAvailable = true;
                }

                var item = _itemPrefab.gameObject.InstantiateInParent<WorkshopDialogItem>(_itemsContainer, false);
                // Whether the player can pay the blueprint's cost is checked once, at build time.
                item.Init(kv.Key, blueprintDef, GetMaterialEntries(blueprintDef.requiredConsumables), heroBoostConsumableDef,
                    _dataCenter.PlayerModel.IsResourcesEnough(PlayerResources.Create(blueprintDef.cost)), isAvailable, _workshopModel.State.stateId, specialMaterial);

                item.CraftButtonClicked += OnCraftButtonClicked;
                item.FinishButtonClicked += OnFinishButtonClicked;
                if (requiredUpgradeCount > 0 && blueprintDef.restriction != null) {
                    item.SetNotAvailableLabel(blueprintDef.restriction.mapItems[_workshopModel.DefId]);
                }
                // Keys come from the blueprint dictionary, so Add never meets a duplicate.
                _items.Add(kv.Key, item);
                _recipies.Add(blueprintDef.resultConsumable);
                // Only items whose result is a special material take part in the reordering pass
                // below.
                if (specialMaterial == HeroBoostConsumableDefExtension.SpecialMatirials.None) continue;
                selfAvailableRecipes.Add(item);
            }

            // Moves special-material items to the top of the list when their event is running or
            // the workshop is crafting that event's consumable. Each move puts the item first, so
            // the last one moved ends up above the earlier ones.
            foreach (var selfRecipe in selfAvailableRecipes) {
                var isCrafting = !string.IsNullOrEmpty(_workshopModel.ActiveBlueprintId) &&
                               _workshopModel.State.IsCrafting();
                // When nothing is crafting, the isCrafting checks below are false, so this value
                // is never compared.
                var craftingConsumableId = isCrafting ? _logic.Defs.craftBlueprints[_workshopModel.ActiveBlueprintId].resultConsumable : string.Empty;

                // && binds tighter than ||, so this is (clan exists and is at war) or (crafting
                // the clan war consumable). Example: no clan, but crafting the war consumable,
                // gives true.
                var isCraftingClanWarMaterial = _logic.Clan != null &&
                                               _logic.Clan.war != null || isCrafting && _logic.Queries.GetClanConsumableDefId() == craftingConsumableId;

                var isCraftingClanHhMaterial = _logic.Clan != null &&
                                               _dataCenter.HeadhuntingModel.IsActive(_logic.Clan) ||
                                               isCrafting && _logic.Queries.GetClanHhConsumableDefId() ==
                                               craftingConsumableId;

                if (isCraftingClanWarMaterial && selfRecipe.IsClanWarMaterial ||
                    isCraftingClanHhMaterial && selfRecipe.IsClanHhMaterial)
                    selfRecipe.gameObject.transform.SetAsFirstSibling();
            }
        
            // Only Init starts the price tick; OnCrafting ends the chain itself once the state is
            // no longer crafting.
            StartCoroutine(OnCrafting());
            UpdateCost();
            // Brings item states in line with the workshop state that existed before this dialog
            // subscribed.
            UpdateActiveItemState(_workshopModel.State.stateId);
            if (!string.IsNullOrEmpty(scrollToMaterial)) {
                // Scrolling is delayed so it reads item positions only after the frame in which
                // they were created.
                StartCoroutine(OnListDrown(scrollToMaterial));
            }
        }

        /// <summary>
        /// Sort key: 2 for unavailable, 0 for available special materials, 1 for any other
        /// available blueprint.
        /// </summary>
        private int GetBlueprintOrderIndex(CraftBlueprintDef def) {
            if (!IsAvailable(def)) { return 2; }
            
            var specialMaterial = _logic.Defs.heroBoostConsumables[def.resultConsumable].IsSpecialMatirial();
            return specialMaterial != HeroBoostConsumableDefExtension.SpecialMatirials.None ? 0 : 1;
        }

        /// <summary>
        /// A blueprint needs zero required upgrades, plus one event condition picked by consumable
        /// kind: clan war, clan headhunting or the nightmare chain, checked in that order. Other
        /// kinds need only the upgrade check.
        /// </summary>
        private bool IsAvailable(CraftBlueprintDef def) {
            var requiredUpgradeCount = _workshopModel.GetRequiredUpgradeCountForBlueprint(def);
            var isAvailable = requiredUpgradeCount == 0;

            var heroBoostConsumable = _logic.Defs.heroBoostConsumables[def.resultConsumable];
            
            if (heroBoostConsumable.IsClanMaterial()) {
                isAvailable = isAvailable && _logic.Clan != null && _logic.Clan.war != null;
            }
            else if (heroBoostConsumable.IsClanHhConsumable()) {
                var isClanHhAvailable = _logic.Clan != null && _dataCenter.HeadhuntingModel.IsActive(_logic.Clan);
                isAvailable = isAvailable && isClanHhAvailable;
            }
            else if (heroBoostConsumable.IsNightmareConsumable())
            {
                isAvailable = isAvailable && _logic.Queries.NpcChain.CanCraftNightmareConsumable();
            }

            return isAvailable;
        }

        private IEnumerator OnListDrown(string scrollToMaterial) {
            yield return new WaitForEndOfFrame();
            ScrollToRecipeItem(scrollToMaterial, true);
        }

        /// <summary>
        /// Refreshes the price every tick and restarts itself only while the state id is
        /// "crafting". Any other state ends it for the life of this Init.
        /// </summary>
        private IEnumerator OnCrafting() {
            yield return new WaitForSeconds(_craftingTick);
            if (_workshopModel.State.stateId == "crafting") {
                UpdateCost();
                StartCoroutine(OnCrafting());
            }
        }

        /// <summary>
        /// Returns the key of the first open cell, in enumeration order, that has an npc map id and
        /// a battle reward listing the consumable. Returns null for a null or empty id, or when no
        /// cell matches.
        /// </summary>
        public string FindBaseMaterialCell(string consumableId) {
            if (string.IsNullOrEmpty(consumableId)) { return null; }
            
            var cells = _logic.Data.self.globalMap.openCells;
            foreach(var cell in cells) {
                if(cell.Value.npcMapId != null && cell.Value.battleReward != null
                    && cell.Value.battleReward.consumables != null
                    && cell.Value.battleReward.consumables.Any(c => c.id == consumableId)) {
                    return cell.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing without a speed-up cost, without an active blueprint, or when that
        /// blueprint has no item, for example one skipped in Init for needing more than one
        /// upgrade.
        /// </summary>
        private void UpdateCost() {
            if (_workshopModel.SpeedUpCost == null) { return; }
            if (string.IsNullOrEmpty(_workshopModel.ActiveBlueprintId)) { return; }
            if (!_items.ContainsKey(_workshopModel.ActiveBlueprintId)) { return; }
            _items[_workshopModel.ActiveBlueprintId].UpdateSpeedUpPrice(_workshopModel);
        }

        private void UpdateItemsAvailability() {
            foreach(var kv in _items) {
                var defId = kv.Key;

                // Merges personal stock with the player's clan member stock. On a key present in
                // both, Last keeps the clan value. Example: personal {x:2} and clan {x:5} give
                // x:5. The first Concat, with an empty dictionary, only copies personal stock.
                var consumables = new Dictionary<string, int>();
                if (_dataCenter.Data.self.heroBoostConsumables != null) {
                    consumables = _dataCenter.Data.self.heroBoostConsumables.Concat(consumables)
                    .ToLookup(x => x.Key, x => x.Value).ToDictionary(group => group.Key, group => group.Last());
                }
                if(_logic.Clan != null && _logic.Clan.members.ContainsKey(_logic.Data.self.userId) &&
                   _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables != null) {
                    consumables = consumables.Concat(_logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables)
                    .ToLookup(x => x.Key, x => x.Value).ToDictionary(group => group.Key, group => group.Last());
                }
                var blueprintDefId = _logic.Defs.craftBlueprints[defId].resultConsumable;
                var heroBoostConsumable = _logic.Defs.heroBoostConsumables[blueprintDefId];

                // Nightmare items are not flagged as restricted here; only the clan war and
                // headhunting conditions are passed to items.
                var isWarRestricted = heroBoostConsumable.IsClanMaterial() && (_logic.Clan == null || _logic.Clan.war == null);
                var isHhRestricted = heroBoostConsumable.IsClanHhConsumable() && (_logic.Clan == null || !_dataCenter.HeadhuntingModel.IsActive(_logic.Clan));
                var isRestricted = isWarRestricted || isHhRestricted;

                _items[defId].UpdateAvailability(consumables, _workshopModel.State.stateId, isRestricted);
            }
        }

        private void OnDestroy() {
            // Made by Init only: a content never shown (the dialog opened on its abilities tab) has none.
            _scrollAnimationHelper?.Dispose();
            _scrollAnimationHelper = null;
        }

        /// <summary>
        /// Only CraftAvailable items reach the spend flow. The callback checks the event conditions
        /// again when it runs and shows the warning instead of crafting if any has lapsed.
        /// </summary>
        private void OnCraftButtonClicked(WorkshopDialogItem item) {
            if (item.CraftItemState == WorkshopDialogItem.CraftItemStates.CraftAvailable) {
                _selectedBlueprintItemId = item.BlueprintId;
                var requairedResources = PlayerResources.Create(_logic.Defs.craftBlueprints[_selectedBlueprintItemId].cost);
                ResourceSpendTool.Process(requairedResources, _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
                    _dataCenter.PlayerModel.Resources, (enough, builders) => {

                    // Each flag is true for items not tied to that event, so only the item's own
                    // event can block it.
                    var isWarTimeShown = !item.IsClanWarMaterial || _logic.Clan != null && _logic.Clan.war != null;
                    var isClanHhTimeShown = !item.IsClanHhMaterial || _logic.Clan != null && _dataCenter.HeadhuntingModel.IsActive(_logic.Clan);
                    var isNightmareTimeShown = !item.IsNightmareMaterial || _logic.Queries.NpcChain.CanCraftNightmareConsumable();

                    if (!isWarTimeShown || !isClanHhTimeShown || !isNightmareTimeShown)
                    {
                        SetWarning(item);
                        return;
                    }
                    
                    StartCrafting(enough, builders);
                    // The dialog is asked to close only after the craft request has been made.
                    if (Close != null) { Close(); }

                }, Close, new MaterialSpendTool(_logic.Defs.craftBlueprints[_selectedBlueprintItemId].requiredConsumables, _logic));
            } else {
                SetWarning(item);
            }
        }

        /// <summary>
        /// A finished craft is collected; any other state on this button means a speed-up request.
        /// </summary>
        private void OnFinishButtonClicked(WorkshopDialogItem item) {
            if (item.CraftItemState == WorkshopDialogItem.CraftItemStates.Done) {
                _workshopModel.TryCollect(_guiManager);
            }
            else {
                OnSpeedUpClicked(item);
            }
        }

        /// <summary>
        /// The first matching case wins, so workshop busy and missing materials take priority over
        /// event messages.
        /// </summary>
        private void SetWarning(WorkshopDialogItem item) {
            LocalizedString warning = null;
            if (item.CraftItemState == WorkshopDialogItem.CraftItemStates.CraftUnavailableWorkshopBusy)
                warning = LocaleDictionary.WorkshopLocale.WorkshopWarningInProgress.Value;
            else if (item.CraftItemState == WorkshopDialogItem.CraftItemStates.CraftUnavailableNotEnoughConsumables)
                warning = LocaleDictionary.WorkshopLocale.NotEnoughMaterial.Value;
            else if (item.IsClanWarMaterial)
                warning = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringClanWar.Value;
            else if (item.IsClanHhMaterial)
                warning = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringClanHh.Value;
            else if (item.IsNightmareMaterial)
                warning = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringNightmareNpcChain.Value;
            
            _guiManager.ShowAlert(warning);
        }

        public void OnSpeedUpClicked(WorkshopDialogItem item) {
            // Close is handed to the model together with the GUI manager; the clicked item is not
            // used.
            _workshopModel.TrySpeedup(_guiManager, Close);
        }

        private void StartCrafting(bool enough, bool builders) {
            // The enough flag comes from the spend tool's callback; builders is not used.
            _workshopModel.Craft(_selectedBlueprintItemId, enough);
        }

        /// <summary>
        /// With an active blueprint that has an item, only that item gets the state and timings.
        /// Otherwise every item except CraftAvailable and ClanMaterialCraftUnavailable is reset to
        /// idle with zero times.
        /// </summary>
        private void UpdateActiveItemState(string state) {
            if(!string.IsNullOrEmpty(_workshopModel.ActiveBlueprintId) && _items.ContainsKey(_workshopModel.ActiveBlueprintId)) {
                _items[_workshopModel.ActiveBlueprintId].UpdateItemState(state, _workshopModel.GetDurationStateTime(), _workshopModel.GetElapsedStateTime());
            }
            else {
                foreach(var kv in _items) {
                    if ((kv.Value.CraftItemState != WorkshopDialogItem.CraftItemStates.CraftAvailable) && kv.Value.CraftItemState != WorkshopDialogItem.CraftItemStates.ClanMaterialCraftUnavailable) {
                        kv.Value.UpdateItemState("idle", 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Item state is updated before availability, and both are skipped once Dispose has cleared
        /// the items.
        /// </summary>
        public void OnWorkshopStateIdChanged(string state) {
            if(_items == null) { return; }
            UpdateActiveItemState(state);
            UpdateItemsAvailability();
        }

        public void GoToClanwarMap() {
            
            // Close is raised before the other dialogs are closed and the clan map opens.
            if (Close != null) { Close(); }
            
            _guiManager.CloseAllDialogs();
            GameStateManager.OpenClanGlobalMap();
        }

        public void GoToClanHhMaterialReceiveScreen() {
            
            if (Close != null) { Close(); }
            
            _guiManager.CloseAllDialogs();
            var dialog = _guiManager.ShowDialog<ClanInfoDialog>();
            // Opens the clan info dialog on its headhunting tab.
            dialog.Init(_logic.Clan, null, ClanInfoDialog.Tab.HeadHunting);
        }

        public void GoToNightmareNpcChain()
        {
            // Shows the same text SetWarning uses for nightmare items instead of transitioning.
            if (!_logic.Queries.NpcChain.CanCraftNightmareConsumable())
            {
                var alertText = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringNightmareNpcChain.Value;
                _guiManager.ShowAlert(alertText);
                return;
            }

            _transitionService.TryGoToNightmareNpcChainGlobalMap();
        }

        public void GoToBaseMaterialMapItem(string materialId) {
            
            if (Close != null) { Close(); }
            
            _guiManager.CloseAllDialogs();
            // The camera moves only when an open cell rewards the material; otherwise the map
            // opens at its current view.
            GameStateManager.OpenGlobalMap();
            
            var cell = FindBaseMaterialCell(materialId);
            if (!string.IsNullOrEmpty(cell)) {
                CameraManager.Instance.SetLookPoint(_dataCenter.GlobalMapView.GetCellPosition(cell));
            }
        }

        public void ScrollToRecipeItem(string consumableId, bool animated = true) {
            // Takes the first item whose result matches; with no match, nothing scrolls.
            var item = _items.Values.FirstOrDefault(z => z.ResultConsumableId == consumableId);

            if (item != null) {
                // Offset is the item's distance from the top minus one and a half item heights,
                // clamped at 0. Example: anchored y -600 and height 200 give 600 - 300 = 300.
                // Anchored y -200 gives -100, which becomes 0.
                float verticalPos = -item.gameObject.RectTransform().anchoredPosition.y
                    - item.RectTransform().rect.height * 1.5f;

                var targetPos = new Vector3(_itemsContainer.anchoredPosition.x, verticalPos < 0 ? 0 : verticalPos, 0);
                if (!animated) {
                    SetCurrentLookPoint(targetPos);
                } else {
                    _scrollAnimationHelper.MoveAnimated(_itemsContainer.anchoredPosition, targetPos,
                        _scrollToRecipeAnimationTime, SetCurrentLookPoint, true);
                }
            }
        }

        private void SetCurrentLookPoint(Vector3 targetPos) {
            // Moves the content container directly; the ScrollRect is not used for this.
            _itemsContainer.anchoredPosition = targetPos;
        }

        public void StopScrollAnimation() {
            // Stops a move started by ScrollToRecipeItem.
            _scrollAnimationHelper.StopAnimation();
        }

        public bool IsRecipeForElementAvailable(string consumableId) {
            // True only for result consumables of blueprints that got an item in the last Init.
            return _recipies.Contains(consumableId);
        }

        public bool IsBaseMaterial(string consumableId) {
            // Anything the shared queries say cannot be crafted counts as a base material.
            return !_logic.Queries.IsCraftable(consumableId);
        }

        private List<ConsumableEntry> GetMaterialEntries(Dictionary<string, int> consumables) {
            // Builds one entry per required consumable. The available count comes from personal
            // stock, or 0 when absent.
            var entries = new List<ConsumableEntry>();
            var defs = _logic.Defs.heroBoostConsumables;
            foreach (var c in consumables) {
                var result = new ConsumableEntry() {
                    DefId = c.Key,
                    IconId = defs[c.Key].icon,
                    AvailableCount = (_dataCenter.Data.self.heroBoostConsumables != null && _dataCenter.Data.self.heroBoostConsumables.ContainsKey(c.Key)) ? _dataCenter.Data.self.heroBoostConsumables[c.Key] : 0,
                    RequairedCount = c.Value
                };

                // For clan materials, personal stock is replaced by the player's clan member stock
                // when that key exists there.
                var consumable = _logic.Defs.heroBoostConsumables[c.Key];
                if (consumable.IsClanMaterial()) {
                    // Indexes members by the player's id only after checking the key, like the
                    // refresh above.
                    if (_logic.Clan != null && _logic.Clan.members.ContainsKey(_logic.Data.self.userId)
                        && _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables != null
                        && _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables.ContainsKey(c.Key)) {
                        result.AvailableCount = _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables[c.Key];
                    }
                }
                entries.Add(result);
            }
            return entries;
        }

        public void Dispose() {

            // Only an Init that is still active is undone, so a repeated Dispose does nothing.
            if (!_inited) { return; }
            _inited = false;
            _workshopModel.WorkshopStateChanged -= OnWorkshopStateIdChanged;
            // Ends both the price tick and any pending delayed scroll.
            StopAllCoroutines();
            if (_items != null) {
                foreach(var kv in _items) {
                    Destroy(kv.Value.gameObject);
                }
                _items.Clear();
                _items = null;
            }
            if (_recipies != null)
            {
                _recipies.Clear();
                _recipies = null;
            }

            // Drops every Close subscriber, so a later Init starts with no listeners.
            this.Close = null;
        }

        public void LockScroll(bool locked)
        {
            // Disabling the ScrollRect stops user scrolling; ScrollToRecipeItem still moves the
            // container directly.
            scroll.enabled = !locked;
        }

        /// <summary>
        /// Raised after a craft starts and before navigating away; every raise checks it for null
        /// first.
        /// </summary>
        public event Action Close;
    }
}
