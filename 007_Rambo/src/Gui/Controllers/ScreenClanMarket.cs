/*
 * Market screen variant that reads resources from the clan manager and returns null for resource
 * cost conversion.
 */
using Rambo.Models;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Market/ScreenClanMarket")]
	internal class ScreenClanMarket : ScreenMarket
	{
		protected override PlayerResources ResourcesHandler()
		{
			return _dataCenter.ClanManager.Resources;
		}

		protected override PlayerResources ResourceCostHandler(PlayerResources res)
		{
			return null;
		}
	}
}
