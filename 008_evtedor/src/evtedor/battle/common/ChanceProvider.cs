namespace evtedor.battle.common {
	/// <summary>
	/// Has a chance in percent.
	/// </summary>
	public interface ChanceProvider : global::haxe.lang.IHxObject {
		int getChance();
		
	}
}
