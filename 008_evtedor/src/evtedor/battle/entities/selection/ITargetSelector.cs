namespace evtedor.battle.entities.selection {
	/// <summary>
	/// Finds a target, and tells whether a target chosen before is still good.
	/// </summary>
	public interface ITargetSelector : global::haxe.lang.IHxObject {
		global::evtedor.battle.entities.IBattleMember select();
		
		bool isValid(global::evtedor.battle.entities.IBattleMember target);
		
	}
}
