/*
 * Damages every living unit within damageRangeSq of a fixed point captured when the callback is
 * made. It does not filter by side and excludes no unit. Every call returns damageRangeSq.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Hurts each living unit within the blast.
	/// </summary>
	public class Unit_explodeDamageUnits_523__Fun : global::haxe.lang.Function {
		public Unit_explodeDamageUnits_523__Fun(int posY, int posX, int damageRangeSq, int damage) : base(1, 1) {
			this.posY = posY;
			this.posX = posX;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			int dx = ( unit.posX - this.posX );
			int dy = ( unit.posY - this.posY );
			// The edge is included: with damageRangeSq 25, dx 3 and dy 4 are hit, while dx 4 and
			// dy 4 (32) are not.
			if (( ( unit.health > 0 ) && ( ( ( dx * dx ) + ( dy * dy ) ) <= this.damageRangeSq ) )) {
				// Passes source 0 and no attacker.
				unit.takeDamage(this.damage, 0, null);
			}
			
			return ((double) (this.damageRangeSq) );
		}
		
		
		public int posY;
		
		public int posX;
		
		public int damageRangeSq;
		
		public int damage;
		
	}
}
