/*
 * Map view for supply item models, adding nothing to MapItemView.
 */
using Rambo.Models;
using Rambo.Services.ViewServices;

namespace Rambo.Views
{
    public class SupplyMapItemView : Common.MapItemView<SupplyMapItemModel>
    {
        public SupplyMapItemView() { }
    }
}
