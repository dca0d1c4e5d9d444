/*
 * A one-argument callback that visits map objects near a resurrected unit. It heals those that are
 * standing buildings marked as affected by resurrection and within range, and appends their ids to
 * objects. Distance is measured from the captured unit's position as it is when the callback runs.
 * Every call returns queryRangeSq as it is.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Heals each standing building within range of a resurrected defender, those that take
	/// resurrection, by healthMult of its full health.
	/// </summary>
	public class Unit_doResurrect_499__Fun : global::haxe.lang.Function {
		public Unit_doResurrect_499__Fun(int queryRangeSq, global::haxe.root.Array objects, int rangeSq, double healthMult, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.queryRangeSq = queryRangeSq;
			this.objects = objects;
			this.rangeSq = rangeSq;
			this.healthMult = healthMult;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject obj = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
			// The as-cast gives null for any non-building object, and the first test then skips
			// it.
			global::evtedor.battle.entities.Building building = ( obj as global::evtedor.battle.entities.Building );
			// All four checks must hold; && stops at the first false one, so
			// isAffectedByResurrection and pointDistSq are only called on a standing building.
			if (( ( ( ( building != null ) && ( building.health > 0 ) ) && building.isAffectedByResurrection() ) && ( building.pointDistSq(this.me.posX, this.me.posY) <= this.rangeSq ) )) {
				// Heal is truncated full health: 1000 × 0.25 gives 250.
				building.changeHealth(((int) (( building.stats.health * this.healthMult )) ), false);
				this.objects.push(building.id);
			}
			
			return ((double) (this.queryRangeSq) );
		}
		
		
		public int queryRangeSq;
		
		public global::haxe.root.Array objects;
		
		public int rangeSq;
		
		public double healthMult;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
