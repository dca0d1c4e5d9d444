/*
 * Narrows the generic map item model to storage definitions and their level definitions without
 * adding behavior. Resource storages and safe boxes derive from it to share that constraint.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class ResStorageBaseModel<T, TLevel> : MapItemModel<T, TLevel> where TLevel : ResourceStorageLevelDef where T : ResourceStorageBaseDef
	{
		public ResStorageBaseModel(MapItem item, T def, ISharedLogic sharedLogic, 
			Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, 
			IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}
	}
}
