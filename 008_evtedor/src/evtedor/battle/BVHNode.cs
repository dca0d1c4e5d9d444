/*
 * Builds and queries a binary tree of axis-aligned integer boxes. build takes parallel arrays of
 * box corners and a list of item indices, reorders that list in place and returns the root, or
 * null for an empty range. Each inner node's box is the union of its children's, so distSq on an
 * inner node is never more than on any box below it. The remaining members expose the fields and
 * both queries by name hash to the Haxe runtime.
 */
namespace evtedor.battle {
	/// <summary>
	/// A node of a bounding volume tree over boxes on the battle grid. A leaf holds the index of
	/// its item; an inner node has two children and bounds both.
	/// </summary>
	public class BVHNode : global::haxe.lang.HxObject {
		public BVHNode(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public BVHNode(int minX, int minY, int maxX, int maxY, int index) {
			global::evtedor.battle.BVHNode.__hx_ctor_evtedor_battle_BVHNode(this, minX, minY, maxX, maxY, index);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_BVHNode(global::evtedor.battle.BVHNode __hx_this, int minX, int minY, int maxX, int maxY, int index) {
			__hx_this.minX = minX;
			__hx_this.minY = minY;
			__hx_this.maxX = maxX;
			__hx_this.maxY = maxY;
			__hx_this.index = index;
		}
		
		
		public int minX;
		
		public int minY;
		
		public int maxX;
		
		public int maxY;
		
		/// <summary>
		/// The item of a leaf, -1 for an inner node.
		/// </summary>
		public int index;
		
		/// <summary>
		/// Both children are null in a leaf; build never makes an inner node with one child, since
		/// a range of two or more always splits into two non-empty halves.
		/// </summary>
		public global::evtedor.battle.BVHNode left;
		
		public global::evtedor.battle.BVHNode right;
		
		/// <summary>
		/// Squared distance from the point to the box, 0 inside it.
		/// </summary>
		public virtual int distSq(int posX, int posY) {
			// Each axis gap is 0 when the point lies within the box's span, otherwise the distance
			// to the nearer edge: point (10, 3) against x 0..4 and y 0..8 gives dx 6, dy 0 and a
			// result of 36.
			int dx = ( (( posX < this.minX )) ? (( this.minX - posX )) : (( (( posX > this.maxX )) ? (( posX - this.maxX )) : (0) )) );
			int dy = ( (( posY < this.minY )) ? (( this.minY - posY )) : (( (( posY > this.maxY )) ? (( posY - this.maxY )) : (0) )) );
			// Squares are taken in long because a gap of 50000 already squares to 2500000000, past
			// int's limit; a larger sum is capped at int.MaxValue instead of wrapping.
			long d = ( ( ((long) (dx) ) * dx ) + ( ((long) (dy) ) * dy ) );
			return ( (( d > 2147483647L )) ? (2147483647) : (((int) (d) )) );
		}
		
		
		/// <summary>
		/// Whether the segment a-b passes within range of the box.
		/// </summary>
		public virtual bool nearSegment(int ax, int ay, int bx, int by, int range) {
			// The box grows by range on every side, so nearness is measured per axis: near a
			// corner a segment counts when it is within range on both axes, even if its
			// straight-line distance is larger.
			int minX = ( this.minX - range );
			int minY = ( this.minY - range );
			int maxX = ( this.maxX + range );
			int maxY = ( this.maxY + range );
			// If the segment's own bounding box lies wholly outside the grown box, no part of the
			// segment can be inside it.
			if (( ( ( ( ( global::System.Math.Max(ax, bx) < minX ) || ( global::System.Math.Min(ax, bx) > maxX ) ) || ( global::System.Math.Max(ay, by) < minY ) ) || ( global::System.Math.Min(ay, by) > maxY ) ) )) {
				return false;
			}
			
			// Endpoint a inside the grown box settles it; this also covers a segment lying wholly
			// inside, which crosses no edge.
			if (( ( ( ( ( ax >= minX ) && ( ax <= maxX ) ) && ( ay >= minY ) ) && ( ay <= maxY ) ) )) {
				return true;
			}
			
			// Otherwise the segment must enter through a side, so it is tested with segmentsCross
			// against the four sides of the grown box, which also covers the case where only b is
			// inside.
			return ( ( ( global::evtedor.battle.MathUtils.segmentsCross(ax, ay, bx, by, minX, minY, maxX, minY) || global::evtedor.battle.MathUtils.segmentsCross(ax, ay, bx, by, maxX, minY, maxX, maxY) ) || global::evtedor.battle.MathUtils.segmentsCross(ax, ay, bx, by, maxX, maxY, minX, maxY) ) || global::evtedor.battle.MathUtils.segmentsCross(ax, ay, bx, by, minX, maxY, minX, minY) );
		}
		
		
		/// <summary>
		/// Builds the tree over the boxes of the listed items, splitting each group at the median
		/// centre along its longer side. Ties keep the item order, so the same boxes always give
		/// the same tree.
		/// </summary>
		public static global::evtedor.battle.BVHNode build(int[] minX, int[] minY, int[] maxX, int[] maxY, int[] items, int start, int end) {
			if (( start >= end )) {
				return null;
			}
			
			if (( ( end - start ) == 1 )) {
				int i = items[start];
				return new global::evtedor.battle.BVHNode(minX[i], minY[i], maxX[i], maxY[i], i);
			}
			
			// Starts from inverted extremes so the first item's box replaces them in the loop
			// below.
			global::evtedor.battle.BVHNode node = new global::evtedor.battle.BVHNode(2147483647, 2147483647, -2147483648, -2147483648, -1);
			int k = start;
			while (( k < end )) {
				int i1 = items[k++];
				node.minX = global::System.Math.Min(node.minX, minX[i1]);
				node.minY = global::System.Math.Min(node.minY, minY[i1]);
				node.maxX = global::System.Math.Max(node.maxX, maxX[i1]);
				node.maxY = global::System.Math.Max(node.maxY, maxY[i1]);
			}
			
			// Splits along the wider span, taking x when width and height are equal.
			bool byX = ( ( node.maxX - node.minX ) >= ( node.maxY - node.minY ) );
			int[] keys = new int[( end - start )];
			int[] sorted = new int[( end - start )];
			k = start;
			while (( k < end )) {
				int i2 = items[k];
				// The key is the sum of both edges, twice the centre, which orders the same as the
				// centre without halving: a box from 2 to 6 has key 8.
				keys[( k - start )] = ( (byX) ? (( minX[i2] + maxX[i2] )) : (( minY[i2] + maxY[i2] )) );
				sorted[( k - start )] = i2;
				k++;
			}
			
			// An insertion sort keeps equal keys in their order.
			int a = 1;
			// Each item may shift past every earlier one, so a group of n items can take about n *
			// n / 2 moves.
			while (( a < sorted.Length )) {
				int key = keys[a];
				int item = sorted[a];
				int b = ( a - 1 );
				while (( ( b >= 0 ) && ( keys[b] > key ) )) {
					keys[( b + 1 )] = keys[b];
					sorted[( b + 1 )] = sorted[b];
					b--;
				}
				
				keys[( b + 1 )] = key;
				sorted[( b + 1 )] = item;
				a++;
			}
			
			// Writing the sorted order back lets each half below find its items contiguous, and
			// leaves the caller's items array reordered.
			global::System.Array.Copy(sorted, 0, items, start, sorted.Length);
			// The lower half gets the smaller share: start 0 and end 5 give mid 2, so two items go
			// left and three go right.
			int mid = ( ( start + end ) >> 1 );
			node.left = global::evtedor.battle.BVHNode.build(minX, minY, maxX, maxY, items, start, mid);
			node.right = global::evtedor.battle.BVHNode.build(minX, minY, maxX, maxY, items, mid, end);
			return node;
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1214008966:
						this.minX = ((int) (@value) );
						return @value;
					case 1214008967:
						this.minY = ((int) (@value) );
						return @value;
					case 1213613364:
						this.maxX = ((int) (@value) );
						return @value;
					case 1213613365:
						this.maxY = ((int) (@value) );
						return @value;
					case 1041537810:
						this.index = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1214008966:
						this.minX = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1214008967:
						this.minY = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1213613364:
						this.maxX = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1213613365:
						this.maxY = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1041537810:
						this.index = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1202718727:
						this.left = ((global::evtedor.battle.BVHNode) (@value));
						return @value;
					case 1768164316:
						this.right = ((global::evtedor.battle.BVHNode) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// distSq and nearSegment come back as closures bound to this node; left and right are
		/// reachable only through this getter, not the numeric one.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1025430948:
						return new global::haxe.lang.Closure(this, "distSq", 1025430948);
					case 386069419:
						return new global::haxe.lang.Closure(this, "nearSegment", 386069419);
					case 1214008966:
						return this.minX;
					case 1214008967:
						return this.minY;
					case 1213613364:
						return this.maxX;
					case 1213613365:
						return this.maxY;
					case 1041537810:
						return this.index;
					case 1202718727:
						return this.left;
					case 1768164316:
						return this.right;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1214008966:
						return (double) this.minX;
					case 1214008967:
						return (double) this.minY;
					case 1213613364:
						return (double) this.maxX;
					case 1213613365:
						return (double) this.maxY;
					case 1041537810:
						return (double) this.index;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Arguments go through Runtime.toInt in order: x then y for distSq, and ax, ay, bx, by,
		/// range for nearSegment.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1025430948:
						return this.distSq(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					case 386069419:
						return this.nearSegment(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("right");
				baseArr.push("left");
				baseArr.push("index");
				baseArr.push("maxY");
				baseArr.push("maxX");
				baseArr.push("minY");
				baseArr.push("minX");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
