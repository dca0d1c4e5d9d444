/*
 * Map item model for a shield generator that adds only range bounds to the MapItemModel base,
 * reading minRange and maxRange from its definition; the constructor passes every dependency
 * straight to the base.
 */
using Elravan.Common;
using evtedor.battle;
using Rambo.Extension;
using Rambo.SharedLogic;
using Rambo.Battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class ShieldGeneratorModel : MapItemModel<ShieldGeneratorDef, ShieldGeneratorLevelDef>, IRangeBoundedModel
	{
		public ShieldGeneratorModel(MapItem item, ShieldGeneratorDef def, ISharedLogic sharedLogic,
				ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		public int MinRange => Def.minRange;
		public int MaxRange => Def.maxRange;
	}
}
