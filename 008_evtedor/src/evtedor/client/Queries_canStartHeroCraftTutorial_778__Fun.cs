/*
 * Provides a zero-argument callable bound to a Queries instance that finds the first map item that
 * casts to a mercenary center. It reads map.items from the map storage data and throws when items,
 * or map itself, is missing. It then scans item keys in orderedKeys order and returns the first
 * non-null as_MercenaryCenter result, or null when no item casts.
 */
namespace evtedor.client {
	using System;
	
	public class Queries_canStartHeroCraftTutorial_778__Fun : global::haxe.lang.Function {
		public    Queries_canStartHeroCraftTutorial_778__Fun(global::evtedor.client.Queries _gthis) : base(0, 0) {
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o(){
			object map = global::haxe.lang.Runtime.getField(this._gthis.context.modules.mapStorage.storage.data, "map", 5442204, true);
			object items = ( (map != null) ? (global::haxe.lang.Runtime.getField(map, "items", 1108126720, true)) : null );
			object fixedItems = null;
			if (items != null) {
				fixedItems = items;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:779: characters 28-72)");
			}
			
			int index = 0;
			// orderedKeys fixes the scan order, so when several items cast, the first in that
			// order is returned.
			global::haxe.root.Array itemKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(fixedItems);
			while (( index < itemKeys.length )) {
				object mercenaryCenter = global::evtedor.CastTools.as_MercenaryCenter(global::haxe.root.Reflect.field(fixedItems, global::haxe.lang.Runtime.toString(itemKeys.__get(index))));
				 ++ index;
				if (( mercenaryCenter != null )) {
					return mercenaryCenter;
				}
				
			}
			
			return null;
		}
		
		
		public global::evtedor.client.Queries _gthis;
		
	}
}
