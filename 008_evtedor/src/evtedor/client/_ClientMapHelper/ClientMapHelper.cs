/*
 * Tracks square map items in a scaled coordinate space and answers which items lie within a radius
 * of a given square. Each coordinate is multiplied by 8. Every change to the item set (add, move
 * or remove) replaces or mutates the items array and then rebuilds the BVH from it. That rebuild
 * keeps the BVH's indices valid, because getItemsInRadius's callback uses each index it receives
 * to look up items directly. isItemInRadius checks one item against a point by moving it
 * temporarily and then restoring it, without touching the BVH.
 */
using global::haxe.lang;

namespace evtedor.client._ClientMapHelper {
	/// <summary>
	/// An axis-aligned square, in units of 8 per cell. For example, size 2 at x 3, y 5 gives size
	/// 16, centre (32, 48), outer box 24..40 by 40..56, and inner box 28..36 by 44..52.
	/// </summary>
	public class MapItem {
		
		public MapItem(int id, int size, int x, int y) {
			this.id = id;
			this.size = (size * 8);
			this.x = x;
			this.y = y;
			int a = (this.size / 2);
			this.posX = ((x * 8) + a);
			this.posY = ((y * 8) + a);
			this.extMinX = (this.posX - a);
			this.extMinY = (this.posY - a);
			this.extMaxX = (this.posX + a);
			this.extMaxY = (this.posY + a);
			// The inner box is the outer box shrunk by 4 on each side. The distance checks in this
			// file use only the outer box.
			this.minX = (this.extMinX + 4);
			this.minY = (this.extMinY + 4);
			this.maxX = (this.extMaxX - 4);
			this.maxY = (this.extMaxY - 4);
		}
		
		
		public int x;
		
		public int y;
		
		public int id;
		
		public int posX;
		
		public int posY;
		
		public int minX;
		
		public int minY;
		
		public int maxX;
		
		public int maxY;
		
		public int extMinX;
		
		public int extMinY;
		
		public int extMaxX;
		
		public int extMaxY;
		
		public int size;
		
		/// <summary>
		/// Recomputes the same derived fields as the constructor, with size kept unchanged, so the
		/// two computations must stay in step. Moving to the current cell returns early and changes
		/// nothing.
		/// </summary>
		public virtual void move(int x, int y) {
			if ((((this.x == x)) && ((this.y == y)))) {
				return;
			}
			
			this.x = x;
			this.y = y;
			int a = (this.size / 2);
			this.posX = ((x * 8) + a);
			this.posY = ((y * 8) + a);
			this.extMinX = (this.posX - a);
			this.extMinY = (this.posY - a);
			this.extMaxX = (this.posX + a);
			this.extMaxY = (this.posY + a);
			this.minX = (this.extMinX + 4);
			this.minY = (this.extMinY + 4);
			this.maxX = (this.extMaxX - 4);
			this.maxY = (this.extMaxY - 4);
		}
		
		
	}
	
	
}

namespace evtedor.client {
	public class ClientMapHelper {
		
		/// <summary>
		/// Starts with an empty items array. Every query works on that array, and the BVH is
		/// rebuilt from it after each change.
		/// </summary>
		public ClientMapHelper() {
			this.bvh = new evtedor.battle.BVH_rambo_client__ClientMapHelper_MapItem(null);
			this.items = new global::evtedor.client._ClientMapHelper.MapItem[0];
		}
		
		
		public evtedor.battle.BVH_rambo_client__ClientMapHelper_MapItem bvh;
		
		public global::evtedor.client._ClientMapHelper.MapItem[] items;
		
		/// <summary>
		/// Ids are not checked for duplicates. A repeated id adds a second item, which moveItem and
		/// removeItem then treat together.
		/// </summary>
		public virtual void addItem(int id, int size, int x, int y) {
			global::evtedor.client._ClientMapHelper.MapItem item = new global::evtedor.client._ClientMapHelper.MapItem(id, size, x, y);
			global::evtedor.client._ClientMapHelper.MapItem[] newItems = new global::evtedor.client._ClientMapHelper.MapItem[this.items.Length + 1];
			global::System.Array.Copy(this.items, 0, newItems, 0, this.items.Length);
			newItems[this.items.Length] = item;
			this.items = newItems;
			// Rebuilding after each add costs a full build per item, but it keeps BVH indices in
			// step with the new array.
			this.bvh.build(this.items);
		}
		
		
		/// <summary>
		/// Moves every item with the given id. When no item matches, the BVH is still rebuilt over
		/// the unchanged array.
		/// </summary>
		public virtual void moveItem(int id, int x, int y) {
			int _g = 0;
			global::evtedor.client._ClientMapHelper.MapItem[] _g1 = this.items;
			while ((_g < _g1.Length)) {
				global::evtedor.client._ClientMapHelper.MapItem item = _g1[_g];
				 ++ _g;
				if ((item.id == id)) {
					item.move(x, y);
				}
			}
			
			this.bvh.build(this.items);
		}
		
		
		/// <summary>
		/// Removes every item that has this id. If the id is not found, nothing is removed, but the
		/// BVH is still rebuilt.
		/// </summary>
		public virtual void removeItem(int id) {
			global::evtedor.client._ClientMapHelper.MapItem[] newItems = new global::evtedor.client._ClientMapHelper.MapItem[this.items.Length];
			int j = 0;
			int _g = 0;
			global::evtedor.client._ClientMapHelper.MapItem[] _g1 = this.items;
			while ((_g < _g1.Length)) {
				global::evtedor.client._ClientMapHelper.MapItem item = _g1[_g];
				 ++ _g;
				if ((item.id == id)) {
					continue;
				}
				
				newItems[j++] = item;
			}
			
			// Shrinks the scratch array, which was sized for the worst case, to the count actually
			// kept.
			global::System.Array.Resize(ref newItems, j);
			this.items = newItems;
			this.bvh.build(this.items);
		}
		
		
		/// <summary>
		/// Returns the ids of items whose outer box lies within radius of the centre of a size-wide
		/// square at (x, y). Radius is in hundredths of a cell: 250 gives range 20, a query range
		/// of 28 squared to 784, and a test of 400.
		/// </summary>
		public virtual int[] getItemsInRadius(int x, int y, int size, int radius) {
			ClientMapHelper _gthis = this;
			// A zero radius skips the BVH and returns every item id in array order.
			if ((radius == 0)) {
				int[] result = new int[this.items.Length];
				int i = 0;
				int last = this.items.Length;
				while ((i < last)) {
					int k = i++;
					result[k] = this.items[k].id;
				}
				
				return result;
			}
			
			global::haxe.root.Array result1 = new global::haxe.root.Array(new object[]{});
			int halfSize = ((size * 8) / 2);
			int posX = ((x * 8) + halfSize);
			int posY = ((y * 8) + halfSize);
			// Integer division truncates. Any radius from 1 to 12 gives range 0, so only items
			// whose box contains the centre point are returned.
			int range = ((radius * 8) / 100);
			int queryRange = (range + 8);
			int queryRangeSq = (queryRange * queryRange);
			int testRangeSq = (range * range);
			this.bvh.query(posX, posY, queryRangeSq, new ClientMapHelper_getItemsInRadius_123__Fun(testRangeSq, result1, queryRangeSq, posY, posX, _gthis), null);
			int[] output = new int[((int) (result1.length) )];
			int i1 = 0;
			int last1 = ((int) (result1.length) );
			while ((i1 < last1)) {
				int k1 = i1++;
				output[k1] = global::haxe.lang.Runtime.toInt(result1.__get(k1));
			}
			
			return output;
		}
		
		
		/// <summary>
		/// Radius 0 returns true before any lookup, even for an id not in the items array.
		/// Otherwise an unknown id throws, and with duplicate ids the first match in array order is
		/// used.
		/// </summary>
		public virtual bool isItemInRadius(int id, int itemX, int itemY, int x, int y, int size, int radius) {
			if ((radius == 0)) {
				return true;
			}
			
			global::evtedor.client._ClientMapHelper.MapItem item = null;
			int _g = 0;
			global::evtedor.client._ClientMapHelper.MapItem[] _g1 = this.items;
			while ((_g < _g1.Length)) {
				global::evtedor.client._ClientMapHelper.MapItem item1 = _g1[_g];
				 ++ _g;
				if ((item1.id == id)) {
					item = item1;
					break;
				}
			}
			
			if ((item == null)) {
				throw HaxeException.wrap(global::haxe.lang.Runtime.concat("no such item ", global::haxe.lang.Runtime.toString(((object) (id) ))));
			}
			
			int bx = item.x;
			int by = item.y;
			// The item is moved to the trial position only so that its outer box can be read. It
			// is moved back to its old cell before returning, and the BVH is not rebuilt, so
			// stored state is unchanged afterwards.
			item.move(itemX, itemY);
			int halfSize = ((size * 8) / 2);
			int posX = ((x * 8) + halfSize);
			int posY = ((y * 8) + halfSize);
			int minPosX = item.extMinX;
			int minPosY = item.extMinY;
			int maxPosX = item.extMaxX;
			int maxPosY = item.extMaxY;
			int distance = 0;
			if ((posX < minPosX)) {
				int delta = (minPosX - posX);
				distance = (delta * delta);
			}
			else {
				if ((posX > maxPosX)) {
					int delta1 = (posX - maxPosX);
					distance = (delta1 * delta1);
				}
			}
			
			if ((posY < minPosY)) {
				int delta2 = (minPosY - posY);
				distance = (distance + (delta2 * delta2));
			}
			else {
				if ((posY > maxPosY)) {
					int delta3 = (posY - maxPosY);
					distance = (distance + (delta3 * delta3));
				}
			}
			
			item.move(bx, by);
			// Uses the same hundredths-of-a-cell scaling and outer-box distance as
			// getItemsInRadius, but compares directly against range squared, with no extra query
			// margin.
			int range = ((radius * 8) / 100);
			return (distance <= (range * range));
		}
		
		
	}

	/// <summary>
	/// Callback given to bvh.query. It holds the query centre and both squared ranges, and collects
	/// the ids of matching items into the shared result array.
	/// </summary>
	public class ClientMapHelper_getItemsInRadius_123__Fun : Function {
		
		public ClientMapHelper_getItemsInRadius_123__Fun(int testRangeSq, global::haxe.root.Array result1, int queryRangeSq, int posY, int posX, ClientMapHelper _gthis)
			: base(1, 1) {
			this.testRangeSq = testRangeSq;
			this.result1 = result1;
			this.queryRangeSq = queryRangeSq;
			this.posY = posY;
			this.posX = posX;
			this._gthis = _gthis;
		}
		
		
		public int testRangeSq;

		public global::haxe.root.Array result1;

		public int queryRangeSq;

		public int posY;

		public int posX;

		public ClientMapHelper _gthis;

		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The item index arrives either as a boxed value or, when the dynamic argument is
			// undefined, as the float argument.
			int k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)));
			global::evtedor.client._ClientMapHelper.MapItem item = this._gthis.items[k];
			int minPosX = item.extMinX;
			int minPosY = item.extMinY;
			int maxPosX = item.extMaxX;
			int maxPosY = item.extMaxY;
			// Squared distance from the point to the item's outer box, zero when inside. For
			// example, posX 10 against box 24..40 gives 196, and posY 48 inside 40..56 adds 0,
			// which passes a test of 400.
			int distance = 0;
			if ((this.posX < minPosX)) {
				int delta = (minPosX - this.posX);
				distance = (delta * delta);
			}
			else {
				if ((this.posX > maxPosX)) {
					int delta1 = (this.posX - maxPosX);
					distance = (delta1 * delta1);
				}
			}
			
			if ((this.posY < minPosY)) {
				int delta2 = (minPosY - this.posY);
				distance = (distance + (delta2 * delta2));
			}
			else {
				if ((this.posY > maxPosY)) {
					int delta3 = (this.posY - maxPosY);
					distance = (distance + (delta3 * delta3));
				}
			}
			
			if ((distance <= this.testRangeSq)) {
				this.result1.push(((object) (item.id) ));
			}
			
			// Returns the query range squared unchanged on every call, whether or not the item was
			// added.
			return ((double) (this.queryRangeSq) );
		}
		
		
	}
}
