/*
 * Listens to map changes and acts when a headquarters item is added or changes level while the
 * primary owned map is loaded. It then passes the item's level to the global map module as the
 * player's base level. Removals, moves and state changes are ignored, so the base level keeps its
 * last value.
 */
namespace evtedor.modules._GlobalMapModule
{
	/// <summary>
	/// Keeps the level shown on the player's own base cell of the global map equal to the level of
	/// the headquarters on the primary map.
	/// </summary>
	public class CellBaseListener : global::haxe.lang.HxObject, global::evtedor.modules.IMapChangeListener
	{
		public CellBaseListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CellBaseListener(global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.GlobalMapModule globalMap)
		{
			global::evtedor.modules._GlobalMapModule.CellBaseListener.__hx_ctor_rambo_modules__GlobalMapModule_CellBaseListener(this, mapStorage, globalMap);
		}
		
		
		protected static void __hx_ctor_rambo_modules__GlobalMapModule_CellBaseListener(global::evtedor.modules._GlobalMapModule.CellBaseListener __hx_this, global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.GlobalMapModule globalMap)
		{
			__hx_this.mapStorage = mapStorage;
			__hx_this.globalMap = globalMap;
		}
		
		
		public global::evtedor.StateMapStorage mapStorage;
		
		public global::evtedor.modules.GlobalMapModule globalMap;
		
		public virtual void updateBaseLevel(object item)
		{
			object def = this.mapStorage.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			// Both checks are needed: a headquarters on any other map must not touch the base
			// level, and neither may any other item on the primary map.
			if (( ( def != null ) && ( global::evtedor.CastTools.as_HeadquartersDef(def) != null ) && this.mapStorage.queries.isPrimaryOwnedMap() ))
			{
				// The item's current level is sent, not oldLevel, so a headquarters raised from 3
				// to 4 sets the base level to 4.
				this.globalMap.setOwnBaseLevel(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
			}
			
		}
		
		
		public virtual void itemAdded(object item)
		{
			this.updateBaseLevel(item);
		}
		
		
		public virtual void itemRemoved(object item)
		{
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
		}
		
		
		public virtual void itemLevelChanged(object item, int oldLevel)
		{
			this.updateBaseLevel(item);
		}
		
		
		public virtual void itemMoved(object item)
		{
		}
		
	}
}
