/*
 * Scenario that drives the hiring of the player's own squads as a sequence of yielded steps. The
 * initial checks reject use outside the player location, and when a training ground in the buffer
 * is unavailable they ask the player to confirm a partial hire. Unit preparation either shows the
 * strengthen dialog or picks the default command, then sets the result from flags the view model
 * collected. The hire itself polls the view model's finished flag frame by frame, and success
 * recenters the camera on the squads.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class PlayerSquadsHireScenario : HireScenario<PlayerSquadsHireScenarioViewModel>
    {
        protected override IEnumerable<IScenarioStep> ExecuteInitialChecks()
        {
            // Because this method is an iterator, the exception surfaces when the steps are first
            // enumerated, not when the method is called.
            if (!ViewModel.IsPlayerLocation)
            {
                var message = String.Format("{0} is only allowed on player location", GetType().Name);
                throw new InvalidOperationException(message);
            }

            if (ViewModel.AreTrainingGroundsAvailable)
                yield break;

            foreach (var step in ConfirmPartialHiringSteps())
                yield return step;
        }

        private IEnumerable<IScenarioStep> ConfirmPartialHiringSteps()
        {
            var confirmed = false;
            var confirmDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
            confirmDialog.InitYesNoDialog(
                ViewModel.ConfirmPartialHiringTitleText,
                ViewModel.ConfirmPartialHiringBodyText,
                ViewModel.ConfirmPartialHiringYesText,
                ViewModel.ConfirmPartialHiringNoText);

            // The lambda captures the local flag, so the flag reads true after the wait only if
            // Yes was pressed; closing the dialog any other way leaves it false.
            confirmDialog.OnYesCallback += () => confirmed = true;

            yield return new WaitForViewDisposalStep(confirmDialog);

            if (!confirmed)
                SetResult(HireScenarioResult.Fail);
        }

        protected override IPlacingHeroScenario StartPlacingHeroScenario(
            PlacingHeroScenarioViewModelBase viewModel,
            Action<IPlacingHeroScenario> onFinish)
        {
            var scenario = Use<IScenarioService>().StartScenario<PlayerSquadsPlacingHeroScenario>(
                viewModel,
                scen => onFinish(scen));

            return scenario;
        }

        protected override IEnumerable<IScenarioStep> PrepareUnitsHiring()
        {
            if (ViewModel.IsUnitsHireRequired)
            {
                foreach (var step in ShowUnitsDialog())
                    yield return step;
            }
            else
                ViewModel.UseDefaultHireCommand();

            // The subscription check comes first, so opening the subscription window yields
            // SubscriptionPromo even when a hire command was also selected.
            if (ViewModel.SubscriptionWindowOpened)
                SetResult(HireScenarioResult.SubscriptionPromo);
            else if (!ViewModel.IsHireCommandSelected)
                SetResult(HireScenarioResult.Fail);
        }

        private IEnumerable<IScenarioStep> ShowUnitsDialog()
        {
            var guiManager = Use<IGuiManager>();
            var vm = ViewModel.UnitsDialogViewModel;
            var dialog = guiManager.ShowDialog<StrengthenSquadsDialogView>(viewModel: vm);
            yield return new WaitForViewDisposalStep(dialog);
        }

        protected override IEnumerable<IScenarioStep> ExecuteTroopHire()
        {
            ViewModel.HireTroop();

            // A single step instance is reused for every frame of the wait.
            var waitFrameStep = new WaitFrameStep();
            while (!ViewModel.IsHireFinished)
                yield return waitFrameStep;
        }

        protected override IEnumerable<IScenarioStep> OnHireSuccessful()
        {
            CenterCameraOnSquads();
            yield break;
        }

        private void CenterCameraOnSquads()
        {
            var point = ViewModel.SquadsCentralPoint;
            CameraManager.Instance.SetLookPoint(point);
        }
    }
}
