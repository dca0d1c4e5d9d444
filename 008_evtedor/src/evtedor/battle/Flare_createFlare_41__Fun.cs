/*
 * Query callback for createFlare that keeps the nearest defender unit strictly inside the current
 * squared bound. Each closer unit replaces the stored target and becomes the new bound, and the
 * bound is returned. Example: a search at (0,0) with bound 256 and a unit at (3,4) gives distSq
 * 9+16 = 25, so 25 becomes the bound.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class Flare_createFlare_41__Fun : global::haxe.lang.Function {
		
		public global::evtedor.battle.entities.Entity[] targetObj;
		
		public int[] queryRangeSq;
		
		public int posY;
		
		public int posX;
		
		
		public Flare_createFlare_41__Fun(global::evtedor.battle.entities.Entity[] targetObj, int[] queryRangeSq, int posY, int posX) : base(1, 1) {
			this.targetObj = targetObj;
			this.queryRangeSq = queryRangeSq;
			this.posY = posY;
			this.posX = posX;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (__fn_dyn1) );
			int distX = unit.posX - this.posX;
			int distY = unit.posY - this.posY;
			int distSq = ((int) (((int) ((((int) ((distX * distX))) + ((int) ((distY * distY))))) )) );
			if (( distSq < this.queryRangeSq[0] )) {
				this.targetObj[0] = unit;
				this.queryRangeSq[0] = distSq;
			}
			return ((double) (this.queryRangeSq[0]) );
		}
		
	}
}
