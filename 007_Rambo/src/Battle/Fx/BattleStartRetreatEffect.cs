/*
 * Makes deploy effects retreat. Init gathers the BattleDeployEffect components under this object's
 * parent. The first StartEffect after that calls StartRetreat on each one and drops the list, so
 * later starts do nothing until Init runs again.
 */
using evtedor.battle;
using haxe.root;

namespace Rambo.Battle.Fx
{
    public class BattleStartRetreatEffect : LocationEffect
    {
        BattleDeployEffect[] _effects;

        public override void Init(State state, Array args, IFxDataProvider fxDataProvider)
        {
            _effects = transform.parent.GetComponentsInChildren<BattleDeployEffect>();
        }

        public override void StartEffect()
        {
            base.StartEffect();
            if(_effects != null)
            {
                int count = _effects.Length;
                for(int i = 0; i < count; i++)
                {
                    _effects[i].StartRetreat();
                }
                _effects = null;
            }
        }
    }
}
