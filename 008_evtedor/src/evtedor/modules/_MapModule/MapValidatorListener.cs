/*
 * Checks an item's position whenever the item is added to the map or moved on it. On the primary
 * owned map, it takes the current location's buildContour from defs. It throws when the item's
 * rectangle, taken from mapStorage.getRect, falls outside that contour. Level changes, state
 * changes and removals are not checked.
 */
namespace evtedor.modules._MapModule
{
	/// <summary>
	/// Keeps the player's own map valid: an item placed or moved there must lie inside the build
	/// contour of the primary location, or the command fails.
	/// </summary>
	public class MapValidatorListener : global::haxe.lang.HxObject, global::evtedor.modules.IMapChangeListener
	{
		public MapValidatorListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapValidatorListener(global::evtedor.modules.MapModule map, global::evtedor.MapStorage mapStorage, global::evtedor.core.DefStorage defs)
		{
			global::evtedor.modules._MapModule.MapValidatorListener.__hx_ctor_rambo_modules__MapModule_MapValidatorListener(this, map, mapStorage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_modules__MapModule_MapValidatorListener(global::evtedor.modules._MapModule.MapValidatorListener __hx_this, global::evtedor.modules.MapModule map, global::evtedor.MapStorage mapStorage, global::evtedor.core.DefStorage defs)
		{
			__hx_this.map = map;
			__hx_this.mapStorage = mapStorage;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.modules.MapModule map;
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.core.DefStorage defs;
		
		public virtual void validate(object item)
		{
			// Other maps are never checked, whatever their contour.
			if (( ! (this.map.isPrimaryOwnedMap()) ))
			{
				return;
			}
			
			object location = this.defs._get(new global::haxe.root.Array(new object[]{"locations", this.map.getLocationId(null)}));
			global::haxe.root.Array contour = ( (( location != null )) ? (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(location, "buildContour", 735533132, false)) )) : (null) );
			// A location with no contour, or with fewer than three points, has no area to test, so
			// every position passes.
			if (( ( contour == null ) || ( contour.length < 3 ) ))
			{
				return;
			}
			
			object rect = this.mapStorage.getRect(item);
			int x = ((int) (global::haxe.lang.Runtime.getField_f(rect, "x", 120, true)) );
			int y = ((int) (global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)) );
			int w = ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) );
			int h = ((int) (global::haxe.lang.Runtime.getField_f(rect, "h", 104, true)) );
			// The footprint's first and last cells decide, since the contour is convex.
			if (( ( w > 0 ) && ( ! (global::evtedor.modules.MapObstaclesController.isInContour(x, y, contour)) || ! (global::evtedor.modules.MapObstaclesController.isInContour(( ( x + w ) - 1 ), ( ( y + h ) - 1 ), contour)) ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Map item is out of the build area: ", global::haxe.root.Std.@string(global::haxe.lang.Runtime.getField(item, "itemId", 151629774, true))));
			}
			
		}
		
		
		public virtual void itemAdded(object item)
		{
			this.validate(item);
		}
		
		
		public virtual void itemRemoved(object item)
		{
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
		}
		
		
		public virtual void itemLevelChanged(object item, int oldLevel)
		{
		}
		
		
		public virtual void itemMoved(object item)
		{
			this.validate(item);
		}
		
	}
}
