/*
 * Answers questions about the layout slots without writing anything. The open slot count comes
 * from the headquarters level looked up in defs mapLayouts.slots; getTakenSlots and the saving
 * code rely on it. The other methods read one slot record at a time. getMergedLayout is the core:
 * it replays a saved layout against the location's build contour and the items now on the map, and
 * the loading module writes its result back.
 */
namespace evtedor.modules.maplayouts
{
	/// <summary>
	/// Read-only view of the base layouts saved in self.mapLayouts: slots open by headquarters level
	/// (mapLayouts.slots), what each slot holds, and how a saved layout fits the current map.
	/// </summary>
	public class MapLayoutQuerires : global::haxe.lang.HxObject
	{
		public MapLayoutQuerires(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapLayoutQuerires(global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			global::evtedor.modules.maplayouts.MapLayoutQuerires.__hx_ctor_evtedor_modules_maplayouts_MapLayoutQuerires(this, mapStorage, storage, defs);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_maplayouts_MapLayoutQuerires(global::evtedor.modules.maplayouts.MapLayoutQuerires __hx_this, global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			__hx_this.mapStorage = mapStorage;
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// The level indexes the slots list and is clamped to its last entry. With slots [1, 1, 2,
		/// 3], level 2 gives 2 and level 9 gives 3; a missing or empty list gives 0.
		/// </summary>
		public virtual int getNumOfSlotsOnHqLevel(int hqLevel)
		{
			global::haxe.root.Array slots = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"mapLayouts", "slots"}))) );
			if (( ( slots == null ) || ( slots.length == 0 ) ))
			{
				return 0;
			}
			
			return global::haxe.lang.Runtime.toInt(slots.__get(( (( hqLevel < slots.length )) ? (hqLevel) : (( slots.length - 1 )) )));
		}
		
		
		public virtual int getNumOfSlots()
		{
			// A player with no stored headquarters level counts as level 0.
			object level = this.storage._get(new global::haxe.root.Array(new object[]{"self", "levels", "headquarters"}));
			return this.getNumOfSlotsOnHqLevel(( (( level != null )) ? (global::haxe.lang.Runtime.toInt(level)) : (0) ));
		}
		
		
		public virtual object getSlotLayout(int slot)
		{
			return this.storage._get(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "layouts", global::haxe.root.Std.@string(slot)}));
		}
		
		
		public virtual bool isSlotEmpty(int slot)
		{
			return ( this.getSlotLayout(slot) == null );
		}
		
		
		/// <summary>
		/// Only indices below the current open count are scanned, in ascending order.
		/// </summary>
		public virtual global::haxe.root.Array getTakenSlots()
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			int slot = 0;
			int count = this.getNumOfSlots();
			while (( slot < count ))
			{
				if (( ! (this.isSlotEmpty(slot)) ))
				{
					result.push(slot);
				}
				
				slot++;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// True when every item of the map (but the slot items) stands where the slot's layout puts it.
		/// </summary>
		public virtual bool isCurrentLayoutEqualToSlot(int slot)
		{
			object layout = this.getSlotLayout(slot);
			if (( layout == null ))
			{
				return false;
			}
			
			object layoutItems = global::haxe.lang.Runtime.getField(layout, "items", 1108126720, true);
			object items = global::haxe.lang.Runtime.getField(this.mapStorage.getRoot(), "items", 1108126720, true);
			// Items are compared exactly on x and y. A map item missing from the layout makes the
			// result false, while layout entries whose item is gone from the map are not checked.
			global::haxe.root.Array ids = global::haxe.root.Reflect.fields(items);
			int i = 0;
			while (( i < ids.length ))
			{
				string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
				// Slot items stand in their slots, out of the layouts (MapView.SetCurrentLayoutPreview skips them too).
				if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(items, id), "slotId"))
				{
					continue;
				}
				
				object coords = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, id), "coords", 1216652318, true);
				object saved = global::haxe.root.Reflect.field(layoutItems, id);
				if (( ( saved == null ) || ( global::haxe.lang.Runtime.getField_f(saved, "x", 120, true) != global::haxe.lang.Runtime.getField_f(coords, "x", 120, true) ) || ( global::haxe.lang.Runtime.getField_f(saved, "y", 121, true) != global::haxe.lang.Runtime.getField_f(coords, "y", 121, true) ) ))
				{
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// The saved layout applied to the current map: items it knows go where it put them, items
		/// built since go to their place or the nearest free one; slot items are left out. Null when that does not fit.
		/// </summary>
		public virtual object getMergedLayout(object layout)
		{
			if (( layout == null ))
			{
				return null;
			}
			
			// The build contour of the player's primary location seeds the obstacle controller.
			// Every placed item is added to it, so later items cannot overlap earlier ones.
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object location = this.defs._get(new global::haxe.root.Array(new object[]{"locations", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "primaryLocation", 1648163863, true))}));
			global::evtedor.modules.MapObstaclesController obstacles = new global::evtedor.modules.MapObstaclesController(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(location, "buildContour", 735533132, true)) ));
			object layoutItems = global::haxe.lang.Runtime.getField(layout, "items", 1108126720, true);
			object items = global::haxe.lang.Runtime.getField(this.mapStorage.getRoot(), "items", 1108126720, true);
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			object merged = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Pass 0 places the items the layout knows and pass 1 the rest, so saved positions win
			// over new items. Example: saved item a at (3, 4) and new item b at (3, 4), same size.
			// a is placed in pass 0, b's own spot is then taken, so b goes to the nearest free
			// rect.
			int pass = 0;
			while (( pass < 2 ))
			{
				int i = 0;
				while (( i < ids.length ))
				{
					string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
					object saved = global::haxe.root.Reflect.field(layoutItems, id);
					// Saved items are placed first, the others after them; slot items stand in their slots, out of the layouts.
					if (( ( ( pass == 0 ) == ( saved == null ) ) || global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(items, id), "slotId") ))
					{
						continue;
					}
					
					// The rect width is the only size handed to the obstacle checks. An item of
					// width 0 skips them and keeps its coords without taking space.
					object rect = this.mapStorage.getRect(global::haxe.root.Reflect.field(items, id));
					int size = ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) );
					object coords = ( (( saved != null )) ? (saved) : (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, id), "coords", 1216652318, true)) );
					int x = ((int) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) );
					int y = ((int) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) );
					if (( size > 0 ))
					{
						if (( ! (obstacles.isVacantPlace(x, y, size)) ))
						{
							// A saved item that no longer fits makes the whole layout unusable,
							// while a new item is moved instead. Only when no free rect is found
							// does that fail too.
							if (( saved != null ))
							{
								return null;
							}
							
							object free = obstacles.getNearestFreeRect(x, y, size);
							if (( free == null ))
							{
								return null;
							}
							
							x = ((int) (global::haxe.lang.Runtime.getField_f(free, "x", 120, true)) );
							y = ((int) (global::haxe.lang.Runtime.getField_f(free, "y", 121, true)) );
						}
						
						obstacles.addItemToWorldMap(x, y, size);
					}
					
					// Coords are written as numbers truncated to int, in fresh objects rather than
					// the saved ones.
					global::haxe.root.Reflect.setField(merged, id, new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y}));
				}
				
				pass++;
			}
			
			// Items the layout lists but the map no longer has are dropped, since only map ids are
			// walked. The result keeps the layout's name when it has one.
			return new global::haxe.lang.DynamicObject(new int[]{1108126720, 1224700491}, new object[]{merged, global::haxe.lang.Runtime.getField(layout, "name", 1224700491, false)}, new int[]{}, new double[]{});
		}
		
	}
}
