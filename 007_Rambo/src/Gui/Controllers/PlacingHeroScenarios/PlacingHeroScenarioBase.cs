/*
 * Gives hero-placing scenarios their shared dialogs. Each helper shows a SimpleDialog, wires its
 * buttons, and yields one step that waits until the dialog is disposed. Result records the
 * outcome: LookAt when the player goes to the hero, Success when they choose to change its place.
 * It stays null when the dialog closes any other way.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.LookAtHeroScenarios;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;
using lanvetor.rambo.modules.npcChains.npcChainQueries;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
	public abstract class PlacingHeroScenarioBase<T> : ScenarioBase<T>, IPlacingHeroScenario where T : PlacingHeroScenarioViewModelBase
	{
		/// <summary>
		/// Null until SetResult is called.
		/// </summary>
		public PlacingHeroScenarioResult? Result { get; private set; }

		protected IEnumerable<IScenarioStep> ShowLockedByClanWarDialog()
		{
			var dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
			dialog.InitOkDialog(ViewModel.LockedByClanWarDialogTitle, ViewModel.LockedByClanWarDialogText, ViewModel.LockedByClanWarDialogButtonText);
			// When the player's clan-war hero is dead, OK just closes the dialog and there is no
			// hero to look at.
			if (!ViewModel.IsClanWarHeroDead)
			{
				dialog.OnOkCallback += LookAtHero;
			}
			IScenarioStep step = new WaitForViewDisposalStep(dialog);
			yield return step;
		}

		protected IEnumerable<IScenarioStep> ShowLockedByNpcChainDialog()
		{
			var dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
			dialog.InitOkDialog(ViewModel.LockedByNpcChainDialogTitle, ViewModel.LockedByNpcChainDialogText, ViewModel.LockedByNpcChainDialogButtonText);
			dialog.OnOkCallback += LookAtHero;
			IScenarioStep step = new WaitForViewDisposalStep(dialog);
			yield return step;
		}

		protected IEnumerable<IScenarioStep> ShowReassignDialog()
		{
			var reassignDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
			// The step is built before the dialog is set up; it ends only when the dialog is
			// disposed.
			IScenarioStep step = new WaitForViewDisposalStep(reassignDialog);

			reassignDialog.InitYesNoDialog(ViewModel.ReassignDialogTitle, ViewModel.ReassignDialogText, ViewModel.ReassignDialogYesText, ViewModel.ReassignDialogNoText);
			reassignDialog.OnYesCallback += () =>
				{
					reassignDialog.Close();
					LookAtHero();
				};
			reassignDialog.OnNoCallback += () =>
				{
					// The "change place" button is the one that lets placement go ahead.
					SetResult(PlacingHeroScenarioResult.Success);
					reassignDialog.Close();
				};

			yield return step;
		}

		protected void SetResult(PlacingHeroScenarioResult result)
		{
			Result = result;
		}

		protected void LookAtHero()
		{
			// Result is set before the look-at scenario starts.
			SetResult(PlacingHeroScenarioResult.LookAt);
			Use<IScenarioService>().StartScenario<LookAtHeroScenario>(ViewModel.LookAtHeroScenarioViewModel);
		}
	}
}
