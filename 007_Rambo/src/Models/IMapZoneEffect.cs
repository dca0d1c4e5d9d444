/*
 * A zone effect type plus a check of whether it applies to a map item.
 */
using Rambo.Battle.Fx;

namespace Rambo.Models {
	public interface IMapZoneEffect {
		LocationEffectType EffectType { get; }
		bool CanAppliedTo(IMapItemModel item);
	}
}
