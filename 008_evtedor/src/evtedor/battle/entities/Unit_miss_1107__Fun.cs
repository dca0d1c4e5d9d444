namespace evtedor.battle.entities {
	/// <summary>
	/// A missed shot with nobody watching: nothing to do when it lands.
	/// </summary>
	public class Unit_miss_1107__Fun : global::haxe.lang.Function {
		public static global::evtedor.battle.entities.Unit_miss_1107__Fun __hx_current;
		
		public Unit_miss_1107__Fun() : base(0, 0) {
		}
		
		
		public override object __hx_invoke0_o() {
			return null;
		}
		
		
	}
}
