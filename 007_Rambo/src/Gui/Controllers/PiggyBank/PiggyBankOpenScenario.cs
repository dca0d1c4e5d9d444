/*
 * Runs the steps that open the piggy bank. It shows the subscription window when opening isn't
 * allowed, an alert for any validation message, and a yes/no confirmation when there is storage
 * overhead and locks aren't ignored. Once confirmed, it updates the lock flags on the attached
 * locks view, waits frame by frame until that view stops visualizing, and only then calls
 * OpenPiggyBank. The confirmed field carries the dialog's answer from the nested step sequence
 * back to Scenario.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankOpenScenario : ScenarioBase<PiggyBankOpenScenarioViewModel>
    {
        private PiggyBankLocksView locksView;
        private bool confirmed;

        private IGuiManager GuiManager => Use<IGuiManager>();

        private IEnumerable<IScenarioStep> ConfirmPiggyBankOpening()
        {
            // Cleared on each run so an answer from an earlier run can't carry over.
            confirmed = false;

            if (!ViewModel.HasOverhead || ViewModel.IsLocksIgnored)
            {
                confirmed = true;
                yield break;
            }

            var confirmDialog = GuiManager.ShowDialog<SimpleDialog>();
            confirmDialog.InitYesNoDialog("piggy_bank_overhead_confirmation_dialog_title".Localize(),
                "piggy_bank_overhead_confirmation_dialog_text".Localize(),
                "yes_button".Localize(),
                "no_button".Localize());

            // confirmed becomes true only through the yes callback; closing the dialog any other
            // way leaves it false and Scenario stops.
            confirmDialog.OnYesCallback += () => confirmed = true;
            yield return new WaitForViewDisposalStep(confirmDialog);
        }

        private IEnumerable<IScenarioStep> OpenLocks()
        {
            // With no locks view attached, the lock animation is skipped and opening goes ahead.
            if (locksView == null) yield break;

            locksView.ViewModel.UpdateOpenedStates();

            // The null check also ends the wait if the Unity object is destroyed while the locks
            // are still animating.
            while (locksView != null && locksView.IsVisualizing)
            {
                yield return new WaitFrameStep();
            }
        }

        public override IEnumerable<IScenarioStep> Scenario()
        {
            if (!ViewModel.CanOpen)
            {
                GuiManager.ShowDialog<SubscriptionWindowView>();
                yield break;
            }

            if (!ViewModel.Validate(out LocalizedString message))
            {
                ShowAlert(message);
                yield break;
            }

            foreach (var step in ConfirmPiggyBankOpening())
            {
                yield return step;
            }

            if (!confirmed) yield break;

            foreach (var step in OpenLocks())
            {
                yield return step;
            }

            ViewModel.OpenPiggyBank();
        }

        private void ShowAlert(LocalizedString message)
        {
            // An empty message shows nothing, so a failed validation can end the scenario
            // silently.
            if (string.IsNullOrEmpty(message)) return;
            GuiManager.ShowAlert(message);
        }

        public void SetLocksView(PiggyBankLocksView locksView)
        {
            this.locksView = locksView;
        }
    }
}
