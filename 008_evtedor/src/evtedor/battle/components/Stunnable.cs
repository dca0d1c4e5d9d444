namespace evtedor.battle.components {
	/// <summary>
	/// Can be stunned through a Stun component, which calls enterStun and leaveStun.
	/// </summary>
	public interface Stunnable : global::haxe.lang.IHxObject {
		bool canStun();
		
		void enterStun();
		
		void leaveStun();
		
		bool get_inStun();
		
		int get_stunStartTime();
		
	}
}
