/*
 * A serializable inspector entry that pairs an effect type with a directly referenced effect
 * object, read-only from code.
 */
using Rambo.Battle.Fx;
using UnityEngine;

namespace Rambo.Battle {
	[System.Serializable]
	public class BattleEffectLink {
		[SerializeField]
		private LocationEffectType _type;
		[SerializeField]
		private Fx.LocationEffect _effect;

		public LocationEffectType Type {
			get { return _type; }
		}

		public Fx.LocationEffect Effect {
			get { return _effect; }
		}
	}
}
