/*
 * Defense map view for time tower models, adding no behaviour.
 */
using Rambo.Models;
using Rambo.Services.ViewServices;

namespace Rambo.Views
{
	public class TimeTowerView : DefenseMapItemView<TimeTowerModel>
	{
		public TimeTowerView() {}
	}
}
