/*
 * Time-based effect with definition id "deployMark" whose Init wraps the given data provider to
 * force a duration of 5000 before calling the base Init.
 */
using evtedor.battle;

namespace Rambo.Battle.Fx
{
    public class BattleDeployMarkEffect : BattleTimeEffect
    {
        public const int EffectDuration = 5000;

        protected override string DefId {
            get { return "deployMark"; }
        }

        public override void Init (State state, haxe.root.Array args, IFxDataProvider fxDataProvider) {
            var provider = new OverridableFxDataProvider(fxDataProvider);
            provider.SetDuration(EffectDuration);

            base.Init(state, args, provider);
        }
    }
}
