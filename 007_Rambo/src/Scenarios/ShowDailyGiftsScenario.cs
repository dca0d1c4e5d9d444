/*
 * When the free chest step comes up, shows the chest info dialog for the view model's free chest
 * and holds the scenario until that dialog is disposed.
 */
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Models;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Scenarios
{
	public class ShowDailyGiftsScenario : DailyGiftsScenario<ShowDailyGiftsScenarioViewModel>
	{
		protected override IScenarioStep ProcessFreeChest()
		{
			var dialog = Use<IGuiManager>().ShowDialog<ChestInfoDialog>();
			dialog.InitFree(ViewModel.FreeChestId);
			return new WaitForViewDisposalStep(dialog);
		}
	}
}
