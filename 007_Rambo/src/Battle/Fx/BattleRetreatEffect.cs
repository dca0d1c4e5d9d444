/*
 * Finds, among the deploy effects under the same parent, the one whose squad id matches args[0],
 * and asks it to retreat when this effect starts. The reference is cleared afterwards, so the
 * retreat is requested once.
 */
using System.Linq;
using evtedor.battle;

namespace Rambo.Battle.Fx
{
    public class BattleRetreatEffect : LocationEffect
    {
        protected BattleDeployEffect _effect;

        public override void Init(State state, haxe.root.Array args, IFxDataProvider fxDataProvider) {
            var deployEffects = transform.parent.GetComponentsInChildren<BattleDeployEffect>();
            var squadId = (int)args[0];
            _effect = deployEffects.FirstOrDefault(e => e.SquadId == squadId);
        }

        public override void StartEffect() {
            base.StartEffect();

            if(_effect != null) {
                _effect.Retreat();
                _effect = null;
            }
        }
    }
}
