/*
 * Turns cards of one shared level, taken from any abilities, into a new card chosen by the server,
 * using two slots. It plugs into the same base hooks as the level-up controller, and its Init
 * enables this component and disables the level-up sibling. The cost comes from the transformCost
 * of the level's upgrade entry, falling back to the last entry when the level is past the table.
 * The new card id arrives in OnDone and is shown at the same level as the sacrificed cards.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Rambo.Gui.Data;
using System.Dynamic;
using UnityEngine;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Locales;
// ReSharper disable once RedundantUsingDirective
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class WorkshopDialogContentAbilitiesTransform : WorkshopDialogContentAbilitiesActionBase
    {
        /// <summary>
        /// Shows the Roman numeral of the level the unknown result will have, and is visible only
        /// while a level is selected.
        /// </summary>
        [SerializeField]
        private Text _unknownResultLevelValue;
        [SerializeField]
        private Image _resultUnknownIcon;

        protected override int GetSlotCount()
        {
            return 2;
        }

        public override void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            if (_notAvailableText != null)
            {
                _notAvailableText.text = "workshop_skills_no_cards_available".Localize();
            }            
            _abilitySlotsController.ShowSlotSelection = true;
            GetComponent<WorkshopDialogContentAbilitiesTransform>().enabled = true;
            GetComponent<WorkshopDialogContentAbilitiesLevelUp>().enabled = false;
            base.Init(logic, guiManager, dataCenter);
        }

        /// <summary>
        /// The defId and the pair's quantity are ignored. Cards of every ability at the pair's
        /// level are summed, returning as soon as the total reaches SlotsCount. For example, one
        /// card of ability A and one of ability B at level 1 satisfy two slots.
        /// </summary>
        protected override bool CheckQuantity(KeyValuePair<int, int> initialLevelQuantityPair, string defId)
        {
            int level = initialLevelQuantityPair.Key;
            int quantity = 0;
            if (_logic.Data.self.heroAbilityCards != null)
            {
                foreach(string abilityDefId in _logic.Data.self.heroAbilityCards.Keys)
                {
                    foreach(KeyValuePair<int, int> abilityLevelQuantity in _logic.Data.self.heroAbilityCards[abilityDefId])
                    {
                        if(abilityLevelQuantity.Key == level)
                        {
                            quantity += abilityLevelQuantity.Value;
                        }
                        if(quantity >= _abilitySlotsController.SlotsCount)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only filled slots gate a transform. There is no max-level or restriction check as in
        /// level-up.
        /// </summary>
        protected override LocalizedString GetActionLockMessage()
        {
            if (!_abilitySlotsController.AllSlotsFilled)
            {
                return LocaleDictionary.WorkshopLocale.AbilitiesNotEenoughCardsWarning.Value;
            }
            return null;
        }


        protected override void InitEmpty()
        {
            GuiEffect.DesaturateEnable(true, _actionButton.gameObject, this, false, null);
        }

        /// <summary>
        /// FilterLevel 0 shows "I". At -1 the label is hidden, although its text is still set to
        /// ToRoman(0).
        /// </summary>
        protected override void UpdateActionButton()
        {
            _actionButtonLabel.text = LocaleDictionary.WorkshopLocale.AbilitiesTransformActionButton.Value;
            _unknownResultLevelValue.gameObject.SetActive(_abilitySlotsController.FilterLevel >= 0);
            _unknownResultLevelValue.text = Formatter.ToRoman(_abilitySlotsController.FilterLevel + 1);
            base.UpdateActionButton();
        }

        /// <summary>
        /// The new card is shown at FilterLevel, the same level as the inputs and not one above.
        /// </summary>
        private void OnDone(string newCardId)
        {
            if(this == null || gameObject == null)
            {
                return;
            }
            _result.Init(_logic, newCardId, _abilitySlotsController.FilterLevel);
            OnDoneCommon();
        }


        protected override void InitResult()
        {
            GuiEffect.DesaturateEnable(false, _actionButton.gameObject, this, false, null);
        }

        /// <summary>
        /// The entry index is clamped to the last entry. For example, with 3 entries and
        /// FilterLevel 5, entry 2's transformCost is shown.
        /// </summary>
        protected override void InitCost()
        {
            _result.gameObject.SetActive(false);
            bool visible = _abilitySlotsController.FilterLevel >= 0;
            _costContainer.gameObject.SetActive(visible);
            if (visible)
            {
                int entryLevel = _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length - 1 >= _abilitySlotsController.FilterLevel ? _abilitySlotsController.FilterLevel : _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length - 1;
                int cost = _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[entryLevel].transformCost.First().Value;
                _costValue.text = Formatter.SplitNumber(cost);
            }
        }

        /// <summary>
        /// After a completed transform, the card's ActionDisabled flag is cleared so it can be
        /// picked again before the panel is rebuilt.
        /// </summary>
        protected override void HandleAbilitiesCardActionClicked(WorkshopAbilitiesCardElement cardElement)
        {
            if(_onDoneReinitPending)
            {
                cardElement.Data.ActionDisabled = false;
            }
            if (cardElement.Data.ActionDisabled || cardElement.Data.MarkedAsNotEnough)
            {
                _guiManager.ShowAlert(cardElement.Data.MarkedAsNotEnough ? "workshop_abilities_not_enough_for_transform".Localize() : "workshop_abilities_empty_slot_required".Localize());
            }
            else
            {
                _abilitySlotsController.AddToSelected(cardElement.Data.DefId, cardElement.Data.Level);
                UpdateActionButton();
                InitScrollContent(false, null);
            }
        }

        /// <summary>
        /// Builds a map from ability id to the count inserted at the filtered level, and sends it
        /// through ServerCommands; the callback receives the new card id.
        /// </summary>
        private void DoTransformAbilities(Dictionary<string, Dictionary<int, int>> inserted)
        {
            int level = _abilitySlotsController.FilterLevel;
            Dictionary<string, int> abilitiesToSacrifice = new Dictionary<string, int>();
            foreach (KeyValuePair<string, Dictionary<int, int>> pair in inserted)
            {
                abilitiesToSacrifice.Add(pair.Key, pair.Value[level]);
            }
            _logic.ServerCommands.TransformAbilitiesCardsIntoNewOne(abilitiesToSacrifice, level, OnDone);
        }

        public void OnActionButtonClick()
        {
            if(_lockMessage != null)
            {
                _guiManager.ShowAlert(_lockMessage);
            }
            else
            {
                int level = _abilitySlotsController.FilterLevel;
                // This clamping matches InitCost, so the price checked here is the one that was
                // displayed.
                Dictionary<string, int> cost = _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Length - 1 >= level
                    ? _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries[level].transformCost
                    : _logic.Defs.workshopAbilitiesUpgradeSettings.upgradeEntries.Last().transformCost;
                KeyValuePair<string, int> firstCost = cost.First();
                if (_logic.Data.self.heroBoostConsumables == null || !_logic.Data.self.heroBoostConsumables.ContainsKey(firstCost.Key) || _logic.Data.self.heroBoostConsumables[firstCost.Key] < firstCost.Value)
                {
                    ShowNotEnoughMaterialsDialog(firstCost);
                }
                else
                {
                    // The inserted cards are captured before the confirm dialog, so the transform
                    // uses the slots as they were when it opened.
                    Dictionary<string, Dictionary<int, int>> inserted = _abilitySlotsController.GetInsertedAbilitiesCards();
                    ShowConfirmDialog(cost,
                        level, LocaleDictionary.WorkshopLocale.AbilitiesTransformConfirmationTitle.Value,
                        LocaleDictionary.WorkshopLocale.AbilitiesTransformConfirmationMessage.Value, () => DoTransformAbilities(inserted));
                }
            }
        }
    }
}
