namespace evtedor.modules.perks {
	/// <summary>
	/// The bonus of a perk effect from some source of perks, its parts by source, and the bonuses the
	/// client shows by what they boost.
	/// </summary>
	public interface IPerksProvider : global::haxe.lang.IHxObject {
		double getValue(string effectId);
		object getSourceValueMap(string effectId);
		double getBuildingStorePerk(string resourceType, string source);
		double getBuildingHealthPerk(string mapItemType, string source);
		double getBuildingDamagePerk(string mapItemType, string source);
		double getAttackerUnitDamagePerk(string unitDefId, string source);
		double getAttackerUnitHealPerk(string unitDefId, string source);
		double getAttackerUnitHealthPerk(string unitDefId, string source);
		double getHeroAttackDamagePerk(string source);
		double getHeroAttackHealthPerk(string source);
		double getHeroDefendDamagePerk(string source);
		double getHeroDefendHealthPerk(string source);
	}
}
