namespace evtedor.modules.player {
	/// <summary>
	/// The level of the player or clan now.
	/// </summary>
	public interface CurrentLevelProvider : global::haxe.lang.IHxObject {
		int getCurrentLevel();
	}
}
