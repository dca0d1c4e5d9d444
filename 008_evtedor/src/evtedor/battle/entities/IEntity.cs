namespace evtedor.battle.entities {
	/// <summary>
	/// A thing that takes part in the battle and is updated each step.
	/// </summary>
	public interface IEntity : global::haxe.lang.IHxObject {
	}
}
