/*
 * Object-query callback for createFlare that picks a building with positive health whose extent
 * box, bounds inclusive, contains the flare point. It returns -1 after storing the building, and 0
 * for non-buildings, destroyed buildings and misses. For example, a point at (10,10) matches a box
 * spanning 8..12 on both axes.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class Flare_createFlare_50__Fun : global::haxe.lang.Function {
		
		public global::evtedor.battle.entities.Entity[] targetObj;
		
		public int posY;
		
		public int posX;
		
		
		public Flare_createFlare_50__Fun(global::evtedor.battle.entities.Entity[] targetObj, int posY, int posX) : base(1, 1) {
			this.targetObj = targetObj;
			this.posY = posY;
			this.posX = posX;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject o = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
			global::evtedor.battle.entities.Building b = ((object) (o)) as global::evtedor.battle.entities.Building;
			if (( ( (( b == default(object) )) || (( b.health <= 0 )) ) )) {
				return ((double) ((default(int))) );
			}
			if (( ( ( (( ( ( ( this.posX >= b.extMinX ) ) && (( this.posX <= b.extMaxX )) ) )) && (( this.posY >= b.extMinY )) ) )) && (( this.posY <= b.extMaxY )) ) {
				this.targetObj[0] = b;
				return ((double) (-1) );
			}
			return ((double) ((default(int))) );
		}
		
	}
}
