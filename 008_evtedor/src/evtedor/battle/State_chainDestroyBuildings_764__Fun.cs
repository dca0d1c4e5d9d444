/*
 * Compares two buildings for a sort, first by squared distance to the HQ that the owning State
 * holds at the moment of each call, then by id difference.
 */
namespace evtedor.battle {
	/// <summary>
	/// Orders the standing buildings for the chain destruction: nearest to the HQ first, and in
	/// their entity order at equal distance.
	/// </summary>
	public class State_chainDestroyBuildings_764__Fun : global::haxe.lang.Function {
		public State_chainDestroyBuildings_764__Fun(global::evtedor.battle.State _gthis) : base(2, 1) {
			this._gthis = _gthis;
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			// Each building is taken from the dynamic argument, or from the float slot when the
			// dynamic one is undefined.
			global::evtedor.battle.entities.Building a = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Building) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Building) (__fn_dyn1) )) );
			global::evtedor.battle.entities.Building b = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Building) (((object) (__fn_float2) )) )) : (((global::evtedor.battle.entities.Building) (__fn_dyn2) )) );
			global::evtedor.battle.entities.objects.HQ hq = this._gthis.hq;
			// Squared distances keep the same order as real distances, so no square root is
			// needed: 9 against 16 puts a before b.
			int da = a.pointDistSq(hq.posX, hq.posY);
			int db = b.pointDistSq(hq.posX, hq.posY);
			if (( da != db )) {
				return ( (( da < db )) ? (-1.0) : (1.0) );
			}
			
			// At equal distance, ids 7 and 3 give 4.0, which puts b first; equal ids give 0.
			return ((double) (( a.id - b.id )) );
		}
		
		
		public global::evtedor.battle.State _gthis;
		
	}
}
