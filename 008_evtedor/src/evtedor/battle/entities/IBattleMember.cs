namespace evtedor.battle.entities {
	/// <summary>
	/// A unit or a map object that can be chosen as a target.
	/// </summary>
	public interface IBattleMember : global::haxe.lang.IHxObject, global::evtedor.battle.entities.Target, global::evtedor.battle.entities.IPlace {
		int pointDistSq(int posX, int posY);
		
		bool get_defender();
		
		int get_priority();
		
		bool get_inStun();
		
		int get_weight();
		
	}
}
