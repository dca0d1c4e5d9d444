using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// The item of a clan carrier's cell on the global map; it shows and behaves as the cell it
    /// stands on.
    /// </summary>
    public class ClanBaseMapItem : GlobalMapItem
    {
        public ClanBaseMapItem(GlobalMapCell cell, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler tickScheduler)
            : base(cell, logic, dataCenter, tickScheduler)
        {
        }
    }
}
