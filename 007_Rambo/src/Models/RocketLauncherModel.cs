/*
 * Reports a rocket launcher's firing range from its definition. Damage per second is computed from
 * the level's damage scaled by the current stat modifier, together with burst and timing values.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using evtedor.battle;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class RocketLauncherModel : MapItemModel<RocketLauncherDef, RocketLauncherLevelDef>, IDefenseModel, IRangeBoundedModel
	{
		public RocketLauncherModel(MapItem item, RocketLauncherDef def, ISharedLogic sharedLogic, 
			Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, 
			IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		//INTERFACE
		public int MinRange
		{
			get { return Def.minRange; }
		}

		public int MaxRange
		{
			get { return Def.maxRange; }
		}

		public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
		{
			// Damage is scaled and then truncated to int before the DPS formula. For example, 100
			// with a modifier of 1.25 gives 125, and 10 with 1.15 gives 11.
			var damage = (int)(LevelDef.damage * _statModifier.DamageModifier);
			return DefTools.CalculateDPS(damage, LevelDef.burst, Def.attackTime, Def.burstReload, skillModifiers);
		}

	}
}
