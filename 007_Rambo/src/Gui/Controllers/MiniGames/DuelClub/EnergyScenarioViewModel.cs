/*
 * Base view model for energy-gated actions: a subclass names how much energy an action needs and
 * what happens once it is available. From that amount it derives the shortfall against the model's
 * current energy, the price of that shortfall in "real", and the texts of the buy dialog.
 * TryBuyEnergy charges for exactly the shortfall, after which the caller is expected to run
 * OnEnergyIsEnough.
 */
using System.Collections.Generic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class EnergyScenarioViewModel : DuelClubViewModel
    {
        private const string BUY_DIALOG_TITLE_KEY = "duel_energy_not_enough_dialog_label";
        private const string BUY_DIALOG_TEXT_KEY = "duel_energy_required_dialog_question";
        
        public abstract int RequiredAmount { get; }

        protected EnergyScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public LocalizedString BuyDialogTitle
        {
            get
            {
                return BUY_DIALOG_TITLE_KEY.Localize();
            }
        }

        public LocalizedString BuyDialogText
        {
            get
            {
                // The question text is formatted with the price of the shortfall, not the
                // shortfall itself.
                return BUY_DIALOG_TEXT_KEY.Localize(GetLackAmountCost());
            }
        }

        public LocalizedString BuyDialogOkText
        {
            get
            {
                // The OK button label is just the price number, e.g. "30" for a cost of 30.
                return GetLackAmountCost().ToString().AsLocalized();
            }
        }

        public int LackAmount
        {
            get
            {
                // Clamped at zero: needing 5 with 8 held gives 0, needing 5 with 2 held gives 3.
                var lack = RequiredAmount - Model.EnergyAmount;
                return lack >= 0 ? lack : 0;
            }
        }

        public Dictionary<string, int> DeficitSpecials
        {
            get
            {
                // A new dictionary is built on every read, so callers may keep or change it
                // without affecting later reads.
                return new Dictionary<string, int>
                {
                    { Model.EnergyIcon, LackAmount }
                };
            }
        }

        public abstract void OnEnergyIsEnough();

        public bool IsEnoughEnergy()
        {
            return Model.IsEnoughEnergy(RequiredAmount);
        }

        public int GetLackAmountCost()
        {
            return Model.GetEnergyRealCost(LackAmount);
        }

        public bool TryBuyEnergy()
        {
            var cost = GetLackAmountCost();
            // Checks the player's "real" balance against the price of LackAmount; on false the
            // model is left untouched.
            if (!DataCenter.PlayerModel.Resources.IsEnough("real", cost))
            {
                return false;
            }

            // LackAmount is read again here and passed to the model, which performs the purchase.
            Model.BuyEnergy(LackAmount);
            return true;
        }
    }
}
