/*
 * Stores the units of one side in a growable array, with count marking how many slots are used,
 * and keeps a BVH over them for range and segment searches. Adding a unit marks the tree stale.
 * update steps every unit and rebuilds the tree. query and raycast rebuild only when the tree is
 * stale, so searches between an add and the next update still see new units. The current array is
 * handed to tree.build every time, which keeps the tree in step after growth replaces the array. A
 * small wrapper class lets C# delegates serve as the Haxe functions the tree calls.
 */
namespace evtedor.battle {
	/// <summary>
	/// The units of one side. Units stay in it after they die or retreat; the tree over the
	/// living ones is rebuilt after each step and after units are added.
	/// </summary>
	public class UnitCollection : global::haxe.lang.HxObject {
		public UnitCollection(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public UnitCollection(int capacity) {
			global::evtedor.battle.UnitCollection.__hx_ctor_evtedor_battle_UnitCollection(this, capacity);
		}
		
		
		/// <summary>
		/// The tree starts over the still-empty array and is marked valid, since it holds no unit
		/// yet. A capacity of zero is allowed.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_UnitCollection(global::evtedor.battle.UnitCollection __hx_this, int capacity) {
			__hx_this.units = new global::evtedor.battle.entities.Unit[capacity];
			__hx_this.count = 0;
			__hx_this.tree = new global::evtedor.battle.BVH_evtedor_battle_entities_Unit(__hx_this.units);
			__hx_this.treeValid = true;
		}
		
		
		public global::evtedor.battle.entities.Unit[] units;
		
		public int count;
		
		public global::evtedor.battle.BVH_evtedor_battle_entities_Unit tree;
		
		public bool treeValid;
		
		/// <summary>
		/// The array doubles when it is full.
		/// </summary>
		public virtual void @add(global::evtedor.battle.entities.Unit unit) {
			if (( this.count == this.units.Length )) {
				// Growing to twice the length plus one keeps a zero-length array from staying
				// empty. Capacities go 0, 1, 3, 7, and a full array of 4 becomes 9.
				global::evtedor.battle.entities.Unit[] grown = new global::evtedor.battle.entities.Unit[( ( this.units.Length * 2 ) + 1 )];
				// Only the first count slots are copied; the rest of the new array stays null.
				global::System.Array.Copy(this.units, 0, grown, 0, this.count);
				this.units = grown;
			}
			
			this.units[this.count++] = unit;
			// Without this flag, the next query would search a tree that lacks the new unit.
			this.treeValid = false;
		}
		
		
		/// <summary>
		/// Updates the units in the order they were added; units added during the step are
		/// updated in it too.
		/// </summary>
		public virtual void update(int time) {
			int i = 0;
			while (( i < this.count )) {
				this.units[i++].update();
			}
			
			// Rebuilding after every unit has moved makes the tree match the new positions. The
			// flag is then set valid, so queries until the next add skip the rebuild.
			this.tree.build(this.units, this.count);
			this.treeValid = true;
		}
		
		
		/// <summary>
		/// Calls deactivate on every stored unit, dead or alive, in insertion order. The tree and
		/// count are left untouched.
		/// </summary>
		public virtual void deactivate() {
			int i = 0;
			while (( i < this.count )) {
				this.units[i++].deactivate();
			}
			
		}
		
		
		/// <summary>
		/// Calls fn with each living unit within rangeSq of the point; see
		/// BVH_evtedor_battle_entities_Unit.query.
		/// </summary>
		public virtual int query(int posX, int posY, int rangeSq, global::haxe.lang.Function fn, object filter) {
			// This rebuild runs only when add was called after the last build.
			if (! (this.treeValid) ) {
				this.tree.build(this.units, this.count);
				this.treeValid = true;
			}
			
			return this.tree.query(posX, posY, rangeSq, fn, filter);
		}
		
		
		/// <summary>
		/// The same with a C# callback, as Mine, Mortar and RocketLauncher pass it.
		/// </summary>
		public int query(int posX, int posY, int rangeSq, global::System.Func<global::evtedor.battle.entities.Unit, int> fn, object filter) {
			// A new wrapper is made on every call. The returned int is whatever the tree's query
			// gives back.
			return this.query(posX, posY, rangeSq, new global::evtedor.battle.UnitCollection_query__Fun(fn), filter);
		}
		
		
		/// <summary>
		/// Calls fn with each living unit that comes within range of the segment, until fn returns
		/// true.
		/// </summary>
		public virtual bool raycast(int x0, int y0, int x1, int y1, int range, global::haxe.lang.Function fn) {
			// Same lazy rebuild as in query, so a raycast right after add already sees the new
			// unit.
			if (! (this.treeValid) ) {
				this.tree.build(this.units, this.count);
				this.treeValid = true;
			}
			
			return this.tree.raycast(x0, y0, x1, y1, range, fn);
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1248019663:
						this.count = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 652700015:
						this.units = ((global::evtedor.battle.entities.Unit[]) (@value));
						return @value;
					case 1248019663:
						this.count = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1292081502:
						this.tree = ((global::evtedor.battle.BVH_evtedor_battle_entities_Unit) (@value));
						return @value;
					case 482580158:
						this.treeValid = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Reading a method name yields a new Closure bound to this instance each time.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 1006722100:
						return new global::haxe.lang.Closure(this, "deactivate", 1006722100);
					case 1575652104:
						return new global::haxe.lang.Closure(this, "query", 1575652104);
					case 979579305:
						return new global::haxe.lang.Closure(this, "raycast", 979579305);
					case 652700015:
						return this.units;
					case 1248019663:
						return this.count;
					case 1292081502:
						return this.tree;
					case 482580158:
						return this.treeValid;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1248019663:
						return (double) this.count;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Arguments are converted by position, so a call with too few of them throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 117802505:
						this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 1006722100:
						this.deactivate();
						break;
					case 1575652104:
						return this.query(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), ((global::haxe.lang.Function) (dynargs[3])), dynargs[4]);
					case 979579305:
						return this.raycast(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]), ((global::haxe.lang.Function) (dynargs[5])));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// update and deactivate break out of the switch and return null here, while query
				// and raycast return their results boxed.
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("treeValid");
				baseArr.push("tree");
				baseArr.push("count");
				baseArr.push("units");
				base.__hx_getFields(baseArr);
			}
		}
	}
	
	/// <summary>
	/// Calls a C# query callback as a Haxe function of one unit.
	/// </summary>
	public class UnitCollection_query__Fun : global::haxe.lang.Function {
		/// <summary>
		/// fn is kept for the wrapper's lifetime and is not checked for null.
		/// </summary>
		public UnitCollection_query__Fun(global::System.Func<global::evtedor.battle.entities.Unit, int> fn) : base(1, 1) {
			this.fn = fn;
		}
		
		
		/// <summary>
		/// The unit arrives in the dynamic slot. fn's int result is returned as a double, so 3
		/// becomes 3.0.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return ((double) (this.fn(((global::evtedor.battle.entities.Unit) (__fn_dyn1) ))) );
		}
		
		
		public global::System.Func<global::evtedor.battle.entities.Unit, int> fn;
		
	}
}
