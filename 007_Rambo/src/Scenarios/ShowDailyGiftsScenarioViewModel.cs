/*
 * Adds the current free chest id, read from the data center's free chest model on each access.
 */
using Rambo.Services.ModelServices;
using Rambo.Gui.Controllers;
using Rambo.Models;

namespace Rambo.Scenarios
{
	public class ShowDailyGiftsScenarioViewModel : DailyGiftsScenarioViewModel
	{
		public ShowDailyGiftsScenarioViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public string FreeChestId => Use<IDataCenter>().FreeChestModel.ChestId;
	}
}
