/*
 * Applies splash damage to standing buildings in a ring around a captured point. A building is hit
 * only if it is strictly farther than radiusSq and no farther than rangeSq. The damage each hit
 * returns is added into attackersTotalAppliedDamage[0]. That one-slot array is shared with the
 * code that created the callback, so the running total outlives each call. Every call returns
 * queryRangeSq.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Hurts each standing building whose footprint lies in the splash ring of an attacker's shot.
	/// </summary>
	public class Unit_makeSplashDamage_1388__Fun : global::haxe.lang.Function {
		public Unit_makeSplashDamage_1388__Fun(int rangeSq, int queryRangeSq, int radiusSq, int posY, int posX, int splashDamage, int[] attackersTotalAppliedDamage, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.rangeSq = rangeSq;
			this.queryRangeSq = queryRangeSq;
			this.radiusSq = radiusSq;
			this.posY = posY;
			this.posX = posX;
			this.splashDamage = splashDamage;
			this.attackersTotalAppliedDamage = attackersTotalAppliedDamage;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject obj = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
			global::evtedor.battle.entities.Building building = ( obj as global::evtedor.battle.entities.Building );
			if (( ( building != null ) && ( building.health > 0 ) )) {
				int distSq = building.pointDistSq(this.posX, this.posY);
				// With radiusSq 4 and rangeSq 36, distSq 4 is skipped, 5 through 36 are hit, and
				// 37 is skipped.
				if (( ( distSq > this.radiusSq ) && ( distSq <= this.rangeSq ) )) {
					// takeDamage's return is what gets summed, credited to me with its
					// def.damageSource.
					this.attackersTotalAppliedDamage[0] += building.takeDamage(this.splashDamage, this.me.def.damageSource, this.me);
				}
				
			}
			
			return ((double) (this.queryRangeSq) );
		}
		
		
		public int rangeSq;
		
		public int queryRangeSq;
		
		public int radiusSq;
		
		public int posY;
		
		public int posX;
		
		public int splashDamage;
		
		public int[] attackersTotalAppliedDamage;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
