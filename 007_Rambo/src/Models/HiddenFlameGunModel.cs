/*
 * Exposes a hidden flame gun's attack range and damage per second, reading the range from its def
 * and the damage from its current level def.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Models
{
	public class HiddenFlameGunModel : MapItemModel<HiddenFlameGunDef, TimeTowerLevelDef>, IDefenseModel, IRangeBoundedModel
	{
		public HiddenFlameGunModel(MapItem item, HiddenFlameGunDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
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

		public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
		{
			// Damage is truncated after scaling, so 45 × 1.1 = 49.5 becomes 49 before DefTools
			// folds in the attack time and optional skill boosts.
			var damagePerShot = (int)(LevelDef.damage * _statModifier.DamageModifier);
			return DefTools.CalculateDPS(damagePerShot, Def.attackTime, skillModifiers);
		}
	}
}
