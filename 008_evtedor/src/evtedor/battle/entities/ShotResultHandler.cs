namespace evtedor.battle.entities {
	/// <summary>
	/// Learns what its shots did once they land.
	/// </summary>
	public interface ShotResultHandler : global::haxe.lang.IHxObject {
	}
}
