namespace evtedor.battle.skills {
	/// <summary>
	/// A skill effect that reaches the objects within a range of its hero.
	/// </summary>
	public interface RangeSkill : global::haxe.lang.IHxObject {
		
		/// <summary>
		/// Whether the skill acts on a building of that def id.
		/// </summary>
		bool isApplicableBuildingDefId(string defId);
		
	}
}
