/*
 * Records and prunes the saved base layouts kept under self.mapLayouts.layouts, one record per
 * slot number. saveToSlot asks a MapLayoutQuerires for the number of open slots, writes each map
 * item's coords into the slot and marks that slot current. removeItem strips one map item id out
 * of every slot that lists it.
 */
namespace evtedor.modules.maplayouts
{
	/// <summary>
	/// Writes the saved base layouts: the current place of every map item (but the slot items) into a slot, and drops an
	/// item from them all when it leaves the map.
	/// </summary>
	public class LayoutManager : global::haxe.lang.HxObject
	{
		public LayoutManager(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public LayoutManager(global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			global::evtedor.modules.maplayouts.LayoutManager.__hx_ctor_evtedor_modules_maplayouts_LayoutManager(this, mapStorage, storage, defs);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_maplayouts_LayoutManager(global::evtedor.modules.maplayouts.LayoutManager __hx_this, global::evtedor.MapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			__hx_this.mapStorage = mapStorage;
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public virtual void saveToSlot(int slot)
		{
			// Valid slots run from 0 to the open count minus one. With three open slots, 3 or -1
			// throws with the slot number in the message, and nothing is written.
			if (( ( slot < 0 ) || ( slot >= new global::evtedor.modules.maplayouts.MapLayoutQuerires(this.mapStorage, this.storage, this.defs).getNumOfSlots() ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Слот расстановки закрыт: ", global::haxe.root.Std.@string(slot)));
			}
			
			object items = global::haxe.lang.Runtime.getField(this.mapStorage.getRoot(), "items", 1108126720, true);
			object layoutItems = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			int i = 0;
			while (( i < ids.length ))
			{
				string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
				// Slot items stand in their slots, out of the layouts (MapView.SetCurrentLayoutPreview skips them too).
				if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(items, id), "slotId"))
				{
					continue;
				}
				
				// The layout keeps nothing of an item but its coords, keyed by item id, which is
				// the shape getMergedLayout and isCurrentLayoutEqualToSlot read back.
				global::haxe.root.Reflect.setField(layoutItems, id, global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, id), "coords", 1216652318, true)));
			}
			
			// The whole slot record is replaced, so a slot saved again loses any other field it
			// held, such as a name.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "layouts", global::haxe.root.Std.@string(slot)}), new global::haxe.lang.DynamicObject(new int[]{1108126720}, new object[]{layoutItems}, new int[]{}, new double[]{}));
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "current"}), global::haxe.root.Std.@string(slot));
		}
		
		
		public virtual void removeItem(string mapItemId)
		{
			object layouts = this.storage._get(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "layouts"}));
			if (( layouts == null ))
			{
				return;
			}
			
			// Slot keys are the strings saveToSlot wrote from the slot numbers.
			global::haxe.root.Array slots = global::haxe.root.Reflect.fields(layouts);
			int i = 0;
			while (( i < slots.length ))
			{
				string slot = global::haxe.lang.Runtime.toString(slots.__get(i++));
				// Only slots that list the item are touched, so the delete is never issued for an
				// absent path.
				if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(layouts, slot), "items", 1108126720, true), mapItemId))
				{
					this.storage._delete(new global::haxe.root.Array(new object[]{"self", "mapLayouts", "layouts", slot, "items", mapItemId}));
				}
				
			}
			
		}
		
	}
}
