/*
 * Map item model for outposts that adds nothing to the generic model: it only passes its item,
 * definition and services to the base constructor.
 */
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using Rambo.Services.ModelServices;
using Elravan.Common;

namespace Rambo.Models
{
  public class OutpostModel : MapItemModel<OutpostDef, MapItemLevelDef>
  {
    public OutpostModel(MapItem item, OutpostDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
        ObstaclesController obstaclesController, IDataCenter dataCenter)
        : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
    {
    }
  }
}
