/*
 * Binds the safe box map item to the storage base model with its own definition and level types.
 * It adds no behavior, so everything comes from the base classes.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class SafeBoxModel : ResStorageBaseModel<SafeBoxDef, SafeBoxLevelDef>
	{
		public SafeBoxModel(MapItem item, SafeBoxDef def, ISharedLogic sharedLogic, 
			Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, 
			IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}
	}
}
