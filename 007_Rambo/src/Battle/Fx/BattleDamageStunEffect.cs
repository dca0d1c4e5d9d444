/*
 * Size-based effect that gives its base class UnitView.Stun and MapItem.Stun as the handlers for
 * units and map items.
 */
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleDamageStunEffect : BattleSizeEffect
    {
        protected override EffectHandler GetUnitHandler(UnitView unit) {
            return new EffectHandler(unit.Stun);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem) {
            return new EffectHandler(mapItem.Stun);
        }
    }
}
