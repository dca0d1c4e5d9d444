/*
 * Wraps the inherited energy scenario in a yes/no confirmation. It opens a dialog with the titles
 * and texts from the view model and waits until the dialog view closes. It then either stops or
 * passes on every step of the base scenario unchanged.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class ConfirmationEnergyScenario : EnergyScenario<ConfirmationEnergyScenarioViewModel>
    {
        public override IEnumerable<IScenarioStep> Scenario()
        {
            var dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(ViewModel.ConfirmationDialogTitle, ViewModel.ConfirmationDialogText, ViewModel.ConfirmationDialogYesText, ViewModel.ConfirmationDialogNoText);

            // The scenario is suspended here until the dialog closes, so Result is read only after
            // the player has answered.
            yield return new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);

            // Cancel ends the scenario before any base step runs, so no energy step happens.
            if(dialog.Result == DialogResult.Cancel)
                yield break;

            foreach (var step in base.Scenario())
            {
                yield return step;
            }
        }
    }
}
