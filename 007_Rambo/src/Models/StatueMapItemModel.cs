/*
 * Statue map item model that adds nothing to MapItemModel. Its constructor only passes the item,
 * its statue def and the shared services on to the base class.
 */
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;

namespace Rambo.Models
{
	public class StatueMapItemModel : MapItemModel<StatueMapItemDef, MapItemLevelDef>
	{
		public StatueMapItemModel(MapItem item, StatueMapItemDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) :
			base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}
	}
}
