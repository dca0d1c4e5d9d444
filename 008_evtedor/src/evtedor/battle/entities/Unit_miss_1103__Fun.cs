namespace evtedor.battle.entities {
	/// <summary>
	/// Shows the missed shot landing at the point it was aimed at.
	/// </summary>
	public class Unit_miss_1103__Fun : global::haxe.lang.Function {
		public Unit_miss_1103__Fun(global::evtedor.battle.Vec2f targPos, global::evtedor.battle.entities.Unit me) : base(0, 0) {
			this.targPos = targPos;
			this.me = me;
		}
		
		
		public override object __hx_invoke0_o() {
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				global::evtedor.battle.State.instance.eventHandler.UnitMiss(this.me.id, this.targPos);
			}
			
			return null;
		}
		
		
		public global::evtedor.battle.Vec2f targPos;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
