/*
 * Defense map view for rocket launcher models, adding no behaviour.
 */
using Rambo.Models;
using Rambo.Services.ViewServices;

namespace Rambo.Views
{
	public class RocketLauncherView : DefenseMapItemView<RocketLauncherModel>
	{
		public RocketLauncherView() {}
	}
}
