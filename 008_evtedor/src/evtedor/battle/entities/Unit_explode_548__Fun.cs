/*
 * Damages standing buildings near a captured unit, once per visited map object. Distance uses me's
 * position as read at call time, not a copy taken at construction. The value returned is
 * queryRangeSq, which is kept separate from the damageRangeSq used for the hit test.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Hurts each standing building whose footprint is within the blast of a dying attacker.
	/// </summary>
	public class Unit_explode_548__Fun : global::haxe.lang.Function {
		public Unit_explode_548__Fun(int queryRangeSq, int damageRangeSq, int damage, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.queryRangeSq = queryRangeSq;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject obj = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
			// Anything that is not a Building becomes null here and is ignored.
			global::evtedor.battle.entities.Building building = ( obj as global::evtedor.battle.entities.Building );
			// Uses the building's own pointDistSq from me's point, inclusive of damageRangeSq.
			if (( ( ( building != null ) && ( building.health > 0 ) ) && ( building.pointDistSq(this.me.posX, this.me.posY) <= this.damageRangeSq ) )) {
				// Source 0 and a null attacker: no unit is credited with this damage.
				building.takeDamage(this.damage, 0, null);
			}
			
			return ((double) (this.queryRangeSq) );
		}
		
		
		public int queryRangeSq;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
