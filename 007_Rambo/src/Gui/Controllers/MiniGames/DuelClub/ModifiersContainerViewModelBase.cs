/*
 * Abstract container for a fixed row of modifier slots. At initialization it creates ModifiersMax
 * slot view models with indices 0 to ModifiersMax - 1 and reports each through ItemAdded. It then
 * refreshes the localized "amount of max" string whenever a modifier is generated or removed. The
 * slot view models themselves are not reassigned on those events.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class ModifiersContainerViewModelBase<T> : DuelClubViewModel
        where T : ModifierSlotViewModelBase
    {
        protected abstract string ModifiersAmountLocaleKey { get; }

        protected abstract int ModifiersAmount { get; }

        protected abstract int ModifiersMax { get; }

        protected ModifiersContainerViewModelBase(IViewModelFactory factory) : base(factory)
        {
            // Created in the constructor so SlotViewModels is never null, even before
            // initialization.
            SlotViewModels = new List<T>();
        }
        
        public IList<T> SlotViewModels { get; private set; }

        public LocalizedString ModifiersAmountString
        {
            get
            {
                return ModifiersAmountLocaleKey.Localize(ModifiersAmount, ModifiersMax);
            }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            CreateSlotViewModels();
            Subscribe<ModifierGenerated>(OnModifierGenerated);
            Subscribe<ModifierRemoved>(OnModifierRemoved);
        }

        private void CreateSlotViewModels()
        {
            // ModifiersMax is read on every loop check; a max of 3 creates slots 0, 1 and 2, and a
            // max of 0 creates none.
            for (var i = 0; i < ModifiersMax; ++i)
            {
                var viewModel = CreateMiniGameViewModel<T>();
                viewModel.SetModifierSlotId(i);
                SlotViewModels.Add(viewModel);
                // The index passed is the position just appended, which equals the slot id i.
                ItemAdded(() => SlotViewModels, viewModel, SlotViewModels.Count - 1);
            }
        }

        private void OnModifierGenerated(ModifierGenerated args)
        {
            UpdateModifiersAmount();
        }

        private void OnModifierRemoved(ModifierRemoved args)
        {
            UpdateModifiersAmount();
        }

        protected virtual void UpdateModifiersAmount()
        {
            // Only the amount string is announced; a subclass can override this to refresh more.
            PropertyChanged(() => ModifiersAmountString);
        }
    }
}
