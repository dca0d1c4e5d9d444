/*
 * Size-based effect handing its base class UnitView.Shock for units; for map items it returns
 * null, giving them no shock handler.
 */
using evtedor.battle;
using UnityEngine;
using Elravan.Log;
using Rambo.Battle.Visualization;
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
    public class BattleShockEffect : BattleSizeEffect  
    {
        protected override EffectHandler GetUnitHandler(UnitView unit)
        {
			return new EffectHandler(unit.Shock);
        }

        protected override EffectHandler GetMapItemHandler(MapItem mapItem)
        {
            return null;
        }
    }
}
