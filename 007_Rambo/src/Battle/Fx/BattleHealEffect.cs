/*
 * Size-based effect that supplies UnitView.Heal and MapItem.Heal as its unit and map item
 * handlers; it is declared in namespace Battle.Fx.
 */
using evtedor.battle;
using Rambo.Battle.Fx;
using Rambo.Battle.View;

namespace Battle.Fx
{
    public class BattleHealEffect : BattleSizeEffect
    {
        protected override EffectHandler GetUnitHandler(UnitView unit) {
            return new EffectHandler(unit.Heal);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem) {
            return new EffectHandler(mapItem.Heal);
        }
    }
}
