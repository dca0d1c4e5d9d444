/*
 * Defense model for a time tower. Its ranges come from the tower def, and its DPS comes from the
 * level's damage scaled by the stat modifier.
 */
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using evtedor.battle;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;

namespace Rambo.Models
{
	public class TimeTowerModel : MapItemModel<TowerDef, TimeTowerLevelDef>, IDefenseModel
	{
		public TimeTowerModel(MapItem item, TowerDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
			ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic,
			tickScheduler, obstaclesController, dataCenter)
		{
		}

		public int MinRange
		{
			get { return Def.minRange; }
		}

		public int MaxRange
		{
			get { return Def.maxRange; }
		}

		/// <summary>
		/// Damage is truncated to int after scaling, so 45 base damage times 1.1 gives 49. DefTools
		/// then combines it with the def's attack time and the optional skill boosts.
		/// </summary>
		public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
		{
			var damage = (int)(LevelDef.damage * _statModifier.DamageModifier);
			return DefTools.CalculateDPS(damage, Def.attackTime, skillModifiers);
		}
	}
}
