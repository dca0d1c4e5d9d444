namespace evtedor.battle.entities.selection {
	/// <summary>
	/// Picks one target among the candidates a selector feeds it after a reset.
	/// </summary>
	public interface ITargetChooser : global::haxe.lang.IHxObject {
		void reset();
		
		bool check(global::evtedor.battle.entities.IBattleMember target);
		
		void add(global::evtedor.battle.entities.IBattleMember target);
		
		global::evtedor.battle.entities.IBattleMember choose();
		
	}
}
