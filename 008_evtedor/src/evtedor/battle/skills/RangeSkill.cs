namespace evtedor.battle.skills {
	/// <summary>
	/// A skill effect that reaches the objects within a range of its hero.
	/// </summary>
	public interface RangeSkill : global::haxe.lang.IHxObject {
	}
}
