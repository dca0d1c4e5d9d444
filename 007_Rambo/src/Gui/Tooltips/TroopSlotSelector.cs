/*
 * Tooltip that lists troop template slots as buttons and hands clicks to the view model, which
 * decides whether a slot can be picked. The view closes itself once the bound IsSlotSelected turns
 * true. The Load and Save view models differ only in which slots are selectable: loading needs a
 * filled, available slot, while saving accepts any available one.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using Elravan.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips {
    [Resource("Gui/Tooltips/TroopSlotSelectorTooltip")]
    internal class TroopSlotSelector : TooltipContentBase<TroopSlotSelectorViewModel> {
        [SerializeField, UsedImplicitly]
        private TroopSlotButton _slotButtonPrefab;
        [SerializeField, UsedImplicitly]
        private GridLayoutGroup _grid;

        /// <summary>
        /// Buttons are kept and reused across redraws, indexed in slot order.
        /// </summary>
        private List<TroopSlotButton> _slotButtons = new List<TroopSlotButton>();

        private Slot[] Slots {
            get { throw new NotSupportedException(); }
            set { DrawSlots(value); }
        }

        private bool IsSlotSelected {
            get { throw new NotSupportedException(); }
            set { OnIsSlotSelectedChanged(value); }
        }

        protected override void PrepareBindings() {
            base.PrepareBindings();
            this.Bind(() => Slots, vm => vm.Slots);
            this.Bind(() => IsSlotSelected, vm => vm.IsSlotSelected);
        }

        private void DrawSlots(Slot[] slots) {
            // Existing buttons are re-initialised by index, and new ones are created only past the
            // current count; with 3 buttons and 5 slots, two are added.
            for (int i = 0; i < slots.Length;) {
                var button = _slotButtons.Count > i
                    ? _slotButtons[i]
                    : CreateNewSlotButton();

                button.Init(slots[i]);
                i++;
            }
        }

        private TroopSlotButton CreateNewSlotButton() {
            var button = _slotButtonPrefab.gameObject.InstantiateInParent<TroopSlotButton>(_grid.transform);
            // The handler is subscribed once at creation, so a reused button keeps a single
            // handler.
            button.OnClick += OnSlotClick;
            _slotButtons.Add(button);
            return button;
        }

        private void OnSlotClick(Slot slot) {
            ViewModel.SelectSlot(slot);
        }

        private void OnIsSlotSelectedChanged(bool isSlotSelected) {
            if (isSlotSelected) {
                Close();
            }
        }
    }

    public class LoadTroopSlotSelectorViewModel : TroopSlotSelectorViewModel {
        public LoadTroopSlotSelectorViewModel(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// Empty slots cannot be loaded from, so they count as Unavailable.
        /// </summary>
        protected override SlotState GetSlotState(bool available, bool empty) {
            if (!available || empty) return SlotState.Unavailable;
            return SlotState.Available;
        }

        /// <summary>
        /// Locked slots get Warning text, empty ones Unavailable and filled ones Available.
        /// </summary>
        protected override TextState GetTextState(bool available, bool empty) {
            if (!available) return TextState.Warning;
            if (empty) return TextState.Unavailable;
            return TextState.Available;
        }
    }

    public class SaveTroopSlotSelectorViewModel : TroopSlotSelectorViewModel {
        public SaveTroopSlotSelectorViewModel(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// Emptiness does not matter for saving; any available slot is selectable.
        /// </summary>
        protected override SlotState GetSlotState(bool available, bool empty) {
            return available ? SlotState.Available : SlotState.Unavailable;
        }

        protected override TextState GetTextState(bool available, bool empty) {
            if (!available) return TextState.Warning;
            if (empty) return TextState.Unavailable;
            return TextState.Available;
        }
    }
}
