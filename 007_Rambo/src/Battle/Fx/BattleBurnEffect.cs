/*
 * Size-based effect that hands its base class the burn handlers: UnitView.Burn for units and
 * MapItem.Burn for map items.
 */
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleBurnEffect : BattleSizeEffect
    {
        protected override EffectHandler GetUnitHandler(UnitView unit) {
            return new EffectHandler(unit.Burn);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem) {
            return new EffectHandler(mapItem.Burn);
        }
    }
}
