/*
 * Clicking the resource sale indicator opens the resource sale dialog and initializes it.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/ResourceSaleIndicatorView")]
    public sealed class ResourceSaleIndicatorView : BaseIndicatorView<ResourceSaleIndicatorViewModel>
    {
		protected override void ButtonClicked()
		{
			GuiManager.ShowDialog<ResourceSaleDialog>(true, false).Init();
		}
    }
}
