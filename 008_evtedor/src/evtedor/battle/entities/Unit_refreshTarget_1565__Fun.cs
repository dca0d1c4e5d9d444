/*
 * Scans units for the nearest living one, keeping it in result[0] and its squared distance in
 * maxDistSq[0]. Both are one-slot arrays shared with the creator, so they hold the answer after
 * the scan. The bound only shrinks, and each call returns the current bound.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Finds the nearest defender closer than the attacker's current target.
	/// </summary>
	public class Unit_refreshTarget_1565__Fun : global::haxe.lang.Function {
		public Unit_refreshTarget_1565__Fun(global::evtedor.battle.entities.Unit[] result, int[] maxDistSq, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.result = result;
			this.maxDistSq = maxDistSq;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			if (( unit.health > 0 )) {
				int dx = ( this.me.posX - unit.posX );
				int dy = ( this.me.posY - unit.posY );
				int distSq = ( ( dx * dx ) + ( dy * dy ) );
				// Strictly less, so on a tie the unit found first is kept. Example: bound 50,
				// distSq 49 replaces it, distSq 50 does not.
				if (( distSq < this.maxDistSq[0] )) {
					this.maxDistSq[0] = distSq;
					this.result[0] = unit;
				}
				
			}
			
			// Returns the bound as it stands after this unit, tightened if the unit became the
			// nearest.
			return ((double) (this.maxDistSq[0]) );
		}
		
		
		public global::evtedor.battle.entities.Unit[] result;
		
		public int[] maxDistSq;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
