using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view of the black market, with the base behaviour only.
    /// </summary>
    public class BlackMarketView : MapItemView<BlackMarketModel>
    {
    }
}
