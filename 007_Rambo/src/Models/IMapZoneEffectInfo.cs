/*
 * Display info for a zone effect: type, icon, description and power.
 */
using Rambo.Battle.Fx;

namespace Rambo.Models {
	public interface IMapZoneEffectInfo {
		LocationEffectType EffectType { get; }
		string Icon { get; }
		string Description { get; }
		int Power { get; }
	}
}
