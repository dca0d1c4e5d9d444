namespace evtedor.battle.entities {
	/// <summary>
	/// Has battle stats that skills and effects change.
	/// </summary>
	public interface IStatOwner : global::haxe.lang.IHxObject {
	}
}
