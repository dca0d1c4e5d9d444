/*
 * Builds a bounding-volume tree over the extent boxes of map objects and runs two kinds of search
 * on it. build copies each object's extMin and extMax corners into parallel arrays indexed by item
 * position, then passes the list of those positions to BVHNode.build. The resulting root and the
 * items array are the state that query and raycast share, and each leaf's index points back into
 * items. root starts null, so build must run before any search can find anything. query visits the
 * nearer child first and lets fn narrow or end the search, while raycast visits left before right
 * and stops at the first fn that returns true.
 */
namespace evtedor.battle {
	/// <summary>
	/// The tree over the footprints of the map objects; queries hand fn the objects themselves.
	/// </summary>
	public class BVH_evtedor_battle_entities_MapObject : global::haxe.lang.HxObject {
		public BVH_evtedor_battle_entities_MapObject(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public BVH_evtedor_battle_entities_MapObject(global::evtedor.battle.entities.MapObject[] items) {
			global::evtedor.battle.BVH_evtedor_battle_entities_MapObject.__hx_ctor_evtedor_battle_BVH_evtedor_battle_entities_MapObject(this, items);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_BVH_evtedor_battle_entities_MapObject(global::evtedor.battle.BVH_evtedor_battle_entities_MapObject __hx_this, global::evtedor.battle.entities.MapObject[] items) {
			// Until build runs, query hands rangeSq back unchanged and raycast returns false,
			// because both stop at a null node.
			__hx_this.root = null;
			__hx_this.items = items;
		}
		
		
		public global::evtedor.battle.BVHNode root;
		
		/// <summary>
		/// Leaves hold positions in this array, so swapping or reordering it after build makes the
		/// leaves point at other objects until the next build.
		/// </summary>
		public global::evtedor.battle.entities.MapObject[] items;
		
		/// <summary>
		/// Rebuilds the tree over the items as they stand now.
		/// </summary>
		public virtual void build(global::evtedor.battle.entities.MapObject[] items) {
			this.items = items;
			// The four box arrays are indexed by item position, the same index a leaf later uses
			// to look the object up in items.
			int[] minX = new int[items.Length];
			int[] minY = new int[items.Length];
			int[] maxX = new int[items.Length];
			int[] maxY = new int[items.Length];
			int[] listed = new int[items.Length];
			int used = 0;
			int i = 0;
			while (( i < items.Length )) {
				global::evtedor.battle.entities.MapObject item = items[i];
				minX[i] = item.extMinX;
				minY[i] = item.extMinY;
				maxX[i] = item.extMaxX;
				maxY[i] = item.extMaxY;
				// Every object is listed, so listed ends as 0..n-1 and used equals items.Length.
				// With three objects, listed is [0, 1, 2]. An empty array gives used 0.
				listed[used++] = i;
				i++;
			}
			
			this.root = global::evtedor.battle.BVHNode.build(minX, minY, maxX, maxY, listed, 0, used);
		}
		
		
		/// <summary>
		/// Calls fn with each item whose box lies within rangeSq of the point, nearest branches
		/// first. fn returns the range to go on with: it may shrink the search, and a negative
		/// range stops it. Returns the last range. A filter, when given, is asked about each node
		/// first.
		/// </summary>
		public virtual int query(int posX, int posY, int rangeSq, global::haxe.lang.Function fn, object filter) {
			// filter arrives as object and is cast here, so it must be null or a haxe Function.
			return this.queryNode(this.root, posX, posY, rangeSq, fn, ((global::haxe.lang.Function) (filter) ));
		}
		
		
		public virtual int queryNode(global::evtedor.battle.BVHNode node, int posX, int posY, int rangeSq, global::haxe.lang.Function fn, global::haxe.lang.Function filter) {
			// A node is pruned when the range has gone negative or its box is farther than
			// rangeSq. The range is returned unchanged so that the sibling search keeps the same
			// limit. The comparison is on squared distance, so a radius of 10 means passing 100.
			if (( ( ( node == null ) || ( rangeSq < 0 ) ) || ( node.distSq(posX, posY) > rangeSq ) )) {
				return rangeSq;
			}
			
			// The filter is given the BVHNode, not an object, so it can cut off a whole subtree
			// before fn is reached. A false answer skips this node and everything under it.
			if (( ( filter != null ) && ! (global::haxe.lang.Runtime.toBool(filter.__hx_invoke1_o(0.0, node))) )) {
				return rangeSq;
			}
			
			// A non-negative index marks a leaf. The object goes in the object slot of the call.
			// fn's double result is truncated to int, so 24.9 becomes 24, and that value becomes
			// rangeSq for every later node.
			if (( node.index >= 0 )) {
				return ((int) (fn.__hx_invoke1_f(0.0, this.items[node.index])) );
			}
			
			global::evtedor.battle.BVHNode first = node.left;
			global::evtedor.battle.BVHNode second = node.right;
			// Strict less-than sends ties to the left child first. Both children are read without
			// a null check, so every inner node must have two.
			if (( second.distSq(posX, posY) < first.distSq(posX, posY) )) {
				first = node.right;
				second = node.left;
			}
			
			// The range returned by the nearer side limits the farther side. With rangeSq 100, if
			// fn returns 25 in the first subtree, the second is visited only if its box lies
			// within 25. A negative return skips it outright.
			rangeSq = this.queryNode(first, posX, posY, rangeSq, fn, filter);
			return this.queryNode(second, posX, posY, rangeSq, fn, filter);
		}
		
		
		/// <summary>
		/// Calls fn with each item whose box comes within range of the segment from (x0, y0) to
		/// (x1, y1), until fn returns true.
		/// </summary>
		public virtual bool raycast(int x0, int y0, int x1, int y1, int range, global::haxe.lang.Function fn) {
			// An empty tree returns false without ever calling fn.
			return this.raycastNode(this.root, x0, y0, x1, y1, range, fn);
		}
		
		
		public virtual bool raycastNode(global::evtedor.battle.BVHNode node, int x0, int y0, int x1, int y1, int range, global::haxe.lang.Function fn) {
			// The segment and range pass unchanged to every level, so unlike query the search area
			// never shrinks.
			if (( ( node == null ) || ! (node.nearSegment(x0, y0, x1, y1, range)) )) {
				return false;
			}
			
			if (( node.index >= 0 )) {
				return global::haxe.lang.Runtime.toBool(fn.__hx_invoke1_o(0.0, this.items[node.index]));
			}
			
			// Left is always tried before right, with no ordering by distance. A true from the
			// left returns at once and leaves the right subtree unvisited.
			if (this.raycastNode(node.left, x0, y0, x1, y1, range, fn)) {
				return true;
			}
			
			return this.raycastNode(node.right, x0, y0, x1, y1, range, fn);
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				// Dynamic writes switch on the hash that __hx_getField pairs with each name.
				// Unknown hashes fall through to the base class.
				switch (hash) {
					case 1269755426:
						this.root = ((global::evtedor.battle.BVHNode) (@value));
						return @value;
					case 1108126720:
						this.items = ((global::evtedor.battle.entities.MapObject[]) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 988470062:
						// A method name gives back a Closure bound to this instance, so a dynamic
						// caller can invoke the method later.
						return new global::haxe.lang.Closure(this, "build", 988470062);
					case 1575652104:
						return new global::haxe.lang.Closure(this, "query", 1575652104);
					case 480503082:
						return new global::haxe.lang.Closure(this, "queryNode", 480503082);
					case 979579305:
						return new global::haxe.lang.Closure(this, "raycast", 979579305);
					case 1290465355:
						return new global::haxe.lang.Closure(this, "raycastNode", 1290465355);
					case 1269755426:
						return this.root;
					case 1108126720:
						return this.items;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 988470062:
						this.build(((global::evtedor.battle.entities.MapObject[]) (dynargs[0])));
						// build returns nothing, so this case breaks out of the switch and the
						// method returns null.
						break;
					case 1575652104:
						return this.query(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), ((global::haxe.lang.Function) (dynargs[3])), dynargs[4]);
					case 480503082:
						return this.queryNode(((global::evtedor.battle.BVHNode) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), ((global::haxe.lang.Function) (dynargs[4])), ((global::haxe.lang.Function) (dynargs[5])));
					case 979579305:
						return this.raycast(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]), ((global::haxe.lang.Function) (dynargs[5])));
					case 1290465355:
						return this.raycastNode(((global::evtedor.battle.BVHNode) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]), global::haxe.lang.Runtime.toInt(dynargs[5]), ((global::haxe.lang.Function) (dynargs[6])));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// This class's field names are pushed before the base class adds its own.
				baseArr.push("items");
				baseArr.push("root");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
