/*
 * Map item model of a sniper tower that reads its range bounds from the tower definition and
 * computes its damage per second.
 */
using Elravan.Common;
using evtedor.battle;
using Rambo.Battle;
using Rambo.Common;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class SniperTowerModel : MapItemModel<TowerDef, TowerLevelDef>, IDefenseModel, IRangeBoundedModel
	{
		public SniperTowerModel(MapItem item, TowerDef def, ISharedLogic sharedLogic,
				ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		public int MinRange => Def.minRange;
		public int MaxRange => Def.maxRange;

		/// <summary>
		/// Level damage is scaled by the stat modifier and truncated to an int before DefTools
		/// combines it with attackTime and any skill modifiers.
		/// </summary>
		public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
		{
			int damage = (int)(LevelDef.damage * _statModifier.DamageModifier);
			return DefTools.CalculateDPS(damage, Def.attackTime, skillModifiers);
		}
	}
}
