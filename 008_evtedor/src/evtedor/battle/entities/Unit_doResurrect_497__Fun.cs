/*
 * A one-argument callback that captures the resurrected unit, a squared range and a heal fraction.
 * Each call looks at one unit. If the unit qualifies, the callback heals it and appends its id to
 * the shared targets array. Every call returns queryRangeSq unchanged, so the value handed back
 * never narrows.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Heals each other living unit of the resurrected unit's side within range by healthMult of
	/// its full health, and lists it for the viewer.
	/// </summary>
	public class Unit_doResurrect_497__Fun : global::haxe.lang.Function {
		public Unit_doResurrect_497__Fun(int queryRangeSq, global::haxe.root.Array targets, int rangeSq, double healthMult, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.queryRangeSq = queryRangeSq;
			this.targets = targets;
			this.rangeSq = rangeSq;
			this.healthMult = healthMult;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			int dx = ( unit.posX - this.me.posX );
			int dy = ( unit.posY - this.me.posY );
			// Skips me itself, dead units (health 0 or less) and units outside the circle. The
			// squared compare needs no root: with rangeSq 100, dx 6 and dy 8 pass (36 + 64 = 100),
			// but dx 7 and dy 8 do not.
			if (( ( ( ((object) (unit) ) != ((object) (this.me) ) ) && ( unit.health > 0 ) ) && ( ( ( dx * dx ) + ( dy * dy ) ) <= this.rangeSq ) )) {
				// The heal is truncated: full health 250 × healthMult 0.3 gives 75.
				unit.changeHealth(((int) (( unit.stats.health * this.healthMult )) ));
				this.targets.push(unit.id);
			}
			
			return ((double) (this.queryRangeSq) );
		}
		
		
		public int queryRangeSq;
		
		public global::haxe.root.Array targets;
		
		public int rangeSq;
		
		public double healthMult;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
