namespace evtedor.modules.player {
	/// <summary>
	/// The level that an amount of experience reaches.
	/// </summary>
	public interface LevelProvider : global::haxe.lang.IHxObject {
		int getLevel(int exp);
	}
}
