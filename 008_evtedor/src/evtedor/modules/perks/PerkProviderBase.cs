using haxe.lang;
using haxe.root;

namespace evtedor.modules.perks {
	/// <summary>
	/// A source of perks. Effect ids are the perk type and its target joined by "_": MineProduce_wood,
	/// ZoneProduce_wood, Store_wood, HeroHealth_Attack. A source with no perks gives 0.
	/// </summary>
	public class PerkProviderBase : HxObject, IPerksProvider {
		public PerkIdProvider idsProvider;

		public PerkProviderBase(EmptyObject empty) {
		}

		public PerkProviderBase(PerkIdProvider idsProvider) {
			PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(this, idsProvider);
		}

		public static void __hx_ctor_rambo_modules_perks_PerkProviderBase(PerkProviderBase __hx_this, PerkIdProvider idsProvider) {
			__hx_this.idsProvider = idsProvider;
		}

		public static string getMineProduceEffectId(string resourceType) {
			return "MineProduce_" + resourceType;
		}

		public static string getZoneProduceEffectId(string resourceType) {
			return "ZoneProduce_" + resourceType;
		}

		public static string getResourceTypeEffectId(string perkType, string resourceType) {
			return perkType + "_" + resourceType;
		}

		public static string getHeroTypeEffectId(string stat, string role) {
			return "Hero" + stat + "_" + role;
		}

		public virtual double getValue(string effectId) {
			return 0.0;
		}

		public virtual object getSourceValueMap(string effectId) {
			return new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
		}

		/// <summary>
		/// The share by which the storages of a resource grow.
		/// </summary>
		public virtual double getBuildingStorePerk(string resourceType, string defId) {
			return this.getValue(PerkProviderBase.getResourceTypeEffectId("Store", resourceType));
		}
	}
}
