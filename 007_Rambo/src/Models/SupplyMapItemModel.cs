/*
 * Supply map item model with no behaviour of its own. Its constructor forwards the item, its
 * supply def and the shared services to MapItemModel.
 */
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;

namespace Rambo.Models
{
	public class SupplyMapItemModel : MapItemModel<SupplyMapItemDef, MapItemLevelDef>
	{
		public SupplyMapItemModel(MapItem item, SupplyMapItemDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) :
			base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}
	}
}
