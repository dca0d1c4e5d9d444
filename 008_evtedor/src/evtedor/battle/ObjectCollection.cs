/*
 * Owns the defending base's map objects together with a BVH_evtedor_battle_entities_MapObject tree
 * over them. It forwards update and deactivate to every object and hands range and segment queries
 * to the tree. The tree is built inside the constructor from the array passed in, so the objects
 * must be in place before construction. The array is then walked in its stored order by update and
 * deactivate.
 */
namespace evtedor.battle {
	/// <summary>
	/// The map objects of the defending base, in the order of the battle's init state. They do
	/// not move, so their tree is built once.
	/// </summary>
	public class ObjectCollection : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves objects and tree null, so every method here would throw until both are set by
		/// name.
		/// </summary>
		public ObjectCollection(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ObjectCollection(global::evtedor.battle.entities.MapObject[] objects) {
			global::evtedor.battle.ObjectCollection.__hx_ctor_evtedor_battle_ObjectCollection(this, objects);
		}
		
		
		/// <summary>
		/// Keeps the caller's array itself rather than a copy, so element changes made through it
		/// show in update and deactivate.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_ObjectCollection(global::evtedor.battle.ObjectCollection __hx_this, global::evtedor.battle.entities.MapObject[] objects) {
			__hx_this.objects = objects;
			// The tree is handed the array twice, once when made and again to build. build must
			// run after construction and before any query or raycast.
			__hx_this.tree = new global::evtedor.battle.BVH_evtedor_battle_entities_MapObject(objects);
			__hx_this.tree.build(objects);
		}
		
		
		public global::evtedor.battle.entities.MapObject[] objects;
		
		public global::evtedor.battle.BVH_evtedor_battle_entities_MapObject tree;
		
		/// <summary>
		/// Calls update on every object in array order with no check on its state; an empty array
		/// does nothing.
		/// </summary>
		public virtual void update() {
			int i = 0;
			while (( i < this.objects.Length )) {
				this.objects[i++].update();
			}
			
		}
		
		
		/// <summary>
		/// Like update, it reaches every object in array order, whatever its state.
		/// </summary>
		public virtual void deactivate() {
			int i = 0;
			while (( i < this.objects.Length )) {
				this.objects[i++].deactivate();
			}
			
		}
		
		
		/// <summary>
		/// Calls fn with each object whose footprint lies within rangeSq of the point; see
		/// BVH_evtedor_battle_entities_MapObject.query.
		/// </summary>
		public virtual int query(int posX, int posY, int rangeSq, global::haxe.lang.Function fn, object filter) {
			return this.tree.query(posX, posY, rangeSq, fn, filter);
		}
		
		
		/// <summary>
		/// Calls fn with each object whose footprint the segment touches, until fn returns true.
		/// </summary>
		public virtual bool raycast(int x0, int y0, int x1, int y1, global::haxe.lang.Function fn) {
			// The fifth argument to the tree is always 0 from this method.
			return this.tree.raycast(x0, y0, x1, y1, 0, fn);
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 38758612:
						this.objects = ((global::evtedor.battle.entities.MapObject[]) (@value));
						return @value;
					case 1292081502:
						this.tree = ((global::evtedor.battle.BVH_evtedor_battle_entities_MapObject) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// A method name yields a Closure bound to this instance, so a caller can hold update,
		/// deactivate, query or raycast and invoke it later by name.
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
					case 38758612:
						return this.objects;
					case 1292081502:
						return this.tree;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Unpacks dynargs by position, converting the coordinates with Runtime.toInt. fn is cast
		/// straight to Function, so a value of another type throws InvalidCastException. filter is
		/// passed on as it came.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 117802505:
						this.update();
						break;
					case 1006722100:
						this.deactivate();
						break;
					case 1575652104:
						return this.query(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), ((global::haxe.lang.Function) (dynargs[3])), dynargs[4]);
					case 979579305:
						return this.raycast(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), ((global::haxe.lang.Function) (dynargs[4])));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// Reached only after the two void methods, which give the dynamic caller null.
				return null;
			}
		}


		/// <summary>
		/// Adds tree, then objects, before the base's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("tree");
				baseArr.push("objects");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
