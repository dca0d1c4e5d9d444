/*
 * Keeps two counters for each 8-unit cell over the contour's bounding box. blocked counts
 * obstacles and marks cells outside the contour; units counts the units heading for a cell. The
 * constructor sizes the grid and marks the outside cells. Occupy and release calls then raise and
 * lower the counts and need matching arguments, since a release undoes only the cells its occupy
 * touched. checkCell and findSpaceAt read both arrays to judge a cell, or to search for a free
 * one. World points become cells by a shift of 3 and subtracting the origin.
 */
namespace evtedor.battle {
	/// <summary>
	/// Which cells of the map (8 units a side) are taken, so units spread out instead of
	/// standing on one another. Cells outside the map's contour and under obstacles are blocked;
	/// a unit takes the cells under it, cellSize a side, at the point it is heading for.
	/// </summary>
	public class OccupancyMap : global::haxe.lang.HxObject {
		public OccupancyMap(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public OccupancyMap(global::evtedor.battle.ContourDef contour) {
			global::evtedor.battle.OccupancyMap.__hx_ctor_evtedor_battle_OccupancyMap(this, contour);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_OccupancyMap(global::evtedor.battle.OccupancyMap __hx_this, global::evtedor.battle.ContourDef contour) {
			// Shifting by 3 floors toward negative infinity, so a min.x of -1 gives an origin of
			// -1, whose cell covers x from -8 to -1.
			__hx_this.originX = ( contour.min.x >> 3 );
			__hx_this.originY = ( contour.min.y >> 3 );
			// Counts cells inclusively. A min.x of 0 and a max.x of 100 give origin 0, last cell
			// 12 and a width of 13, covering x from 0 to 103.
			__hx_this.width = ( ( ( contour.max.x >> 3 ) - __hx_this.originX ) + 1 );
			__hx_this.height = ( ( ( contour.max.y >> 3 ) - __hx_this.originY ) + 1 );
			// Both arrays start at 0 and share the row-major index cy * width + cx.
			__hx_this.units = new int[( __hx_this.width * __hx_this.height )];
			__hx_this.blocked = new int[( __hx_this.width * __hx_this.height )];
			int cy = 0;
			while (( cy < __hx_this.height )) {
				int cx = 0;
				while (( cx < __hx_this.width )) {
					// A cell counts as inside only if its centre, 4 units in from its corner, lies
					// in the polygon; a cell that is partly inside but whose centre is out gets
					// blocked.
					if (! (global::evtedor.battle.MathUtils.ptInPoly(( ( ( __hx_this.originX + cx ) * 8 ) + 4 ), ( ( ( __hx_this.originY + cy ) * 8 ) + 4 ), contour.verts)) ) {
						__hx_this.blocked[( ( cy * __hx_this.width ) + cx )] = 1;
					}
					
					cx++;
				}
				
				cy++;
			}
			
		}
		
		
		public int originX;
		
		public int originY;
		
		public int width;
		
		public int height;
		
		/// <summary>
		/// Units holding each cell.
		/// </summary>
		public int[] units;
		
		/// <summary>
		/// Obstacles over each cell, 1 for a cell outside the contour.
		/// </summary>
		public int[] blocked;
		
		/// <summary>
		/// Takes cell coordinates relative to the origin and returns -1 for any cell off the grid;
		/// every caller tests for -1 before indexing.
		/// </summary>
		public virtual int cellIndex(int cx, int cy) {
			if (( ( ( ( cx < 0 ) || ( cy < 0 ) ) || ( cx >= this.width ) ) || ( cy >= this.height ) )) {
				return -1;
			}
			
			return ( ( cy * this.width ) + cx );
		}
		
		
		/// <summary>
		/// Whether the cell at the point is free: on the map, not blocked and not taken.
		/// </summary>
		public virtual bool checkCell(int x, int y) {
			// Converts the world point to a cell relative to the origin; a point off the grid
			// counts as not free.
			int i = this.cellIndex(( ( x >> 3 ) - this.originX ), ( ( y >> 3 ) - this.originY ));
			return ( ( ( i >= 0 ) && ( this.blocked[i] == 0 ) ) && ( this.units[i] == 0 ) );
		}
		
		
		public virtual void occupyPoint(int x, int y, int cellSize) {
			this.markPoint(x, y, cellSize, 1);
		}
		
		
		public virtual void releasePoint(int x, int y, int cellSize) {
			this.markPoint(x, y, cellSize, -1);
		}
		
		
		/// <summary>
		/// Adds change to the cells of a square of cellSize cells (at least one) around the point.
		/// </summary>
		public virtual void markPoint(int x, int y, int cellSize, int change) {
			// A size below 1 becomes 1. The square starts (size-1)>>1 cells before the centre
			// cell. Size 3 starts one cell back and spans -1 to +1. Size 2 starts at the centre
			// cell and reaches one cell further in x and in y.
			int size = ( (( cellSize < 1 )) ? (1) : (cellSize) );
			int startX = ( ( ( x >> 3 ) - this.originX ) - ( ( size - 1 ) >> 1 ) );
			int startY = ( ( ( y >> 3 ) - this.originY ) - ( ( size - 1 ) >> 1 ) );
			int cy = startY;
			while (( cy < ( startY + size ) )) {
				int cx = startX;
				while (( cx < ( startX + size ) )) {
					int i = this.cellIndex(cx, cy);
					// Cells off the grid are skipped, so a unit at the edge marks only the part of
					// its square that lies on the grid.
					if (( i >= 0 )) {
						this.units[i] += change;
						// Releasing a cell that is already at 0 leaves it at 0.
						if (( this.units[i] < 0 )) {
							this.units[i] = 0;
						}
						
					}
					
					cx++;
				}
				
				cy++;
			}
			
		}
		
		
		public virtual void occupyRect(int minX, int minY, int maxX, int maxY) {
			this.markRect(minX, minY, maxX, maxY, 1);
		}
		
		
		public virtual void releaseRect(int minX, int minY, int maxX, int maxY) {
			this.markRect(minX, minY, maxX, maxY, -1);
		}
		
		
		/// <summary>
		/// Adds change to the cells whose centres lie inside the rectangle.
		/// </summary>
		public virtual void markRect(int minX, int minY, int maxX, int maxY, int change) {
			// Walks the whole grid and marks each cell whose centre lies within the bounds, both
			// ends included. With origin 0 the centres are 4, 12, 20, so minX 5 and maxX 20 mark
			// the cells at 12 and 20. It changes blocked, not units. Cells outside the contour
			// start at 1, so after an occupy and its release they are back at 1 and still blocked.
			int cy = 0;
			while (( cy < this.height )) {
				int centreY = ( ( ( this.originY + cy ) * 8 ) + 4 );
				if (( ( centreY >= minY ) && ( centreY <= maxY ) )) {
					int cx = 0;
					while (( cx < this.width )) {
						int centreX = ( ( ( this.originX + cx ) * 8 ) + 4 );
						if (( ( centreX >= minX ) && ( centreX <= maxX ) )) {
							this.blocked[( ( cy * this.width ) + cx )] += change;
						}
						
						cx++;
					}
					
				}
				
				cy++;
			}
			
		}
		
		
		/// <summary>
		/// A free spot for a unit at (posX, posY) heading for (x, y). A negative range asks for a
		/// spot within -range of (x, y); a range of 0 or more asks for a spot range away from
		/// (x, y) on the unit's side of it. The free cell nearest the wanted point is taken,
		/// searching outwards ring by ring; with none free the wanted point itself is returned.
		/// </summary>
		public virtual global::evtedor.battle.Vec2 findSpaceAt(int posX, int posY, int range, int x, int y) {
			int wantX = x;
			int wantY = y;
			// Without a negative range the search stops after 24 rings, an area 49 cells a side.
			int maxRing = 24;
			if (( range < 0 )) {
				// A range of -20 gives 20 >> 3 = 2, plus 1, so 3 rings.
				maxRing = ( ( ( -range ) >> 3 ) + 1 );
			}
			else {
				int dx = ( posX - x );
				int dy = ( posY - y );
				// The squares are summed as long so that large offsets cannot overflow int before
				// the square root, whose result is truncated.
				int dist = ((int) (global::System.Math.Sqrt(((double) (( ( ((long) (dx) ) * dx ) + ( ((long) (dy) ) * dy ) )) ))) );
				if (( dist > range )) {
					// Places the wanted point range units from the target along the line to the
					// unit. A target at (0,0), a unit at (30,40) and a range of 10 give dist 50
					// and a wanted point of (6,8).
					wantX = ( x + ( (( dist == 0 )) ? (0) : (( ( dx * range ) / dist )) ) );
					wantY = ( y + ( (( dist == 0 )) ? (0) : (( ( dy * range ) / dist )) ) );
				}
				else {
					// A unit already within range looks for space where it stands.
					wantX = posX;
					wantY = posY;
				}
				
			}
			
			// These are absolute cell coordinates; the origin is subtracted only when indexing.
			int wantCellX = ( wantX >> 3 );
			int wantCellY = ( wantY >> 3 );
			// Ring 0 is the wanted cell alone, ring 1 the eight cells around it, and so on
			// outwards.
			int ring = 0;
			while (( ring <= maxRing )) {
				int bestDist = 2147483647;
				int bestX = 0;
				int bestY = 0;
				int cy = ( wantCellY - ring );
				while (( cy <= ( wantCellY + ring ) )) {
					int cx = ( wantCellX - ring );
					while (( cx <= ( wantCellX + ring ) )) {
						// Only the border of the ring is new.
						if (( ( ( ( ( cy == ( wantCellY - ring ) ) || ( cy == ( wantCellY + ring ) ) ) || ( cx == ( wantCellX - ring ) ) ) || ( cx == ( wantCellX + ring ) ) ) )) {
							int i = this.cellIndex(( cx - this.originX ), ( cy - this.originY ));
							if (( ( ( i >= 0 ) && ( this.blocked[i] == 0 ) ) && ( this.units[i] == 0 ) )) {
								int ddx = ( ( ( cx * 8 ) + 4 ) - wantX );
								int ddy = ( ( ( cy * 8 ) + 4 ) - wantY );
								int d = ( ( ddx * ddx ) + ( ddy * ddy ) );
								// Only a strictly smaller distance replaces the best, so on a tie
								// the first cell found wins, taking lowest cy first and then
								// lowest cx.
								if (( d < bestDist )) {
									bestDist = d;
									bestX = ( ( cx * 8 ) + 4 );
									bestY = ( ( cy * 8 ) + 4 );
								}
								
							}
							
						}
						
						cx++;
					}
					
					cy++;
				}
				
				// The first ring with any free cell decides, and the answer is that cell's centre
				// rather than the wanted point.
				if (( bestDist != 2147483647 )) {
					return new global::evtedor.battle.Vec2(bestX, bestY);
				}
				
				ring++;
			}
			
			// With no free cell in any ring, the wanted point itself is returned, even if it is
			// taken or blocked.
			return new global::evtedor.battle.Vec2(wantX, wantY);
		}
		
		
		/// <summary>
		/// Only the four dimension ints have float cases; the two arrays are set through the boxed
		/// setter.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1442156466:
						this.originX = ((int) (@value) );
						return @value;
					case 1442156467:
						this.originY = ((int) (@value) );
						return @value;
					case 1247983110:
						this.width = ((int) (@value) );
						return @value;
					case 38537191:
						this.height = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The arrays are cast straight from the value and kept by reference. width and height are
		/// stored on their own, without resizing units or blocked.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1442156466:
						this.originX = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1442156467:
						this.originY = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1247983110:
						this.width = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 38537191:
						this.height = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 652700015:
						this.units = ((int[]) (@value));
						return @value;
					case 1157528300:
						this.blocked = ((int[]) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// A method name yields a Closure bound to this instance; a field name yields the stored
		/// value.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 790478352:
						return new global::haxe.lang.Closure(this, "cellIndex", 790478352);
					case 362605194:
						return new global::haxe.lang.Closure(this, "checkCell", 362605194);
					case 1626759553:
						return new global::haxe.lang.Closure(this, "occupyPoint", 1626759553);
					case 229788937:
						return new global::haxe.lang.Closure(this, "releasePoint", 229788937);
					case 593663235:
						return new global::haxe.lang.Closure(this, "markPoint", 593663235);
					case 1030492435:
						return new global::haxe.lang.Closure(this, "occupyRect", 1030492435);
					case 1775365771:
						return new global::haxe.lang.Closure(this, "releaseRect", 1775365771);
					case 53232593:
						return new global::haxe.lang.Closure(this, "markRect", 53232593);
					case 295879712:
						return new global::haxe.lang.Closure(this, "findSpaceAt", 295879712);
					case 1442156466:
						return this.originX;
					case 1442156467:
						return this.originY;
					case 1247983110:
						return this.width;
					case 38537191:
						return this.height;
					case 652700015:
						return this.units;
					case 1157528300:
						return this.blocked;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1442156466:
						return (double) this.originX;
					case 1442156467:
						return (double) this.originY;
					case 1247983110:
						return (double) this.width;
					case 38537191:
						return (double) this.height;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// The void methods break out to the null return at the end, while cellIndex, checkCell and
		/// findSpaceAt return their results boxed.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 790478352:
						return this.cellIndex(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					case 362605194:
						return this.checkCell(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					case 1626759553:
						this.occupyPoint(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					case 229788937:
						this.releasePoint(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					case 593663235:
						this.markPoint(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
						break;
					case 1030492435:
						this.occupyRect(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
						break;
					case 1775365771:
						this.releaseRect(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
						break;
					case 53232593:
						this.markRect(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
						break;
					case 295879712:
						return this.findSpaceAt(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("blocked");
				baseArr.push("units");
				baseArr.push("height");
				baseArr.push("width");
				baseArr.push("originY");
				baseArr.push("originX");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
