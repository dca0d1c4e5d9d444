/*
 * Sets the object's uniform scale from a percentage in the first Init argument, so 150 gives 1.5.
 */
using haxe.root;
using UnityEngine;

namespace Rambo.Battle {
	public class BattleEffectMeshScaled : BattleEffectMesh {
		public override void Init(evtedor.battle.State state, Array args, evtedor.battle.IFxDataProvider fxDataProvider) {
			base.Init(state, args, fxDataProvider);
			if (args.length > 0) {
				int scale100 = (int)args[0];
				float relativeScale = (float)scale100 * 0.01f;
				transform.localScale = Vector3.one * relativeScale;
			}
		}
	}
}
