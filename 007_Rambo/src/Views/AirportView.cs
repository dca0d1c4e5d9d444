using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view of the airport, with the base behaviour only; its contracts are shown by
    /// ScreenContracts, which follows the model itself.
    /// </summary>
    public class AirportView : MapItemView<AirportModel>
    {
    }
}
