namespace evtedor.modules {
	/// <summary>
	/// Told of the player's new level when the experience raises it.
	/// </summary>
	public interface IPlayerChangeListener : global::haxe.lang.IHxObject {
		void levelChanged(int level);
	}
}
