/*
 * Levels up an ability by filling four slots with cards of one ability at one level, paying the
 * first entry of that level's upgrade cost, and sending one of two level-up commands. It fills in
 * the base class's hooks for slot count, lock message, quantity check, cost and result display,
 * and Init hands the shared GameObject over from the transform controller to this one. A card
 * taken from a hero slot arrives through ForceInsertReservedHeroAbility and is kept in
 * _heroAbilitySlotTransitData, which decides both the command DoLevelUpAbility sends and the toast
 * ShowTransferNotificationIfNeed shows. A button press passes the lock-message check, then the
 * consumable check, then a confirm dialog, and only then reaches DoLevelUpAbility, whose callback
 * OnDone refreshes the result.
 */
using UnityEngine;
using Elravan.Gui;
using Rambo.Gui.Data;
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Locales;
using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using System.Linq;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class WorkshopDialogContentAbilitiesLevelUp : WorkshopDialogContentAbilitiesActionBase
    {
        /// <summary>
        /// Set by ForceInsertReservedHeroAbility. While its AbilityItem is non-null, the level-up
        /// goes through the hero-slot command. It is cleared once the transfer toast has been
        /// shown.
        /// </summary>
        private HeroAbilitySlotTransitData _heroAbilitySlotTransitData;

        /// <summary>
        /// CheckQuantity compares owned cards against the controller's SlotsCount, so a level-up
        /// needs enough cards to fill all of these slots.
        /// </summary>
        protected override int GetSlotCount()
        {
            return 4;
        }

        protected override bool ApplyFilter 
        {
            get { return false; }
        }

        protected override bool CheckMaxLevel
        {
            get { return true; }
        }

        /// <summary>
        /// Both controllers must sit on the same GameObject, or a GetComponent call returns null
        /// and setting enabled throws. The base Init runs last, so it sees the text and the
        /// slot-selection setting already in place.
        /// </summary>
        public override void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            if (_notAvailableText != null)
            {
                _notAvailableText.text = "workshop_skills_no_cards_available_levelup".Localize();
            }
            _abilitySlotsController.ShowSlotSelection = false;
            GetComponent<WorkshopDialogContentAbilitiesTransform>().enabled = false;
            GetComponent<WorkshopDialogContentAbilitiesLevelUp>().enabled = true;
            base.Init(logic, guiManager, dataCenter);
        }

        /// <summary>
        /// This passes 1 as the last fill argument, while a card click passes 0. The transit data
        /// is stored before filling so that later clicks and removals can flag the transfer toast.
        /// </summary>
        public void ForceInsertReservedHeroAbility(HeroAbilitySlotTransitData data)
        {
            _heroAbilitySlotTransitData = data;
            _abilitySlotsController.TryToFillSlotsWithSelectedAbilityCard(data.AbilityItem.DefId, data.AbilityItem.Level, 1);
            UpdateActionButton();
            InitScrollContent(true, data);
        }

        /// <summary>
        /// A negative FilterLevel counts as level 0. The max-level test comes first, so the
        /// restriction lookup below always indexes a valid entry. For example, with 3 upgrade
        /// entries a FilterLevel of 3 yields the max warning. A null return means the action is
        /// allowed.
        /// </summary>
        protected override LocalizedString GetActionLockMessage()
        {
            int level = _abilitySlotsController.FilterLevel >= 0 ? _abilitySlotsController.FilterLevel : 0;
            if(_logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length <= level)
            {
                return LocaleDictionary.WorkshopLocale.AbilitiesLevelupMaxWarning.Value;
            }
            if(!_abilitySlotsController.AllSlotsFilled)
            {
                return LocaleDictionary.WorkshopLocale.AbilitiesNotEenoughCardsWarning.Value;
            }
            if (!_dataCenter.RestrictionManager.IsRestrictionSatisfied(_logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[level].upgradeRestriction))
            {
                return LocaleDictionary.WorkshopLocale.AbilitiesLevelupLockedWarning.Value;
            }
            return null;
        }

        /// <summary>
        /// The preview is shown one level above the filtered level (FilterLevel 2 previews level 3)
        /// and stays desaturated until OnDone lifts the effect.
        /// </summary>
        protected override void InitResult()
        {
            int level = _abilitySlotsController.FilterLevel >= 0 ? _abilitySlotsController.FilterLevel : 0;
            GuiEffect.DesaturateEnable(false, _actionButton.gameObject, this, false, null);
            _result.gameObject.SetActive(true);
            _result.Init(_logic, _abilitySlotsController.FirstDefId, level+1);
            GuiEffect.Desaturate(_result.gameObject, this, false, null);
        }

        /// <summary>
        /// Cards of the configured substitution ability at the same level count toward filling the
        /// slots. For example, 3 own cards plus 1 substitute card against 4 slots gives 4 &gt;= 4,
        /// which is true. Any missing dictionary or key adds 0.
        /// </summary>
        protected override bool CheckQuantity(KeyValuePair<int, int> levelQuantityPair, string defId)
        {
            int secondaryNotReservedQuantity = 0;
            string substitutionId = _logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions != null && _logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions.ContainsKey(defId) ? _logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions[defId] : null;
            if (substitutionId != null && _logic.Data.self.heroAbilityCards != null && _logic.Data.self.heroAbilityCards.ContainsKey(substitutionId)
                && _logic.Data.self.heroAbilityCards[substitutionId].ContainsKey(levelQuantityPair.Key))
            {
                secondaryNotReservedQuantity = _logic.Data.self.heroAbilityCards[substitutionId][levelQuantityPair.Key];
            }
            return (levelQuantityPair.Value + secondaryNotReservedQuantity) >= _abilitySlotsController.SlotsCount;
        }

        /// <summary>
        /// The cost is shown only while FilterLevel is a valid index into upgradeEntries, so it is
        /// hidden both with no selection and past the last level. Only the first cost entry is
        /// displayed.
        /// </summary>
        protected override void InitCost()
        {
            bool visible = _abilitySlotsController.FilterLevel >= 0 && _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length > _abilitySlotsController.FilterLevel;
            _costContainer.gameObject.SetActive(visible);
            if (visible)
            {
                KeyValuePair<string, int> firstCost = _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[_abilitySlotsController.FilterLevel].upgradeCost.First();
                _costValue.text = Formatter.SplitNumber(firstCost.Value);
            }
        }

        protected override void InitEmpty()
        {
            GuiEffect.DesaturateEnable(true, _actionButton.gameObject, this, false, null);
            _result.gameObject.SetActive(false);
        }

        /// <summary>
        /// A rejected card shows the max-level alert when that applies and otherwise the not-enough
        /// alert. Choosing a card while a hero-slot card is in transit flags the transfer toast.
        /// </summary>
        protected override void HandleAbilitiesCardActionClicked(WorkshopAbilitiesCardElement cardElement)
        {
            if (cardElement.Data.MaxLevelReached || !CheckQuantity(new KeyValuePair<int, int>(cardElement.Data.Level, cardElement.Data.Quantity), cardElement.Data.DefId))
            {
                _guiManager.ShowAlert(cardElement.Data.MaxLevelReached ? LocaleDictionary.WorkshopLocale.AbilitiesLevelupMaxWarning.Value
                                                                       : LocaleDictionary.WorkshopLocale.WorkshopAbilitiesNotEnoughToFillWarning.Value);
                return;
            }
            _abilitySlotsController.TryToFillSlotsWithSelectedAbilityCard(cardElement.Data.DefId, cardElement.Data.Level, 0);
            if (_heroAbilitySlotTransitData != null)
            {
                _needToShowTransferNotification = true;
            }
            UpdateActionButton();
            InitScrollContent(true, null);
        }


        /// <summary>
        /// The first key of the inserted cards is taken as the ability to level.
        /// </summary>
        private void DoLevelUpAbility(Dictionary<string, Dictionary<int, int>> inserted)
        {
            string defId = inserted.Keys.First();
            int level = _abilitySlotsController.FilterLevel;
            // AbilityItem is nulled right after the hero-slot command, so a repeat goes through
            // card sacrifice. The transit object itself stays, so the toast can still pick the
            // hero-slot text.
            if (_heroAbilitySlotTransitData != null && _heroAbilitySlotTransitData.AbilityItem != null)
            {
                _logic.Commands.LevelUpAbilityFromHeroSlot(_heroAbilitySlotTransitData.HeroId, _heroAbilitySlotTransitData.SlotIndex, defId, level, OnDone);
                _heroAbilitySlotTransitData.AbilityItem = null;
            }
            else
            {
                _logic.Commands.SacrificeCardsToLevelUpAbilities(defId, level, OnDone);
            }
        }

        /// <summary>
        /// After a completed action (_onDoneReinitPending), a removal rebuilds the whole panel
        /// instead of just clearing the slots.
        /// </summary>
        protected override void OnRemoveClicked(AbilitiesSlot slot)
        {
            if (_heroAbilitySlotTransitData != null)
            {
                _needToShowTransferNotification = true;
            }
            if (_onDoneReinitPending)
            {
                Reinit();
            }
            else
            {
                _abilitySlotsController.RemoveAllItemsFromSlots(true, false);
                UpdateActionButton();
                InitScrollContent(true, null);
            }
        }

        /// <summary>
        /// Unity's overloaded == reports a destroyed component as null, so a callback that arrives
        /// after the panel is gone returns early.
        /// </summary>
        private void OnDone()
        {
            if(this == null || gameObject == null)
            {
                return;
            }
            GuiEffect.DesaturateEnable(false, _result.gameObject, this, false, null);
            // The result is re-initialised with its own def id and level, now without
            // desaturation.
            _result.Init(_logic, _result.SlotItem.DefId, _result.SlotItem.Level);
            OnDoneCommon();
        }

        protected override void UpdateActionButton()
        {
            _actionButtonLabel.text = LocaleDictionary.WorkshopLocale.AbilitiesLevelupActionButton.Value;
            base.UpdateActionButton();
        }

        /// <summary>
        /// The toast names the hero slot when a transit item was involved and storage otherwise.
        /// Resetting both fields makes it show only once.
        /// </summary>
        protected override void ShowTransferNotificationIfNeed()
        {
            if (_needToShowTransferNotification)
            {
                string toastDesriptionKey = _heroAbilitySlotTransitData != null ? LocaleDictionary.WorkshopLocale.AbilitiesTransferedIntoHeroSlot.Key : LocaleDictionary.WorkshopLocale.AbilitiesTransferedIntoStorage.Key;
                _guiManager.ShowAlert(toastDesriptionKey.Localize());
                _needToShowTransferNotification = false;
                _heroAbilitySlotTransitData = null;
            }
        }

        public void OnActionButtonClick()
        {
            if(_lockMessage != null)
            {
                _guiManager.ShowAlert(_lockMessage);
            }
            else
            {
                ProceedLevelUpAbility();
            }
        }

        /// <summary>
        /// The level is read unclamped here and used directly as the index into upgradeEntries.
        /// </summary>
        private void ProceedLevelUpAbility()
        {
            int level = _abilitySlotsController.FilterLevel;
            Dictionary<string, int> cost = _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[level].upgradeCost;
            KeyValuePair<string, int> firstCost = cost.First();
            // A missing consumables dictionary, a missing key or a balance below the first cost's
            // amount all lead to the not-enough dialog.
            if (_logic.Data.self.heroBoostConsumables == null || !_logic.Data.self.heroBoostConsumables.ContainsKey(firstCost.Key) || _logic.Data.self.heroBoostConsumables[firstCost.Key] < firstCost.Value)
            {
                ShowNotEnoughMaterialsDialog(firstCost);
            }
            else
            {
                // The inserted cards are captured before the dialog opens, so the confirm callback
                // uses the slot contents as they were at that moment.
                Dictionary<string, Dictionary<int, int>> inserted =_abilitySlotsController.GetInsertedAbilitiesCards();
                ShowConfirmDialog(_logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[level].upgradeCost,
                    level, LocaleDictionary.WorkshopLocale.AbilitiesLevelupConfirmationTitle.Value,
                    LocaleDictionary.WorkshopLocale.AbilitiesLevelupConfirmationMessage.Value, () => DoLevelUpAbility(inserted));
            }

        }
    }
}
