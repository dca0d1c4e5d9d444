/*
 * Supplies the current-modifiers panel with its texts. The amount and maximum come from the
 * model's current modifier counts, and a flag covers the empty case.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class CurrentModifiersViewModel : ModifiersContainerViewModelBase<CurrentModifierSlotViewModel>
    {
        private const string NO_MODIFIERS_SELECTED_LOCALE_KEY = "no_modifiers_selected";
        private const string MODIFIERS_AMOUNT_LOCALE_KEY = "duel_club_current_modifiers_amount";

        public CurrentModifiersViewModel(IViewModelFactory factory) : base(factory)
        {
        }
        
        public LocalizedString NoModifiersSelectedText => NO_MODIFIERS_SELECTED_LOCALE_KEY.Localize();

        /// <summary>
        /// True only when the model reports zero current modifiers; the view uses it to show the
        /// empty-state label.
        /// </summary>
        public bool NoModifiersSelected => Model.CurrentModifiersAmount == 0;

        protected override string ModifiersAmountLocaleKey => MODIFIERS_AMOUNT_LOCALE_KEY;

        protected override int ModifiersAmount => Model.CurrentModifiersAmount;

        protected override int ModifiersMax => Model.CurrentModifiersMax;

        /// <summary>
        /// NoModifiersSelected is computed rather than stored, so it needs its own change
        /// notification each time the amount is refreshed.
        /// </summary>
        protected override void UpdateModifiersAmount()
        {
            base.UpdateModifiersAmount();
            PropertyChanged(() => NoModifiersSelected);
        }
    }
}
