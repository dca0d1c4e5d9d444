/*
 * Like the direct effect link, but the effect is referenced by a string instead of an object.
 */
using Rambo.Battle.Fx;
using UnityEngine;

namespace Rambo.Battle {
	[System.Serializable]
	public class BattleEffectSoftLink {
		[SerializeField]
		private LocationEffectType _type;
		[SerializeField]
		private string _effect;

		public LocationEffectType Type {
			get { return _type; }
		}

		public string Effect {
			get { return _effect; }
		}
	}
}
