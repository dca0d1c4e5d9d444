/*
 * A serializable pair of a damage type and the effect used for it.
 */
using System;

using UnityEngine;

namespace Rambo.Battle
{
	[Serializable]
	public class BattleEffectDamageData
	{
		public LocationEffectDamageType _damageType;
		public Fx.LocationEffect _damagEffect;
	}
}
