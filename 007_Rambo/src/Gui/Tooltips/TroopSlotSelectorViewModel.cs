/*
 * Builds one Slot per troop template once the container is set, with text and states derived from
 * each template's availability and emptiness. It also tracks which slot is highlighted, and
 * subclasses decide the state mapping. SelectSlot accepts only Available or Highlighted slots: it
 * moves the highlight, raises SlotSelected with the id and sets IsSlotSelected, which the bound
 * view uses to close.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Models;

namespace Rambo.Gui.Tooltips {
    public abstract class TroopSlotSelectorViewModel : ViewModelBase {
        public Slot[] Slots { get; private set; }

        public virtual event Action<string> SlotSelected;

        
        public bool IsSlotSelected { get; private set; }
        
        protected TroopSlotSelectorViewModel(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// Slots stay null until this runs.
        /// </summary>
        public override void OnContainerSet() {
            base.OnContainerSet();
            CreateSlots();
        }

        private void CreateSlots() {
            Slots = new Slot[DataCenter.TroopsTemplates.Count()];

            var index = 0;
            // The array is sized from the same sequence and filled in its enumeration order.
            foreach (var templateModel in DataCenter.TroopsTemplates) {
                var newSlot = CreateSlot(templateModel);
                Slots[index] = newSlot;
                index++;
            }
        }

        private Slot CreateSlot(TroopTemplateSlotModel templateModel) {
            var isAvailable = templateModel.IsAvailable;
            var isEmpty = templateModel.IsEmpty;
            
            var text = 
                GetSlotText(isAvailable, isEmpty, templateModel);
            
            var newSlot = new Slot(
                templateModel.Id, 
                text,
                GetSlotState(isAvailable, isEmpty), 
                GetTextState(isAvailable, isEmpty));
            
            return newSlot;
        }

        private LocalizedString GetSlotText(bool available, bool empty, TroopTemplateSlotModel templateModel) {
            if (!available) {
                // A headquarters restriction shows level plus one in the text, so level 4 displays
                // 5; other locks show the no_button text.
                return templateModel.UnlockRestriction.HasHeadquartersRestriction(out var level)
                    ? "mapLayouts_slot_locked".Localize(level + 1)
                    : "no_button".Localize();
            }
            
            // Available slots show either the empty format or the named format, both filled with
            // the template Id.
            return empty 
                ? "mapLayouts_slot_empty".Localize(templateModel.Id) 
                : "troops_templates_slot_name_format".Localize(templateModel.Id);
        }

        protected abstract SlotState GetSlotState(bool available, bool empty);
        protected abstract TextState GetTextState(bool available, bool empty);

        public void SelectSlot(Slot slot) {
            if (!SlotCanBeSelected(slot)) {
                return;
            }
            SetSlotStateHighlighted(slot);
            SlotSelected?.Invoke(slot.Id);
            ChangeProperty(() => IsSlotSelected, true);
        }

        /// <summary>
        /// Unavailable slots ignore clicks; Highlighted is included, so clicking the current slot
        /// again is accepted.
        /// </summary>
        private bool SlotCanBeSelected(Slot slotToSelect) {
            return slotToSelect.SlotState == SlotState.Available
                   || slotToSelect.SlotState == SlotState.Highlighted;
        }

        public void HighlightSlot(string slotId) {
            // First throws if no slot has that id.
            var slotToSelect = Slots.First(s => s.Id == slotId);
            SetSlotStateHighlighted(slotToSelect);
        }

        private void SetSlotStateHighlighted(Slot slotToSelect) {
            foreach (var slot in Slots) {
                var isCurrentlyHighlighted = slot.SlotState == SlotState.Highlighted;
                // A previously highlighted slot gets its state recomputed from its template model
                // before the new one is marked, so only the slot with the chosen id stays
                // Highlighted.
                if (isCurrentlyHighlighted) {
                    slot.SlotState = GetSlotState(GetTemplateModel(slot));
                }
                var shouldBeHighlighted = slot.Id.Equals(slotToSelect.Id);
                if (shouldBeHighlighted) {
                    slot.SlotState = SlotState.Highlighted;
                }
            }
            // Raised once after the loop, so the view redraws all buttons with their new colours.
            PropertyChanged(() => Slots);
        }

        private SlotState GetSlotState(TroopTemplateSlotModel templateModel) {
            return GetSlotState(templateModel.IsAvailable, templateModel.IsEmpty);
        }

        private TroopTemplateSlotModel GetTemplateModel(Slot slot) {
            return DataCenter.TroopsTemplates[slot.Id];
        }
    }
}
