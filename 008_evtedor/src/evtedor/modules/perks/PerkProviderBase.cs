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
		/// The share by which the storages of a resource grow, from all sources (source null) or from
		/// one ("Skin", "Clan", "Statues").
		/// </summary>
		public virtual double getBuildingStorePerk(string resourceType, string source) {
			return this.getSourceValue(PerkProviderBase.getResourceTypeEffectId("Store", resourceType), source);
		}

		public virtual double getBuildingHealthPerk(string mapItemType, string source) {
			return this.getPerkTypeValue("battleBuilding", "Health", "mapItemType", mapItemType, source);
		}

		public virtual double getBuildingDamagePerk(string mapItemType, string source) {
			return this.getPerkTypeValue("battleBuilding", "Damage", "mapItemType", mapItemType, source);
		}

		public virtual double getAttackerUnitDamagePerk(string unitDefId, string source) {
			return this.getPerkTypeValue("unit", "Damage", "unit", unitDefId, source);
		}

		public virtual double getAttackerUnitHealPerk(string unitDefId, string source) {
			return this.getPerkTypeValue("unit", "Heal", "unit", unitDefId, source);
		}

		public virtual double getAttackerUnitHealthPerk(string unitDefId, string source) {
			return this.getPerkTypeValue("unit", "Health", "unit", unitDefId, source);
		}

		public virtual double getHeroAttackDamagePerk(string source) {
			return this.getSourceValue(PerkProviderBase.getHeroTypeEffectId("Damage", "Attack"), source);
		}

		public virtual double getHeroAttackHealthPerk(string source) {
			return this.getSourceValue(PerkProviderBase.getHeroTypeEffectId("Health", "Attack"), source);
		}

		public virtual double getHeroDefendDamagePerk(string source) {
			return this.getSourceValue(PerkProviderBase.getHeroTypeEffectId("Damage", "Defense"), source);
		}

		public virtual double getHeroDefendHealthPerk(string source) {
			return this.getSourceValue(PerkProviderBase.getHeroTypeEffectId("Health", "Defense"), source);
		}

		/// <summary>
		/// The value of an effect from all sources (source null), or the part of one source.
		/// </summary>
		protected double getSourceValue(string effectId, string source) {
			if (source == null) {
				return this.getValue(effectId);
			}
			object map = this.getSourceValueMap(effectId);
			return Reflect.hasField(map, source) ? Runtime.toDouble(Reflect.field(map, source)) : 0.0;
		}

		/// <summary>
		/// The sum over the perk types of the defs that boost that stat ("Damage", "Health", "Heal")
		/// of that target in battle: perkTypes.&lt;id&gt; = { battleBuilding: { type, mapItemType } } or
		/// { unit: { type, unit } }, as BattleConverter.convertPerkToSkill reads them.
		/// </summary>
		protected double getPerkTypeValue(string kind, string stat, string targetField, string target, string source) {
			object perkTypes = (this.idsProvider != null && this.idsProvider.defs != null) ? this.idsProvider.defs._get(new Array(new object[]{"perkTypes"})) : null;
			if (perkTypes == null) {
				return 0.0;
			}
			double sum = 0.0;
			Array ids = Reflect.fields(perkTypes);
			for (int i = 0; i < ids.length; i++) {
				string effectId = Runtime.toString(ids.__get(i));
				object perk = Reflect.field(Reflect.field(perkTypes, effectId), kind);
				if (perk != null && Runtime.toString(Reflect.field(perk, "type")) == stat && Runtime.toString(Reflect.field(perk, targetField)) == target) {
					sum += this.getSourceValue(effectId, source);
				}
			}
			return sum;
		}
	}
}
