/*
 * Applies damage to living units in a ring around a captured point: strictly farther than
 * minRangeSq and no farther than maxRangeSq. The damage each unit reports is added to
 * totalAppliedDamage[0], a one-slot array shared with the callback's creator. Every call returns
 * queryRangeSq.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Hurts each living unit in the ring between the squared minimum and maximum ranges.
	/// </summary>
	public class Unit_splashDamageUnits_1360__Fun : global::haxe.lang.Function {
		public Unit_splashDamageUnits_1360__Fun(int queryRangeSq, int posY, int posX, int minRangeSq, int maxRangeSq, int damage, int[] totalAppliedDamage, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.queryRangeSq = queryRangeSq;
			this.posY = posY;
			this.posX = posX;
			this.minRangeSq = minRangeSq;
			this.maxRangeSq = maxRangeSq;
			this.damage = damage;
			this.totalAppliedDamage = totalAppliedDamage;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			int dx = ( unit.posX - this.posX );
			int dy = ( unit.posY - this.posY );
			int distSq = ( ( dx * dx ) + ( dy * dy ) );
			// With minRangeSq 0, a unit exactly on the point is skipped. With minRangeSq 9 and
			// maxRangeSq 49, distSq 9 is skipped, 10 through 49 are hit, and 50 is skipped.
			if (( ( ( unit.health > 0 ) && ( distSq > this.minRangeSq ) ) && ( distSq <= this.maxRangeSq ) )) {
				// Credits me as the attacker with its def.damageSource.
				this.totalAppliedDamage[0] += unit.takeDamage(this.damage, this.me.def.damageSource, this.me);
			}
			
			return ((double) (this.queryRangeSq) );
		}
		
		
		public int queryRangeSq;
		
		public int posY;
		
		public int posX;
		
		public int minRangeSq;
		
		public int maxRangeSq;
		
		public int damage;
		
		public int[] totalAppliedDamage;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
