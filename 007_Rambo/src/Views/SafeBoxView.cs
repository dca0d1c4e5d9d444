/*
 * Map view for safe box models, adding nothing to MapItemView.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;

namespace Rambo.Views
{
	public class SafeBoxView : MapItemView<SafeBoxModel>
	{
		public SafeBoxView() {}
	}
}
