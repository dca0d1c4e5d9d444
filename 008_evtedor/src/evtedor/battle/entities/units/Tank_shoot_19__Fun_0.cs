/*
 * Unit-query callback for a friendly-fire tank impact. Each attacker unit that has positive
 * health, is not INACTIVE and lies within the squared damage range, boundary included, is appended
 * to the shared target list. It returns the range in every case. For example, a hit at (100,100)
 * and a unit at (103,104) give 9+16 = 25, which is included when the range is 25.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle.entities.units {
public class Tank_shoot_19__Fun_0 : global::haxe.lang.Function {
		
		public global::haxe.root.Array targets1;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq2;
		
		
		public Tank_shoot_19__Fun_0(global::haxe.root.Array targets1, int hitPos_y, int hitPos_x, int damageRangeSq2) : base(1, 1) {
			this.targets1 = targets1;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq2 = damageRangeSq2;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (__fn_dyn1) );
			if (( (( unit.health > 0 )) && (( unit.state != global::evtedor.battle.entities.UnitState.INACTIVE )) )) {
				int distX = unit.posX - this.hitPos_x;
				int distY = unit.posY - this.hitPos_y;
				int distSq = ((int) (((int) ((((int) ((distX * distX))) + ((int) ((distY * distY))))) )) );
				if (( distSq <= this.damageRangeSq2 )) {
					this.targets1.push(unit);
				}
			}
			return ((double) (this.damageRangeSq2) );
		}
		
	}
}
