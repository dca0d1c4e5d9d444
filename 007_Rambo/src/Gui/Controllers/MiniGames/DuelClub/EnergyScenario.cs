/*
 * Runs an energy-gated action as a sequence of scenario steps and supplies confirmation-dialog
 * texts for view models that need them. EnergyScenario asks its view model whether the model holds
 * RequiredAmount energy; if it does, OnEnergyIsEnough runs at once and no step is yielded.
 * Otherwise a dialog shows the deficit and its price in "real" and the sequence waits for the
 * dialog to close. On a zero result the view model tries to buy the missing energy: success runs
 * OnEnergyIsEnough, failure opens the premium market screen instead.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// The texts are virtual so a subclass can swap any of them while keeping the same dialog
    /// layout.
    /// </summary>
    public abstract class ConfirmationEnergyScenarioViewModel : EnergyScenarioViewModel
    {
        private const string TITLE_LOCALE_KEY = "duel_energy_confirm_spend_title";
        private const string TEXT_LOCALE_KEY = "duel_energy_confirm_spend_text";
        private const string OK_LOCALE_KEY = "ok_button";
        private const string CANCEL_LOCALE_KEY = "cancel_button";

        protected ConfirmationEnergyScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public virtual Elravan.Locale.LocalizedString ConfirmationDialogTitle
        {
            get
            {
                return TITLE_LOCALE_KEY.Localize();
            }
        }

        public virtual Elravan.Locale.LocalizedString ConfirmationDialogText
        {
            get
            {
                // The localized text receives RequiredAmount as its argument, so a cost of 5
                // energy formats the text with 5.
                return TEXT_LOCALE_KEY.Localize(RequiredAmount);
            }
        }

        public virtual Elravan.Locale.LocalizedString ConfirmationDialogYesText
        {
            get
            {
                return OK_LOCALE_KEY.Localize();
            }
        }

        public virtual Elravan.Locale.LocalizedString ConfirmationDialogNoText
        {
            get
            {
                return CANCEL_LOCALE_KEY.Localize();
            }
        }
    }
    
    /// <summary>
    /// Closes the generic scenario over the base view model type, so callers can start it with any
    /// EnergyScenarioViewModel subclass, as the modifier-removal tooltip does.
    /// </summary>
    public class EnergyScenario : EnergyScenario<EnergyScenarioViewModel>
    {
    }

    public class EnergyScenario<TViewModel> : Rambo.Scenarios.ScenarioBase<TViewModel>
        where TViewModel : EnergyScenarioViewModel
    {
        /// <summary>
        /// The body is an iterator, so the energy check inside CheckEnergySteps runs only when the
        /// step sequence is enumerated, not when Scenario is called.
        /// </summary>
        public override IEnumerable<IScenarioStep> Scenario()
        {
            foreach (var step in CheckEnergySteps())
            {
                yield return step;
            }
        }

        private IEnumerable<IScenarioStep> CheckEnergySteps()
        {
            // Checked at enumeration time, so energy gained between creating and running the
            // scenario counts.
            if (ViewModel.IsEnoughEnergy())
            {
                ViewModel.OnEnergyIsEnough();
                yield break;
            }

            foreach (var step in ShowBuyDialogSteps())
            {
                yield return step;
            }
        }

        private IEnumerable<IScenarioStep> ShowBuyDialogSteps()
        {
            var guiManager = Use<IGuiManager>();
            var simpleDialog = guiManager.ShowDialog<SimpleDialog>();
            simpleDialog.InitOkDialog(ViewModel.BuyDialogTitle, ViewModel.BuyDialogText, ViewModel.BuyDialogOkText);
            // The deficit is passed as a one-entry map from the energy icon to LackAmount, shown
            // with the "real" currency.
            simpleDialog.InitResViewSpecials(ViewModel.DeficitSpecials, "real");

            // The sequence pauses on a step with the ViewClosed condition; Result is read only
            // after this step.
            yield return new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);

            // Any non-zero result is treated as declining the purchase and ends the scenario
            // without running the action.
            if (simpleDialog.Result != 0)
            {
                yield break;
            }

            foreach (var step in BuyEnergySteps())
            {
                yield return step;
            }
        }

        private IEnumerable<IScenarioStep> BuyEnergySteps()
        {
            // TryBuyEnergy changes the model only when the player can pay, so on false nothing has
            // been spent.
            if (ViewModel.TryBuyEnergy())
            {
                ViewModel.OnEnergyIsEnough();
                yield break;
            }

            // No step follows, so after the market opens the scenario ends and the gated action
            // does not run.
            ShowMarketScreen();
        }

        private void ShowMarketScreen()
        {
            var guiManager = Use<IGuiManager>();
            var playerMarket = guiManager.TryGetOrCreate<ScreenPlayerMarket>();
            playerMarket.Init(MarketType.Premium);
        }
    }
}
