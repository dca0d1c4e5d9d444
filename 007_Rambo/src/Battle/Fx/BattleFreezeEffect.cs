/*
 * Time-based freeze effect, definition id "freeze", that scales _scaleTarget uniformly by the
 * provider's range divided by 100 after the base Init; for example, a range of 300 gives scale 3.
 */
using UnityEngine;
using evtedor.battle;

namespace Rambo.Battle.Fx
{
    public class BattleFreezeEffect : BattleTimeEffect
    {
        [SerializeField] private Transform _scaleTarget;

        protected override string DefId {
            get { return "freeze"; }
        }

        public override void Init (State state, haxe.root.Array args, IFxDataProvider fxDataProvider) {
            base.Init(state, args, fxDataProvider);

            var size = (float) fxDataProvider.getRealRange()/100;

            SetEffectSize(size);
        }

        private void SetEffectSize(float size) {
            _scaleTarget.transform.localScale = size*Vector3.one;
        }
    }
}
