/*
 * Object-query callback that adds buildings with positive health to the impact's target list when
 * pointDistSq from the hit point is strictly below the squared range. The unit callbacks, by
 * contrast, also include the boundary. Non-buildings and destroyed buildings are skipped, and the
 * range is returned in every case.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle.entities.units {
public class Tank_shoot_19__Fun_2 : global::haxe.lang.Function {
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
		public global::haxe.root.Array affectedtargets;
		
		
		public Tank_shoot_19__Fun_2(int hitPos_y, int hitPos_x, int damageRangeSq, global::haxe.root.Array affectedtargets) : base(1, 1) {
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq = damageRangeSq;
			this.affectedtargets = affectedtargets;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject o = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
			global::evtedor.battle.entities.Building b = ((object) (o)) as global::evtedor.battle.entities.Building;
			if (( ( (( b == default(object) )) || (( b.health <= 0 )) ) )) {
				return ((double) (this.damageRangeSq) );
			}
			if (( b.pointDistSq(this.hitPos_x, this.hitPos_y) < this.damageRangeSq )) {
				this.affectedtargets.push(b);
			}
			return ((double) (this.damageRangeSq) );
		}
		
	}
}
