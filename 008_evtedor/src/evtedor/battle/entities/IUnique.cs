namespace evtedor.battle.entities {
	/// <summary>
	/// Has an id unique among the entities of one battle.
	/// </summary>
	public interface IUnique : global::haxe.lang.IHxObject {
	}
}
