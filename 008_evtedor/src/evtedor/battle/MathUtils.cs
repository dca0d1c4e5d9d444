namespace evtedor.battle {
	/// <summary>
	/// Integer geometry for the battle, the same on every machine.
	/// </summary>
	public class MathUtils : global::haxe.lang.HxObject {
		public MathUtils(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MathUtils() {
		}
		
		
		/// <summary>
		/// Sines of the whole degrees 0 to 180, scaled by 1048576. Angles past 180 are read as 360
		/// minus the angle, negated; a cosine is the sine of the angle plus 90.
		/// </summary>
		public static int[] sinTable = new int[]{
			0, 18300, 36595, 54878, 73145, 91389, 109606, 127789, 145934, 164033, 182083, 200078,
			218011, 235878, 253673, 271391, 289027, 306574, 324028, 341383, 358634, 375776, 392803, 409711,
			426494, 443147, 459665, 476044, 492277, 508360, 524288, 540057, 555661, 571095, 586356, 601438,
			616338, 631049, 645568, 659890, 674012, 687928, 701634, 715127, 728402, 741455, 754282, 766880,
			779244, 791370, 803256, 814897, 826289, 837430, 848316, 858943, 869309, 879410, 889243, 898805,
			908093, 917105, 925838, 934288, 942454, 950333, 957922, 965219, 972223, 978930, 985339, 991448,
			997255, 1002758, 1007956, 1012847, 1017429, 1021701, 1025662, 1029311, 1032646, 1035666, 1038371, 1040760,
			1042832, 1044586, 1046022, 1047139, 1047937, 1048416, 1048576, 1048416, 1047937, 1047139, 1046022, 1044586,
			1042832, 1040760, 1038371, 1035666, 1032646, 1029311, 1025662, 1021701, 1017429, 1012847, 1007956, 1002758,
			997255, 991448, 985339, 978930, 972223, 965219, 957922, 950333, 942454, 934288, 925838, 917105,
			908093, 898805, 889243, 879410, 869309, 858943, 848316, 837430, 826289, 814897, 803256, 791370,
			779244, 766880, 754282, 741455, 728402, 715127, 701634, 687928, 674012, 659890, 645568, 631049,
			616338, 601438, 586356, 571095, 555661, 540057, 524288, 508360, 492277, 476044, 459665, 443147,
			426494, 409711, 392803, 375776, 358634, 341383, 324028, 306574, 289027, 271391, 253673, 235878,
			218011, 200078, 182083, 164033, 145934, 127789, 109606, 91389, 73145, 54878, 36595, 18300,
			0
		};
		
		/// <summary>
		/// Whether (x, y) lies inside the polygon, by the even-odd rule over its edges. A point on
		/// a left or bottom edge counts as inside.
		/// </summary>
		public static bool ptInPoly(int x, int y, global::haxe.root.Array verts) {
			bool inside = false;
			int count = verts.length;
			int j = ( count - 1 );
			int i = 0;
			while (( i < count )) {
				global::evtedor.battle.Vec2 a = ((global::evtedor.battle.Vec2) (verts.__get(i)) );
				global::evtedor.battle.Vec2 b = ((global::evtedor.battle.Vec2) (verts.__get(j)) );
				if (( ( a.y > y ) != ( b.y > y ) )) {
					// The edge crosses the horizontal line through y; the crossing is compared with
					// x without dividing, in longs so large maps cannot overflow.
					long lhs = ( ((long) (( x - a.x )) ) * ( b.y - a.y ) );
					long rhs = ( ((long) (( b.x - a.x )) ) * ( y - a.y ) );
					if (( ( b.y > a.y ) ? ( lhs < rhs ) : ( lhs > rhs ) )) {
						inside = ! (inside) ;
					}
					
				}
				
				j = i++;
			}
			
			return inside;
		}
		
		
		/// <summary>
		/// Whether the rectangle and the convex polygon overlap: a corner of one inside the other,
		/// or an edge of the polygon crossing the rectangle.
		/// </summary>
		public static bool intersectRectPoly(int minX, int minY, int maxX, int maxY, global::haxe.root.Array poly) {
			int count = poly.length;
			int i = 0;
			while (( i < count )) {
				global::evtedor.battle.Vec2 p = ((global::evtedor.battle.Vec2) (poly.__get(i++)) );
				if (( ( ( ( p.x >= minX ) && ( p.x <= maxX ) ) && ( p.y >= minY ) ) && ( p.y <= maxY ) )) {
					return true;
				}
				
			}
			
			global::haxe.root.Array corners = new global::haxe.root.Array(new object[]{new global::evtedor.battle.Vec2(minX, minY), new global::evtedor.battle.Vec2(maxX, minY), new global::evtedor.battle.Vec2(maxX, maxY), new global::evtedor.battle.Vec2(minX, maxY)});
			i = 0;
			while (( i < 4 )) {
				global::evtedor.battle.Vec2 c = ((global::evtedor.battle.Vec2) (corners.__get(i++)) );
				if (global::evtedor.battle.MathUtils.ptInPoly(c.x, c.y, poly)) {
					return true;
				}
				
			}
			
			i = 0;
			while (( i < count )) {
				global::evtedor.battle.Vec2 a = ((global::evtedor.battle.Vec2) (poly.__get(i)) );
				global::evtedor.battle.Vec2 b = ((global::evtedor.battle.Vec2) (poly.__get(( ( i + 1 ) % count ))) );
				i++;
				int k = 0;
				while (( k < 4 )) {
					global::evtedor.battle.Vec2 c = ((global::evtedor.battle.Vec2) (corners.__get(k)) );
					global::evtedor.battle.Vec2 d = ((global::evtedor.battle.Vec2) (corners.__get(( ( k + 1 ) % 4 ))) );
					k++;
					if (global::evtedor.battle.MathUtils.segmentsCross(a.x, a.y, b.x, b.y, c.x, c.y, d.x, d.y)) {
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Whether segment a-b and segment c-d touch.
		/// </summary>
		public static bool segmentsCross(int ax, int ay, int bx, int by, int cx, int cy, int dx, int dy) {
			long d1 = global::evtedor.battle.MathUtils.cross(cx, cy, dx, dy, ax, ay);
			long d2 = global::evtedor.battle.MathUtils.cross(cx, cy, dx, dy, bx, by);
			long d3 = global::evtedor.battle.MathUtils.cross(ax, ay, bx, by, cx, cy);
			long d4 = global::evtedor.battle.MathUtils.cross(ax, ay, bx, by, dx, dy);
			if (( ( ( ( d1 > 0 ) && ( d2 < 0 ) ) || ( ( d1 < 0 ) && ( d2 > 0 ) ) ) && ( ( ( d3 > 0 ) && ( d4 < 0 ) ) || ( ( d3 < 0 ) && ( d4 > 0 ) ) ) )) {
				return true;
			}
			
			return ( ( ( ( ( d1 == 0 ) && global::evtedor.battle.MathUtils.onSegment(cx, cy, dx, dy, ax, ay) ) || ( ( d2 == 0 ) && global::evtedor.battle.MathUtils.onSegment(cx, cy, dx, dy, bx, by) ) ) || ( ( d3 == 0 ) && global::evtedor.battle.MathUtils.onSegment(ax, ay, bx, by, cx, cy) ) ) || ( ( d4 == 0 ) && global::evtedor.battle.MathUtils.onSegment(ax, ay, bx, by, dx, dy) ) );
		}
		
		
		public static long cross(int ax, int ay, int bx, int by, int px, int py) {
			return ( ( ((long) (( bx - ax )) ) * ( py - ay ) ) - ( ((long) (( by - ay )) ) * ( px - ax ) ) );
		}
		
		
		public static bool onSegment(int ax, int ay, int bx, int by, int px, int py) {
			return ( ( ( ( px >= global::System.Math.Min(ax, bx) ) && ( px <= global::System.Math.Max(ax, bx) ) ) && ( py >= global::System.Math.Min(ay, by) ) ) && ( py <= global::System.Math.Max(ay, by) ) );
		}
		
		
		/// <summary>
		/// Squared distance from the point to the segment a-b, 0 on the segment.
		/// </summary>
		public static long segmentDistSq(int ax, int ay, int bx, int by, int px, int py) {
			long vx = ( bx - ax );
			long vy = ( by - ay );
			long wx = ( px - ax );
			long wy = ( py - ay );
			long len = ( ( vx * vx ) + ( vy * vy ) );
			long dot = ( ( vx * wx ) + ( vy * wy ) );
			if (( ( len == 0 ) || ( dot <= 0 ) )) {
				return ( ( wx * wx ) + ( wy * wy ) );
			}
			
			if (( dot >= len )) {
				long ex = ( px - bx );
				long ey = ( py - by );
				return ( ( ex * ex ) + ( ey * ey ) );
			}
			
			long cx = ( ( ( vx * dot ) / len ) - wx );
			long cy = ( ( ( vy * dot ) / len ) - wy );
			return ( ( cx * cx ) + ( cy * cy ) );
		}
		
		
	}
}
