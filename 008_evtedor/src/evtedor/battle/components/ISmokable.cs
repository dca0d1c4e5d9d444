namespace evtedor.battle.components {
	/// <summary>
	/// Can stand in smoke, which hides it from targeting.
	/// </summary>
	public interface ISmokable : global::haxe.lang.IHxObject {
		bool get_inSmoke();
		
	}
}
