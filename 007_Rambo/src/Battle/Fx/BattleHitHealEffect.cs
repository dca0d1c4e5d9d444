/*
 * Size-based effect supplying UnitView.HitHeal and MapItem.HitHeal as the handlers its base class
 * uses for units and map items.
 */
using evtedor.battle;
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleHitHealEffect : BattleSizeEffect
    {
        protected override EffectHandler GetUnitHandler(UnitView unit) {
            return new EffectHandler(unit.HitHeal);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem) {
            return new EffectHandler(mapItem.HitHeal);
        }
    }
}
