/*
 * Cell model for the informers base. It counts as enabled only while the informers event is active
 * at the current logic time and the player's own informers base cell id equals this cell's id.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class InformersBaseMapItem : GlobalMapItem
    {
        public InformersBaseMapItem(InformersMapCell cell, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler tickScheduler)
            : base(cell, logic, dataCenter, tickScheduler)
        {
            
        }
        public override bool IsEnabled()
        {
            return _logic.Queries.IsInformersEventActive(_logic.TimeProvider.GetTime())
                   && _logic.Data.self.informers.baseCellId == _cell.cellId;
        }
    }
}
