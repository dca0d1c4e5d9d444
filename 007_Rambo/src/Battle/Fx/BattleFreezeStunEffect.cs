/*
 * Size-based effect handing its base class UnitView.Freeze and MapItem.Freeze as the handlers for
 * units and map items.
 */
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleFreezeStunEffect : BattleSizeEffect
    {
        protected override EffectHandler GetUnitHandler(UnitView unit) {
            return new EffectHandler(unit.Freeze);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem) {
            return new EffectHandler(mapItem.Freeze);
        }
    }
}
