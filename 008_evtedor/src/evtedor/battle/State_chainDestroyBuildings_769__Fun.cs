namespace evtedor.battle {
	/// <summary>
	/// Brings down the next building of the chain, then schedules itself 100 later while any are
	/// left. A building that fell meanwhile is skipped over. No energy is gained from these.
	/// </summary>
	public class State_chainDestroyBuildings_769__Fun : global::haxe.lang.Function {
		public State_chainDestroyBuildings_769__Fun(global::haxe.lang.Function[] destroy, int[] t, global::haxe.root.Array sorter, global::evtedor.battle.State _gthis) : base(0, 0) {
			this.destroy = destroy;
			this.t = t;
			this.sorter = sorter;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o() {
			global::evtedor.battle.entities.Building building = ((global::evtedor.battle.entities.Building) (this.sorter.shift()) );
			if (( ( building != null ) && ( building.health > 0 ) )) {
				building.changeHealth(-building.health, false);
			}
			
			if (( this.sorter.length > 0 )) {
				this.t[0] += 100;
				this._gthis.scheduler.addTimeout(this.t[0], this.destroy[0]);
			}
			
			return null;
		}
		
		
		public global::haxe.lang.Function[] destroy;
		
		public int[] t;
		
		public global::haxe.root.Array sorter;
		
		public global::evtedor.battle.State _gthis;
		
	}
}
