/*
 * Shows the activated-modifiers panel: a localized amount label and one ActivatedModifierSlotView
 * per slot view model. BindList keeps _slotViews parallel to the view model's SlotViewModels,
 * inserting, closing or reordering views at the indexes the list reports. After each change,
 * SetSiblingIndexes reapplies the list order to the on-screen order.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using UnityEngine;
using UnityEngine.UI;
using System;
using Elravan.Common;
using Elravan.Locale;
using System.Collections.Generic;
using Rambo.Models.Competition.DuelClub;
using evtedor.modules.duelClub;
using Rambo.Utils;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/ActivatedModifiersView")]
    public class ActivatedModifiersView : GuiView<ActivatedModifiersViewModel>
    {
        #region Private fields

        [SerializeField] Transform _activeModifierSlotsParent;
        [SerializeField] Text _modifiersAmountText;

        /// <summary>
        /// Kept in the same order as SlotViewModels; the add and remove callbacks rely on the
        /// indexes matching.
        /// </summary>
        readonly List<ActivatedModifierSlotView> _slotViews = new List<ActivatedModifierSlotView>();

        #endregion

        #region Bindable properties

        LocalizedString ModifiersAmountString
        {
            get { return default(LocalizedString); }
            set { _modifiersAmountText.text = value; }
        }

        #endregion

        #region GuiView methods

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => ModifiersAmountString, vm => vm.ModifiersAmountString);
            this.BindList(vm => vm.SlotViewModels, OnSlotViewModelAdded, OnSlotViewModelRemoved, OnSlotViewModelsSorted);
        }

        void OnSlotViewModelAdded(int index, ActivatedModifierSlotViewModel slot)
        {
            _slotViews.Insert(index, GuiManager.ShowComponent<ActivatedModifierSlotView>(_activeModifierSlotsParent, slot));
            SetSiblingIndexes(_slotViews, 0);
        }

        void OnSlotViewModelRemoved(int index, ActivatedModifierSlotViewModel slot)
        {
            _slotViews[index].Close();
            _slotViews.RemoveAt(index);
            SetSiblingIndexes(_slotViews, 0);
        }

        void OnSlotViewModelsSorted(Func<ActivatedModifierSlotViewModel, int> indexFunc)
        {
            // The comparison subtracts the two target indexes, for example 2 and 5 give -3, so the
            // views sort ascending by their view model's position.
            _slotViews.Sort((x, y) => indexFunc(x.ViewModel) - indexFunc(y.ViewModel));
            SetSiblingIndexes(_slotViews, 0);
        }
        #endregion
    }
}
