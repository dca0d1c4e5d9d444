/*
 * Zone effect with no location effect type that applies to map items taking part in battle, except
 * those whose battle type is "Mine".
 */
using Rambo.Battle.Fx;

namespace Rambo.Models
{
	public class StanResistanceZoneEffect : IMapZoneEffect
	{
		public LocationEffectType EffectType {
			get { return LocationEffectType.None; }
		}

		public bool CanAppliedTo(IMapItemModel item)
		{
			return !item.IsMapItemIgnoredInBattle() &&  item.MapItemDef.battleType != "Mine";
		}
	}
}
