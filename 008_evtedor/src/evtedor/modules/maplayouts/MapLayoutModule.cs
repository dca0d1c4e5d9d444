/*
 * Loads a saved layout back onto the map. loadFromSlot asks MapLayoutQuerires to fit the slot's
 * layout to the current map and writes each resulting coords into the map storage. It then
 * notifies the map's change handler for every moved item and marks the slot current. The
 * constructor builds its own LayoutManager and MapLayoutQuerires over the same storages, so all
 * three see the same data.
 */
namespace evtedor.modules.maplayouts
{
	/// <summary>
	/// Base layouts: the player saves where the items of the base stand into a slot and loads a
	/// slot back, which moves every item at once.
	/// </summary>
	public class MapLayoutModule : global::haxe.lang.HxObject
	{
		public MapLayoutModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapLayoutModule(global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions)
		{
			global::evtedor.modules.maplayouts.MapLayoutModule.__hx_ctor_evtedor_modules_maplayouts_MapLayoutModule(this, mapStorage, storage, defs, restrictions);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_maplayouts_MapLayoutModule(global::evtedor.modules.maplayouts.MapLayoutModule __hx_this, global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions)
		{
			__hx_this.mapStorage = mapStorage;
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.restrictions = restrictions;
			__hx_this.layoutManager = new global::evtedor.modules.maplayouts.LayoutManager(mapStorage, storage, defs);
			__hx_this.mapLayoutQuerires = new global::evtedor.modules.maplayouts.MapLayoutQuerires(mapStorage, storage, defs);
		}
		
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::evtedor.modules.maplayouts.LayoutManager layoutManager;
		
		public global::evtedor.modules.maplayouts.MapLayoutQuerires mapLayoutQuerires;
		
		/// <summary>
		/// Moves every item to its place in the slot's layout merged with the current map; a slot
		/// that is empty or no longer fits is refused.
		/// </summary>
		public virtual void loadFromSlot(int slot)
		{
			// A slot with no saved layout and a layout that cannot be fitted both come back null
			// and throw here, before any item moves.
			object merged = this.mapLayoutQuerires.getMergedLayout(this.mapLayoutQuerires.getSlotLayout(slot));
			if (( merged == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Расстановку нельзя загрузить: ", global::haxe.root.Std.@string(slot)));
			}
			
			object layoutItems = global::haxe.lang.Runtime.getField(merged, "items", 1108126720, true);
			object items = global::haxe.lang.Runtime.getField(this.mapStorage.getRoot(), "items", 1108126720, true);
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(layoutItems);
			int i = 0;
			while (( i < ids.length ))
			{
				string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
				// Only items of the merged layout move; slot items are absent from it and keep
				// their places.
				this.mapStorage._set(new global::haxe.root.Array(new object[]{"items", id, "coords"}), global::haxe.root.Reflect.field(layoutItems, id));
			}
			
			// Handlers are called only after every item has its new coords, so none of them sees a
			// half-moved base.
			i = 0;
			while (( i < ids.length ))
			{
				this.mapStorage.changeHandler.itemMoved(global::haxe.root.Reflect.field(items, global::haxe.lang.Runtime.toString(ids.__get(i++))));
			}
			
			// Done last, so a throw above leaves the current slot unchanged.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "current"}), global::haxe.root.Std.@string(slot));
		}
		
	}
}
