namespace evtedor.battle.entities {
	/// <summary>
	/// Finds the nearest obstacle across the unit's way: an obstacle or a standing building, not
	/// the unit's own target, whose box the way crosses.
	/// </summary>
	public class Unit_updateSubGoal_615__Fun : global::haxe.lang.Function {
		public Unit_updateSubGoal_615__Fun(int[] targY, int[] targX, global::evtedor.battle.entities.HitResult[] result, global::evtedor.battle.entities.MapObject[] nearest, global::evtedor.battle.entities.Unit me) : base(1, 0) {
			this.targY = targY;
			this.targX = targX;
			this.result = result;
			this.nearest = nearest;
			this.me = me;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject obj = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
			if (! (( obj is global::evtedor.battle.entities.Obstacle )) ) {
				return false;
			}
			
			global::evtedor.battle.entities.Building building = ( obj as global::evtedor.battle.entities.Building );
			if (( ( ( building != null ) && ( building.health <= 0 ) ) || ( ((object) (obj) ) == ((object) (this.me.target) ) ) )) {
				return false;
			}
			
			int x0 = this.me.posX;
			int y0 = this.me.posY;
			int x1 = this.targX[0];
			int y1 = this.targY[0];
			// Only a way through the inside of the box counts: one that runs along an edge or
			// touches a corner goes around it already.
			int minX = ( obj.minX + 1 );
			int minY = ( obj.minY + 1 );
			int maxX = ( obj.maxX - 1 );
			int maxY = ( obj.maxY - 1 );
			bool inside = ( ( ( ( x0 >= minX ) && ( x0 <= maxX ) ) && ( y0 >= minY ) ) && ( y0 <= maxY ) );
			int side = 0;
			if (global::evtedor.battle.MathUtils.segmentsCross(x0, y0, x1, y1, minX, minY, maxX, minY)) {
				side = 1;
			}
			else if (global::evtedor.battle.MathUtils.segmentsCross(x0, y0, x1, y1, maxX, minY, maxX, maxY)) {
				side = 2;
			}
			else if (global::evtedor.battle.MathUtils.segmentsCross(x0, y0, x1, y1, maxX, maxY, minX, maxY)) {
				side = 3;
			}
			else if (global::evtedor.battle.MathUtils.segmentsCross(x0, y0, x1, y1, minX, maxY, minX, minY)) {
				side = 4;
			}
			
			if (( ! (inside) && ( side == 0 ) )) {
				return false;
			}
			
			// The distance to the box from the unit decides which obstacle is met first.
			int dx = ( (( x0 < obj.minX )) ? (( obj.minX - x0 )) : (( (( x0 > obj.maxX )) ? (( x0 - obj.maxX )) : (0) )) );
			int dy = ( (( y0 < obj.minY )) ? (( obj.minY - y0 )) : (( (( y0 > obj.maxY )) ? (( y0 - obj.maxY )) : (0) )) );
			int distance = ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) );
			if (( distance < this.result[0].distance )) {
				this.result[0] = new global::evtedor.battle.entities.HitResult(distance, side, true);
				this.nearest[0] = obj;
			}
			
			return false;
		}
		
		
		public int[] targY;
		
		public int[] targX;
		
		public global::evtedor.battle.entities.HitResult[] result;
		
		public global::evtedor.battle.entities.MapObject[] nearest;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
