/*
 * Clears one obstacle from the stored map in a fixed sequence. It finds the item in
 * storage.data.map.items by id, resolves the item's definition in defs and reads the clear rules
 * of the item's current level. It then checks the restriction, spends the cost, deletes the item,
 * adds the reward and records a ClearObstacle event for the command. Each failed lookup throws
 * before anything is changed. The shared modules it is given do the spending, the deleting and the
 * event list.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Clearing obstacles (rocks, trees, debris) off the player's map: the obstacle's level names
	/// the cost, an optional restriction and the reward.
	/// </summary>
	public class ObstaclesModule : global::haxe.lang.HxObject
	{
		public ObstaclesModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ObstaclesModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.PlayerModule player, global::evtedor.StateMapStorage mapStorage, global::evtedor.CommandEvents commandEvents)
		{
			global::evtedor.modules.ObstaclesModule.__hx_ctor_rambo_modules_ObstaclesModule(this, storage, defs, restrictions, player, mapStorage, commandEvents);
		}
		
		
		protected static void __hx_ctor_rambo_modules_ObstaclesModule(global::evtedor.modules.ObstaclesModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.PlayerModule player, global::evtedor.StateMapStorage mapStorage, global::evtedor.CommandEvents commandEvents)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.restrictions = restrictions;
			__hx_this.player = player;
			__hx_this.mapStorage = mapStorage;
			__hx_this.commandEvents = commandEvents;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.StateMapStorage mapStorage;
		
		public global::evtedor.CommandEvents commandEvents;
		
		/// <summary>
		/// Pays the clear cost (topping up with real when spendReal), removes the obstacle and
		/// grants its reward. The item must be an obstacle whose level allows clearing.
		/// </summary>
		public virtual void clear(int itemId, bool spendReal)
		{
			// The map and its items may be absent; each step passes null on, so a missing map, a
			// missing item list and an unknown id all end in the same throw below.
			object map = global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true);
			object items = ( (( map != null )) ? (global::haxe.lang.Runtime.getField(map, "items", 1108126720, true)) : (null) );
			// Items are keyed by the id as a string, so id 42 is looked up under the key "42".
			object item = ( (( items != null )) ? (global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет объекта на карте: ", global::haxe.root.Std.@string(itemId)));
			}
			
			string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true));
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", defId}));
			// The definition counts only when its type resolves to ObstacleDef. Any other map
			// item, or an unknown defId, throws.
			object obstacleDef = ( (( ( def != null ) && ( global::evtedor.CastTools.defClassOf("MapItemDef", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)), "") == "ObstacleDef" ) )) ? (def) : (null) );
			if (( obstacleDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Объект не является препятствием: ", defId));
			}
			
			// The item's level indexes the obstacle's levels array, so an item at level 0 uses the
			// clear rules of the first entry. A level with no clear entry cannot be removed.
			object level = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(obstacleDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
			object clearDef = global::haxe.lang.Runtime.getField(level, "clear", 1213952397, true);
			if (( clearDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Препятствие нельзя убрать: ", defId));
			}
			
			object restriction = global::haxe.lang.Runtime.getField(clearDef, "restriction", 996864012, false);
			if (( restriction != null ))
			{
				// This runs before any spending or deleting, so nothing has been paid or removed
				// when it is reached.
				this.restrictions.ensureRestrictionsMet(restriction);
			}
			
			object cost = global::haxe.lang.Runtime.getField(clearDef, "cost", 1103412813, false);
			if (( cost != null ))
			{
				this.player.spendResources(cost, global::evtedor.ResourceChangeReason.ObstacleClear(defId), ((object) (spendReal) ), null);
			}
			
			// The item is deleted only after the cost is spent, so a throw from spendResources
			// leaves the obstacle on the map. The reward comes after the deletion.
			this.mapStorage.deleteItem(itemId);
			object reward = global::haxe.lang.Runtime.getField(clearDef, "reward", 186260335, false);
			if (( reward != null ))
			{
				this.player.addResources(reward, global::evtedor.ResourceChangeReason.ObstacleClear(defId));
			}
			
			// The event carries the definition id, not the item id.
			this.commandEvents.events.push(global::evtedor.Event.ClearObstacle(defId));
		}
		
	}
}
