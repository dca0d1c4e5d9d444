/*
 * Displays the currently chosen modifiers. Three bound properties drive the "none selected" label,
 * its visibility and the amount text. List binding mirrors the view model's slot collection into
 * child slot views under one parent. Each add, remove or sort keeps _slotViews in the same order
 * as the view-model list, then renumbers sibling indexes from 0 so the on-screen order matches the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource(GUI_PATH + NAME)]
    public class CurrentModifiersView : GuiView<CurrentModifiersViewModel>
    {
        private const string GUI_PATH = "Gui/MiniGames/DuelClub/";
        private const string NAME = "CurrentModifiersView";

        [SerializeField] private Transform _slotsParent;

        [SerializeField] private Text _noModifiersSelectedText;
        [SerializeField] private Text _modifiersAmountText;
        

        /// <summary>
        /// Parallel to the view model's SlotViewModels list: entry i here is the view for slot i
        /// there, and the remove handler relies on that match.
        /// </summary>
        private readonly List<CurrentModifierSlotView> _slotViews = new List<CurrentModifierSlotView>();
        
        /// <summary>
        /// Write-only binding targets: Bind only calls the setters, so the getters throw.
        /// </summary>
        private LocalizedString NoModifiersSelectedText
        {
            get { throw new NotSupportedException(); }
            set => _noModifiersSelectedText.text = value;
        }

        private LocalizedString ModifiersAmountString
        {
            get { throw new NotSupportedException(); }
            set => _modifiersAmountText.text = value;
        }

        private bool NoModifiersSelected
        {
            get { throw new NotSupportedException(); }
            set => _noModifiersSelectedText.gameObject.SetActive(value);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => NoModifiersSelectedText, vm=>vm.NoModifiersSelectedText);
            Bind(() => ModifiersAmountString, vm => vm.ModifiersAmountString);
            Bind(()=>NoModifiersSelected, vm=>vm.NoModifiersSelected);
            
            this.BindList<CurrentModifierSlotViewModel>(vm => vm.SlotViewModels, OnSlotViewModelAdded,
                OnSlotViewModelRemoved, OnSlotViewModelsSorted);
        }
        
        private void OnSlotViewModelAdded(int index, CurrentModifierSlotViewModel slot)
        {
            // Inserting at the index the view model reported keeps both lists aligned before
            // sibling indexes are renumbered.
            _slotViews.Insert(index, GuiManager.ShowComponent<CurrentModifierSlotView>(_slotsParent, slot));
            SetSiblingIndexes(_slotViews, 0);
        }

        private void OnSlotViewModelRemoved(int index, CurrentModifierSlotViewModel slot)
        {
            // Close runs before RemoveAt, while the entry at that index is still the view being
            // removed.
            _slotViews[index].Close();
            _slotViews.RemoveAt(index);
            SetSiblingIndexes(_slotViews,0);
        }

        private void OnSlotViewModelsSorted(Func<CurrentModifierSlotViewModel, int> indexFunc)
        {
            // The comparison subtracts target indexes: targets 3 and 1 give 2, so the first view
            // sorts after the second.
            _slotViews.Sort((x, y) => indexFunc(x.ViewModel) - indexFunc(y.ViewModel));
            SetSiblingIndexes(_slotViews, 0);
        }
    }
}
