/*
 * Size effect for units only: each unit's SpawnUnits does the work, and asking for a map item
 * handler throws NotSupportedException.
 */
using System;
using Rambo.Battle.View;

namespace Rambo.Battle.Fx
{
	public class BattleSpawnUnitsEffect : BattleSizeEffect
	{
		protected override EffectHandler GetUnitHandler( UnitView unit )
		{
			return unit.SpawnUnits;
		}

		protected override EffectHandler GetMapItemHandler( MapItem mapItem )
		{
			throw new NotSupportedException();
		}
	}
}
