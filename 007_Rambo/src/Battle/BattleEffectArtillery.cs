/*
 * Scales a child transform by the inspector-set boost factor when the first damage argument is
 * true, otherwise back to 1.
 */
using haxe.root;
using UnityEngine;

namespace Rambo.Battle {
	public class BattleEffectArtillery : BattleEffectMesh, Fx.IDamageBattleEffect {
		[SerializeField]
		private Transform _scaleParent;
		[SerializeField]
		private float _boostScale = 1;

		public void InitDamageEffect(Array args) {
			float scale = 1;
			if (args != null && args.length >= 1 && (bool)args[0]) {
				scale = _boostScale;
			}
			_scaleParent.localScale = new Vector3(scale, scale, scale);
		}
	}
}
