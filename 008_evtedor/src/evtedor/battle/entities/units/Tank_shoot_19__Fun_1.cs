/*
 * Unit-query callback for the opposing side of a tank impact. A unit with health above 0, not
 * INACTIVE, and with a squared distance from the hit point no greater than the range is appended
 * to the shared target list. The range is returned unchanged. A unit at health 0 is skipped; with
 * range 64, a unit 8 away on one axis (8*8 = 64) is included.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle.entities.units {
public class Tank_shoot_19__Fun_1 : global::haxe.lang.Function {
		
		public global::haxe.root.Array targets;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq1;
		
		
		public Tank_shoot_19__Fun_1(global::haxe.root.Array targets, int hitPos_y, int hitPos_x, int damageRangeSq1) : base(1, 1) {
			this.targets = targets;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq1 = damageRangeSq1;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (__fn_dyn1) );
			if (( (( unit.health > 0 )) && (( unit.state != global::evtedor.battle.entities.UnitState.INACTIVE )) )) {
				int distX = unit.posX - this.hitPos_x;
				int distY = unit.posY - this.hitPos_y;
				int distSq = ((int) (((int) ((((int) ((distX * distX))) + ((int) ((distY * distY))))) )) );
				if (( distSq <= this.damageRangeSq1 )) {
					this.targets.push(unit);
				}
			}
			return ((double) (this.damageRangeSq1) );
		}
		
	}
}
