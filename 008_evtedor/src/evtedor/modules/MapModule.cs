/*
 * Runs the player-map rules on top of a shared Context: building, upgrading, expiring and removing
 * map items, hero tombs, resource production, battle plundering and mine defense growth. Map items
 * live in context.storage.data.map.items, keyed by id strings, and their rules come from
 * context.defs, looked up by path arrays such as mapItems/defId. Simple actions go to
 * context.modules.mapStorage, which gets this module's spendCost, spendUpgradeCost and
 * collectResource plus the restrictions check as closures to call back. The other actions read and
 * rewrite storage directly and route resource changes through the player, consumables, sales,
 * contracts and heroes modules. Where data is required, its absence raises a HaxeException, and
 * the __hx_ overrides let the Haxe runtime reach members by name hash.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Extends HxObject so the Haxe runtime can read, write and invoke its members dynamically
	/// through the overrides at the end of the class.
	/// </summary>
	public class MapModule : haxe.lang.HxObject
	{
		/// <summary>
		/// Shared game services and storage. Every method reads through it, so it must be set
		/// before any other call. It is assigned by the constructor helper or by __hx_setField.
		/// </summary>
		public Context context;
		
		
		/// <summary>
		/// Builds an instance without running the setup helper. context stays null and no change
		/// listeners are added until something assigns context.
		/// </summary>
		public MapModule(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Normal construction; all setup lives in the static helper below.
		/// </summary>
		public MapModule(Context context)
		{
			MapModule.__hx_ctor_rambo_modules_MapModule(this, context);
		}
		
		
		/// <summary>
		/// Stores the context and then adds two listeners to the map storage's change handler. The
		/// order matters: the listener lines read instance.context, so it has to be assigned first
		/// or they would dereference null.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_MapModule(MapModule instance, Context context)
		{
			instance.context = context;
			// The first listener receives only the context.
			instance.context.modules.mapStorage.changeHandler.addListener(new evtedor.modules._MapModule.CommandPostLevelListener(context));
			// The second listener receives this module, the storage cast to MapStorage and the
			// defs.
			instance.context.modules.mapStorage.changeHandler.addListener(new evtedor.modules._MapModule.MapValidatorListener(instance, ((MapStorage) (instance.context.modules.mapStorage) ), context.defs));
		}
		
		
		/// <summary>
		/// Starts building a map item of defId at (x, y). Any material cost is spent here through
		/// consumables. The ordinary cost goes to map storage together with two callbacks,
		/// spendCost and the restrictions check. Storage therefore decides when the cost is charged
		/// and when restrictions are checked.
		/// </summary>
		public virtual void createItem(double time, string defId, int x, int y, bool spendReal, string slotId)
		{
			// defs._get takes a path array. A null result means no such def, and the method throws
			// before anything is spent.
			object def = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", defId}));
			if (( def == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:30: characters 19-59)");
			}
			
			object cost = global::haxe.lang.Runtime.getField(def, "buildCost", 1644229787, true);
			int level = 0;
			// Only these two def ids use per-level costs. If self, mines, the entry or its level
			// is missing, level stays 0, so a first mine costs levels[0].buildCost. Example:
			// self.mines.bigMine.level = 2 gives level 2 and cost levels[2].buildCost.
			if (((defId == "smallMine") || (defId == "bigMine"))) {
				object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object mines = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "mines", 141062784, true)) : default(object) );
				object mine = ( (( mines != default(object) )) ? (global::haxe.root.Reflect.field(mines, defId)) : default(object) );
				object mineLevel = ( (( mine != default(object) )) ? (global::haxe.lang.Runtime.getField_f(mine, "level", 1919096196, true)) : default(object) );
				if (( mineLevel != default(object) )) {
					level = global::haxe.lang.Runtime.toInt(mineLevel);
				}
				
				// The def is viewed as a mine def, and its levels array is indexed by the player's
				// mine level, so that level must lie within levels.
				cost = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(CastTools.to_MineDef(def), "levels", 609205871, true)) ).__get(level), "buildCost", 1644229787, true);
			}
			
			// An optional second cost in materials. When present, it is spent before the storage
			// call and tagged with the def id and the level chosen above.
			object materialBuildCost = global::haxe.lang.Runtime.getField(def, "materialBuildCost", 171387636, true);
			if (( materialBuildCost != default(object) )) {
				context.modules.consumables.spendConsumables(materialBuildCost, ResourceChangeReason.MapItemBuildStart(defId, level), spendReal);
			}
			
			// level is 0 for every def except the two mines. The cost passed here is the buildCost
			// picked above, not the material cost.
			context.modules.mapStorage.createItem(time, defId, x, y, cost, spendReal, new haxe.lang.Closure(this, "spendCost", 1819119819), new haxe.lang.Closure(context.modules.restrictions, "ensureRestrictionsMet", 607808855), level, 0, slotId);
		}
		
		
		/// <summary>
		/// Reserves the next item id from storage and creates a hero place under it, with a null
		/// final argument. It returns the id so the caller can refer to the new place.
		/// </summary>
		public virtual int createHeroPlace(double time, int heroId, int x, int y)
		{
			int id = context.modules.mapStorage.getNextItemId();
			context.modules.mapStorage.createHeroPlace(time, id, heroId, x, y, ((string) (default(string)) ));
			return id;
		}
		
		
		/// <summary>
		/// Places a hero tomb for the given fuse as near as possible to coords. It throws without
		/// the heroTomb def or self.primaryLocation. If storage finds no free rectangle of the
		/// def's size, it returns without adding anything. The tomb goes in through addItem, so no
		/// cost or restriction callbacks run.
		/// </summary>
		public virtual void createHeroTomb(double time, object coords, int fuse)
		{
			object def = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", "heroTomb"}));
			if (( def == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:53: characters 23-80)");
			}
			
			MapStorage mstorage = context.modules.mapStorage;
			int x = ((int) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) );
			int y = ((int) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) );
			int size = ((int) (global::haxe.lang.Runtime.getField_f(def, "size", 1280549057, true)) );
			object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			string primaryLocation = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "primaryLocation", 1648163863, true))) : ((string) (null) ) );
			if (( primaryLocation == default(string) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:55: characters 82-130)");
			}
			
			// coords is replaced by the rectangle storage found, and the tomb is placed at that
			// returned position.
			coords = mstorage.getNearestFreeRect(x, y, size, primaryLocation);
			if (( coords == default(object) )) {
				return;
			}
			
			int id = context.modules.mapStorage.getNextItemId();
			// Tomb state: stateId idle, startTime set to time, endTime 0.
			object state = new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0});
			// The tomb record combines that state, the found rectangle and the def id heroTomb
			// with the numbers id, fuse and level 0.
			object tomb = new haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{state, coords, "heroTomb"}, new int[]{151629774, 1136979873, 1919096196}, new double[]{id, fuse, 0});
			context.modules.mapStorage.addItem(tomb);
		}
		
		
		/// <summary>
		/// Collects every hero tomb on the map in one pass. Each tomb pays the real amount of
		/// defs.heroFuses[fuse].tombReward, is deleted and queues a CollectHeroTomb event. It
		/// throws if the map has no items object; a map with no tombs changes nothing.
		/// </summary>
		public virtual void collectHeroTombs()
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:77: characters 24-61)");
			}
			
			int keyIndex = 0;
			// The key list is taken before the loop and walked by index, while tombs are deleted
			// from storage inside the loop.
			haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( keyIndex < keys.length )) {
				string k = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
				keyIndex++;
				// as_HeroTomb gives null for items that are not tombs, and those are skipped.
				object tomb = CastTools.as_HeroTomb(global::haxe.root.Reflect.field(items, k));
				if (( tomb == default(object) )) {
					continue;
				}
				
				// The tomb's fuse indexes the heroFuses def array. Only the real field of
				// tombReward is read here.
				object reward = global::haxe.lang.Runtime.getField(((haxe.root.Array) (context.defs._get(new haxe.root.Array<object>(new object[]{"heroFuses"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(tomb, "fuse", 1136979873, true)) )), "tombReward", 499873055, true);
				// The reward value is converted to int, and the reason carries the fuse.
				context.modules.player.addOneResource("real", global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(reward, "real")), ResourceChangeReason.HeroTombCollect(((int) (global::haxe.lang.Runtime.getField_f(tomb, "fuse", 1136979873, true)) )));
				// Item keys are numeric strings, so parsing the key gives back the id that
				// deleteItem expects.
				context.modules.mapStorage.deleteItem(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)));
				// The event is pushed after the deletion, once per tomb.
				context.modules.commandEvents.events.push(evtedor.Event.CollectHeroTomb(((int) (global::haxe.lang.Runtime.getField_f(tomb, "fuse", 1136979873, true)) )));
			}
		}
		
		
		/// <summary>
		/// Charges for a map item upgrade. Map storage reaches it through the closure passed in
		/// setUpgradeState. Without instant, it spends cost as given and honours spendReal. With
		/// instant, it turns the cost plus the duration into real and applies an upgrades sale when
		/// one covers defId and has uses left. It records that use on the sale and spends real with
		/// spendReal false.
		/// </summary>
		public virtual void spendUpgradeCost(string defId, object cost, ResourceChangeReason reason, double duration, bool instant, bool spendReal, string type, object newLevel)
		{
			if (instant) {
				// The instant price in real is the exchange total for the resources plus the
				// exchange price of duration. Example: a total of 40 and a time price of 15 give
				// 55.
				int amount = ((int) (global::haxe.lang.Runtime.getField_f(context.modules.resourceExchange.getResourcesCost(cost, type), "total", 338842564, true)) ) + context.modules.resourceExchange.exchangeTime(duration, duration, type);
				// Only the first sale in the upgrades slot is considered. If its type object does
				// not have upgrades as its first field name, this throws even when no discount
				// would apply.
				object sale = context.modules.sales.getFirstSaleBySlot("upgrades");
				if (( sale != default(object) )) {
					object saleType = global::haxe.lang.Runtime.getField(sale, "type", 1292432058, true);
					if (( global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(saleType).__get(0)) == "upgrades" )) {
						object upgrades = global::haxe.lang.Runtime.getField(saleType, "upgrades", 1749832791, true);
						// The discount needs remaining uses (usedCount below maxCount) and defId
						// in the sale's mapItems list. Otherwise the full amount is charged and
						// reason stays as passed.
						if (( ( ((int) (global::haxe.lang.Runtime.getField_f(upgrades, "usedCount", 1530324306, true)) ) < ((int) (global::haxe.lang.Runtime.getField_f(upgrades, "maxCount", 1954584459, true)) ) ) && ( ((haxe.root.Array) (global::haxe.lang.Runtime.getField(upgrades, "mapItems", 961485764, true)) ).indexOf(defId, default(haxe.lang.Null<int>)) != -1 ) )) {
							// A percentage discount, truncated to int. Example: 333 with discount
							// 10 is 333 × 0.9 = 299.7, charged as 299.
							amount = ((int) (( amount * ( ( 100 - ((int) (global::haxe.lang.Runtime.getField_f(upgrades, "discount", 728763585, true)) ) ) / 100d ) )) );
							// The use is counted on copyObjectDynamic's result. That object is
							// written back as the sale's whole type, as self.sales[saleId].type =
							// { upgrades: … }.
							object newUpgrades = evtedor.core.CopyObject.copyObjectDynamic(upgrades);
							global::haxe.lang.Runtime.setField_f(newUpgrades, "usedCount", 1530324306, ((double) (( ((int) (global::haxe.lang.Runtime.getField_f(upgrades, "usedCount", 1530324306, true)) ) + 1 )) ));
							context.storage._set(new haxe.root.Array<object>(new object[]{"self", "sales", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(sale, "id", 23515, true)), "type"}), new haxe.lang.DynamicObject(new int[]{1749832791}, new object[]{newUpgrades}, new int[]{}, new double[]{}));
							// The sale group goes into the reason as a string. newLevel is
							// required here because the instant-upgrade reason records the target
							// level.
							string saleGroup = global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(sale, "group", 435467071, true)) ));
							if (( newLevel == default(object) )) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:107: characters 91-106)");
							}
							
							reason = ResourceChangeReason.MapItemUpgradeInstant(defId, saleGroup, global::haxe.lang.Runtime.toInt(newLevel));
						}
						
					}
					else {
						throw haxe.lang.HaxeException.wrap("Not a mapItem upgrade sale");
					}
				}
				
				// Builds { real: amount } and spends it with spendReal false, so the instant path
				// ignores the caller's spendReal.
				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", amount), reason, false, default(string));
			}
			else {
				// Non-instant path: the cost goes to the player as given, with the caller's
				// spendReal.
				context.modules.player.spendResources(cost, reason, spendReal, default(string));
			}
		}
		
		
		/// <summary>
		/// Charges for building a new item; map storage reaches it through the closure passed in
		/// createItem. It has the same parameters as spendUpgradeCost but no sale handling. Instant
		/// spends real equal to the exchange total of cost plus the exchange price of duration,
		/// with spendReal false. Example: a total of 40 and a time price of 15 spend { real: 55 }.
		/// Otherwise it spends cost with the caller's spendReal.
		/// </summary>
		public virtual void spendCost(string defId, object cost, ResourceChangeReason reason, double duration, bool instant, bool spendReal, string type, object newLevel)
		{
			if (instant) {
				int total = ((int) (global::haxe.lang.Runtime.getField_f(context.modules.resourceExchange.getResourcesCost(cost, type), "total", 338842564, true)) );
				int timeCost = context.modules.resourceExchange.exchangeTime(duration, duration, type);
				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ( total + timeCost )), reason, false, default(string));
			}
			else {
				context.modules.player.spendResources(cost, reason, spendReal, default(string));
			}
		}
		
		
		/// <summary>
		/// Forwarded to map storage unchanged; the completion rules, including speedUp, are applied
		/// there.
		/// </summary>
		public virtual void finishCreateItem(double time, int itemId, bool speedUp)
		{
			context.modules.mapStorage.finishCreateItem(time, itemId, speedUp);
		}
		
		
		/// <summary>
		/// Forwarded to map storage unchanged; what an abort changes is decided there.
		/// </summary>
		public virtual void abortCreateItem(double time, int itemId)
		{
			context.modules.mapStorage.abortCreateItem(time, itemId);
		}
		
		
		/// <summary>
		/// Deletes by id through map storage, with no checks or payments in this module.
		/// </summary>
		public virtual void deleteItem(int itemId)
		{
			context.modules.mapStorage.deleteItem(itemId);
		}
		
		
		/// <summary>
		/// Starts an upgrade through map storage. Storage receives three callbacks: this module's
		/// spendUpgradeCost and collectResource, and the restrictions module's
		/// ensureRestrictionsMet. When and whether each is called is decided by storage.
		/// </summary>
		public virtual void setUpgradeState(double time, int itemId, bool instantly, bool spendReal)
		{
			context.modules.mapStorage.setUpgradeState(time, itemId, instantly, spendReal, new haxe.lang.Closure(this, "spendUpgradeCost", 1912976971), new haxe.lang.Closure(this, "collectResource", 1722775704), new haxe.lang.Closure(context.modules.restrictions, "ensureRestrictionsMet", 607808855));
		}
		
		
		/// <summary>
		/// Forwarded to map storage unchanged.
		/// </summary>
		public virtual void finishUpgrade(double time, int itemId, bool speedUp)
		{
			context.modules.mapStorage.finishUpgrade(time, itemId, speedUp);
		}
		
		
		/// <summary>
		/// Moves an expiring item into the expired state. It throws when the item is missing, when
		/// its def has no expireDuration, or when time is still before the state's endTime.
		/// Example: with endTime 5000, time 4999 throws, while 5000 or later writes state expired
		/// with startTime = time and endTime 0.
		/// </summary>
		public virtual void expireItem(double time, int itemId)
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			object item = ( (( items != default(object) )) ? (global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(itemId))) : default(object) );
			if (( item == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:149: characters 23-68)");
			}
			
			// Only defs with an expireDuration count as expiring; the value itself is not read
			// here.
			if (( context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "expireDuration"})) == default(object) )) {
				throw haxe.lang.HaxeException.wrap("not an expiring building");
			}
			
			// At the boundary, time equal to endTime is allowed.
			if (( time < global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true) )) {
				throw haxe.lang.HaxeException.wrap("can\'t expire yet");
			}
			
			// Writes a new state object through storage: stateId expired, startTime time, endTime
			// 0.
			context.modules.mapStorage.setMapItemState(item, new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"expired"}, new int[]{99632527, 790726024}, new double[]{time, 0}));
		}
		
		
		/// <summary>
		/// Removes an expiring item and pays the debris reward. It makes the same lookups and
		/// expireDuration check as expireItem, but has no time or state check, so an item can be
		/// removed before it has expired. The reward is logged as an obstacle clear for the item's
		/// def id.
		/// </summary>
		public virtual void removeExpiringItem(int itemId)
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			object item = ( (( items != default(object) )) ? (global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(itemId))) : default(object) );
			if (( item == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:162: characters 23-68)");
			}
			
			if (( context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "expireDuration"})) == default(object) )) {
				throw haxe.lang.HaxeException.wrap("not an expiring building");
			}
			
			// The item reference was read before deletion, so its defId is still readable for the
			// reason below.
			context.modules.mapStorage.deleteItem(itemId);
			ResourceChangeReason reason = ResourceChangeReason.ObstacleClear(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)));
			// The reward comes from commonVariables.clearTransientMapItemDebrisValues, the same
			// entry for every expiring def, not from the item's own def.
			context.modules.player.addResources(global::haxe.lang.Runtime.getField(context.defs._get(new haxe.root.Array<object>(new object[]{"commonVariables", "clearTransientMapItemDebrisValues"})), "reward", 186260335, true), reason);
		}
		
		
		/// <summary>
		/// Cancels an upgrade that has not finished. It requires the item, stateId upgrade, and
		/// time strictly before endTime. It refunds the upgrade cost scaled by
		/// actionMultipliers.abortRefund.mapItemUpgradeAbortRefund through ResourceTools.mul,
		/// resets the state to idle with startTime = time and endTime 0, and logs the abort.
		/// </summary>
		public virtual void abortUpgrade(double time, int itemId)
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			object item = ( (( items != default(object) )) ? (global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(itemId))) : default(object) );
			if (( item == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:172: characters 23-68)");
			}
			
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) != "upgrade" )) {
				throw haxe.lang.HaxeException.wrap("not in upgrade state");
			}
			
			// time equal to endTime already counts as upgraded and cannot be aborted.
			if (( time >= global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true) )) {
				throw haxe.lang.HaxeException.wrap("can\'t abort, already upgraded");
			}
			
			// The item's def must exist for the refund lookup.
			object def = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (( def == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:180: characters 19-67)");
			}
			
			// The refund uses levels[item.level].upgrade. If that entry is missing, this throws
			// after the state checks have passed.
			object upgrade = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "upgrade", 1664201884, true);
			if (( upgrade == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:181: characters 27-67)");
			}
			
			object upgradeCost = global::haxe.lang.Runtime.getField(upgrade, "cost", 1103412813, true);
			object multipliers = context.defs._get(new haxe.root.Array<object>(new object[]{"actionMultipliers"}));
			// The refund is applied before the state change. Both happen only when every check
			// above has passed.
			context.modules.player.addResources(ResourceTools.mul(upgradeCost, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(multipliers, "abortRefund", 1814480968, true), "mapItemUpgradeAbortRefund", 1604728507, true)), ResourceChangeReason.MapItemUpgradeAbort(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))));
			context.modules.mapStorage.setMapItemState(item, new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0}));
			// Trace of the abort, with the method, class and file names attached for the log.
			global::haxe.Log.trace.__hx_invoke2_o(0d, "upgrade aborted", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"abortUpgrade", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{190}));
		}
		
		
		/// <summary>
		/// Works on the MapStorage the caller passes, not on context.modules.mapStorage, so the
		/// caller chooses which storage is changed.
		/// </summary>
		public virtual void moveItem(MapStorage mapStorage, int itemId, int x, int y)
		{
			mapStorage.moveItem(itemId, x, y);
		}
		
		
		/// <summary>
		/// Swaps two items on the passed MapStorage, each to its own given coordinates; the
		/// placement rules are in MapStorage.swapItems.
		/// </summary>
		public virtual void swapItems(MapStorage mapStorage, int itemId1, int x1, int y1, int itemId2, int x2, int y2)
		{
			mapStorage.swapItems(itemId1, x1, y1, itemId2, x2, y2);
		}
		
		
		/// <summary>
		/// Collects production from a resource generator into the player's stock. Items whose def
		/// is not a generator, or whose state is not idle, return without change. For each resource
		/// it adds base production, saved bonus and the building perk, caps that by capacity, adds
		/// hero skill bonuses on top and pays the total. Time that made storage overflow stays on
		/// the item through startTime, and the saved bonus is cleared.
		/// </summary>
		public virtual void collectResource(double time, int itemId)
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			object item = ( (( items != default(object) )) ? (global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(itemId))) : default(object) );
			if (( item == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:202: characters 23-68)");
			}
			
			string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true));
			object itemDef = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", defId}));
			if (( itemDef == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:204: characters 19-59)");
			}
			
			// as_ResGeneratorDef gives null for other def kinds; those items produce nothing and
			// the call returns.
			object def = CastTools.as_ResGeneratorDef(itemDef);
			if (( def == default(object) )) {
				return;
			}
			
			// Only idle items produce; other states return without change.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) != "idle" )) {
				return;
			}
			
			// lastTime is the production span to leave uncollected. It stays 0 unless some
			// resource overflows storage.
			double lastTime = 0;
			object level = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
			// dt is the time since the state's startTime. The formulas below divide rate × dt by
			// 3.6e6.
			double dt = ( time - global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true) );
			object r = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			bool foundItems = false;
			evtedor.modules.perks.PerksQueries queries = context.modules.perks.queries;
			// A perk provider over the player's own perks, built from the perks module's storage,
			// defs and id provider. It supplies the per-resource BuildingProduce bonus.
			evtedor.modules.perks.SelfPerkProvider provider = new evtedor.modules.perks.SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider);
			int keyIndex = 0;
			// Only resources listed in the level's capacity are produced; a rate without a
			// capacity entry is ignored.
			haxe.root.Array<object> resourceKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(level, "capacity", 1136329018, true));
			while (( keyIndex < resourceKeys.length )) {
				string kid = global::haxe.lang.Runtime.toString(resourceKeys.__get(keyIndex));
				keyIndex++;
				object rate = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "rate", 1269060320, true), kid);
				object capacity = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "capacity", 1136329018, true), kid);
				// accumulatedBonus holds amounts saved on the item per resource, and a missing
				// bonus counts as 0. It is cleared after payment below.
				object accumulated = global::haxe.lang.Runtime.getField(CastTools.as_ResGenerator(item), "accumulatedBonus", 1245937341, true);
				object abonus = ( (( accumulated != default(object) )) ? (accumulated) : (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				// d = min(rate × dt / 3.6e6 + bonus + rate × perk × dt / 3.6e6, capacity),
				// truncated. Example: rate 100, dt 1.8e6, bonus 5 and perk 0.2 give 50 + 5 + 10 =
				// 65; capacity 60 gives d = 60.
				int d = ((int) (global::System.Math.Min(( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.plus(( global::haxe.lang.Runtime.toDouble(rate) * dt / 3.6e+6 ), ( (global::haxe.root.Reflect.hasField(abonus, kid)) ? (global::haxe.root.Reflect.field(abonus, kid)) : 0 ))) + ( ( global::haxe.lang.Runtime.toDouble(rate) * provider.getValue(( ( "Building" + "Produce" ) + "_" + kid )) * dt ) / 3.6e+6 ) ), global::haxe.lang.Runtime.toDouble(capacity))) );
				// skillLevel sums hero skill bonuses for this resource. It is added after the
				// capacity cap, so it can push the payout above capacity.
				int skillLevel = 0;
				object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object heroes = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true)) : default(object) );
				// self.heroes must exist even when no hero is placed anywhere; its absence throws.
				if (( heroes == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:230: characters 30-69)");
				}
				
				int heroIndex = 0;
				haxe.root.Array<object> heroIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
				while (( heroIndex < heroIds.length )) {
					string hid = global::haxe.lang.Runtime.toString(heroIds.__get(heroIndex));
					heroIndex++;
					object hero = global::haxe.root.Reflect.field(heroes, hid);
					string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
					// Only heroes whose mapId equals self.primaryMap contribute. primaryMap
					// becomes required as soon as any hero has a mapId.
					if (( mapId != default(string) )) {
						object selfData = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
						string primaryMap = ( (( selfData != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfData, "primaryMap", 1995130874, true))) : ((string) (null) ) );
						if (( primaryMap == default(string) )) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:234: characters 34-77)");
						}
						
						if (( mapId == primaryMap )) {
							// The base skill comes from the hero's def and is passed with level
							// -1, like the rare skill; slotted skills pass their own level. Each
							// call also gets the resource, capacity and rate as ints, and the
							// window from startTime to time.
							string skillId = global::haxe.lang.Runtime.toString(context.defs._get(new haxe.root.Array<object>(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(heroes, hid), "defId", 1461859584, true)), "skillId"})));
							if (( skillId == default(string) )) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:240: characters 43-108)");
							}
							
							// Each call's result is summed into skillLevel for the current
							// resource.
							skillLevel += context.modules.heroes.calculateHeroSkillMineBonus(hero, skillId, -1, kid, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), time, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true));
							string rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
							if (( rareSkillId != default(string) )) {
								skillLevel += context.modules.heroes.calculateHeroSkillMineBonus(hero, rareSkillId, -1, kid, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), time, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true));
							}
							
							// Heroes without skillSlots skip this step.
							haxe.root.Array<object> skillSlots = ((haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
							if (( skillSlots != default(haxe.root.Array<object>) )) {
								int slotIndex = 0;
								while (( slotIndex < skillSlots.length )) {
									object skill = skillSlots.__get(slotIndex);
									slotIndex++;
									skillLevel += context.modules.heroes.calculateHeroSkillMineBonus(hero, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true)), ((int) (global::haxe.lang.Runtime.getField_f(skill, "level", 1919096196, true)) ), kid, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), time, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true));
								}
							}
							
						}
						
					}
					
				}
				
				// Overflow is the part of d that storage for this resource cannot take. The hero
				// bonus is not counted in it.
				int remain = context.modules.player.getRemainStorageCapacity(kid);
				double overflow = ( d - remain );
				if (( overflow > 0 )) {
					// t is the production time that made the overflow. Example: d 60, remain 40
					// and rate 100 give overflow 20 and t = 20 × 3.6e6 / 100 = 720000. Across
					// resources, the smallest positive t is kept, truncated to int.
					double t = ( ( overflow * 3.6e+6 ) / global::haxe.lang.Runtime.toDouble(rate) );
					lastTime = ((int) (( (( lastTime > 0 )) ? (global::System.Math.Min(lastTime, t)) : t )) );
				}
				
				// The payout per resource is the capped production plus the hero bonus. It is paid
				// in full below, overflow included.
				global::haxe.root.Reflect.setField(r, kid, ( d + skillLevel ));
				// foundItems turns true only when storage had room and the payout is positive. It
				// gates the sale gem roll.
				if (( ( remain > 0 ) && (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(r, kid)) > 0) )) {
					foundItems = true;
				}
				
			}
			
			// Pays the whole map r in one call, with a Production reason naming the def.
			context.modules.player.addResources(r, ResourceChangeReason.Production(defId));
			// Clears the saved bonus in storage now that it has been paid.
			context.storage._delete(new haxe.root.Array<object>(new object[]{"map", "items", global::haxe.root.Std.@string(itemId), "accumulatedBonus"}));
			string stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true));
			double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true);
			// Keeps stateId and endTime and sets startTime = time − lastTime, so the overflow span
			// stays on the item for a later collect. With no overflow, startTime becomes time.
			object s = new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{stateId}, new int[]{99632527, 790726024}, new double[]{( time - lastTime ), endTime});
			context.modules.mapStorage.setMapItemState(item, s);
			// tryDropSaleGem runs at most once per collect.
			if (foundItems) {
				context.modules.sales.tryDropSaleGem(time);
			}
			
		}
		
		
		/// <summary>
		/// Returns the first item in key order whose def type in CastTools.defTypeRegistry is
		/// TrainingCampDef. It throws when the map has no items object.
		/// </summary>
		public virtual object getTrainingCamp()
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:290: characters 24-61)");
			}
			
			int keyIndex = 0;
			haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( keyIndex < keys.length )) {
				string k = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
				keyIndex++;
				object item = global::haxe.root.Reflect.field(items, k);
				// The registry is keyed by MapItemDef. followed by the def id.
				string defType = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(CastTools.defTypeRegistry, ( "MapItemDef." + global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))) ));
				if (( defType == "TrainingCampDef" )) {
					return global::haxe.root.Reflect.field(items, k);
				}
				
			}
			
			// null when no item matches.
			return default(object);
		}
		
		
		/// <summary>
		/// Same scan as getTrainingCamp but for AirportDef. Only the first match in key order can
		/// be returned.
		/// </summary>
		public virtual object getAirport()
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:300: characters 24-61)");
			}
			
			int keyIndex = 0;
			haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( keyIndex < keys.length )) {
				string k = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
				keyIndex++;
				object item = global::haxe.root.Reflect.field(items, k);
				string defType = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(CastTools.defTypeRegistry, ( "MapItemDef." + global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))) ));
				if (( defType == "AirportDef" )) {
					return global::haxe.root.Reflect.field(items, k);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Same scan for WorkshopDef, returning the stored item record or null.
		/// </summary>
		public virtual object getWorkshop()
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:310: characters 24-61)");
			}
			
			int keyIndex = 0;
			haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( keyIndex < keys.length )) {
				string k = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
				keyIndex++;
				object item = global::haxe.root.Reflect.field(items, k);
				string defType = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(CastTools.defTypeRegistry, ( "MapItemDef." + global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))) ));
				if (( defType == "WorkshopDef" )) {
					return global::haxe.root.Reflect.field(items, k);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Delegates to map storage's query object.
		/// </summary>
		public virtual bool isPrimaryOwnedMap()
		{
			return context.modules.mapStorage.queries.isPrimaryOwnedMap();
		}
		
		
		/// <summary>
		/// Picks the location id for the current map or for a global map cell. The base is
		/// self.primaryLocation, which is required. With a cellId, the cell def's location
		/// overrides that result. Npc cells use location.npc, and player cells use location.player
		/// only when the cell def is a mine cell; otherwise the earlier result stays.
		/// </summary>
		public virtual string getLocationId(string cellId)
		{
			object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			string primaryLocation = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "primaryLocation", 1648163863, true))) : ((string) (null) ) );
			if (( primaryLocation == default(string) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:328: characters 37-85)");
			}
			
			string result = primaryLocation;
			object owner = global::haxe.lang.Runtime.getField(context.storage.data, "owner", 947296307, true);
			if (( owner != default(object) )) {
				object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				string mapOwner = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapData, "owner", 947296307, true))) : ((string) (null) ) );
				if (( mapOwner != default(string) )) {
					bool useOwnerLocation;
					// Owner path: this applies when storage has an owner, the map has an owner and
					// the owner has a primaryLocation. userId is then required, and the owner's
					// location is used only when the map owner differs from self.userId. On the
					// player's own map the base location stays.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(owner, "primaryLocation", 1648163863, true)) != default(string) )) {
						object selfData = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
						string userId = ( (( selfData != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfData, "userId", 1106197254, true))) : ((string) (null) ) );
						if (( userId == default(string) )) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:332: characters 66-105)");
						}
						
						useOwnerLocation = ( mapOwner != userId );
					}
					else {
						useOwnerLocation = false;
					}
					
					if (useOwnerLocation) {
						result = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(owner, "primaryLocation", 1648163863, true));
					}
					
				}
				
			}
			
			// Both the cell def and the player's open-cell record must exist, so asking about a
			// cell that is not open throws.
			if (( cellId != default(string) )) {
				object def = context.defs._get(new haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
				if (( def == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:338: characters 27-75)");
				}
				
				object selfState = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object globalMap = ( (( selfState != default(object) )) ? (global::haxe.lang.Runtime.getField(selfState, "globalMap", 1487753465, true)) : default(object) );
				object openCells = ( (( globalMap != default(object) )) ? (global::haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true)) : default(object) );
				object opencell = ( (( openCells != default(object) )) ? (global::haxe.root.Reflect.field(openCells, cellId)) : default(object) );
				if (( opencell == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:339: characters 24-84)");
				}
				
				// A cell with no playerMapId counts as npc; any value makes it a player cell.
				string cellOwner = ( (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(opencell, "playerMapId", 167693942, true)) == default(string) )) ? ("npc") : ("player") );
				object location = global::haxe.lang.Runtime.getField(def, "location", 1699114549, true);
				// Without a location in the cell def, the result from above is kept. Example: an
				// npc cell gives location.npc, a player mine cell gives location.player, and a
				// player cell of another kind keeps the earlier result.
				if (( location != default(object) )) {
					if (( cellOwner == "npc" )) {
						result = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(location, "npc"));
					}
					else if (( CastTools.as_GlobalMapCellMineDef(def) != default(object) )) {
						result = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(location, cellOwner));
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Applies the losses of a lost battle at time and returns what was taken per resource. An
		/// active shield returns an empty result with no change. Otherwise it builds a protection
		/// share from the safe box and hero skill deltas. It rewinds producing items so less
		/// production stays pending, then removes the unprotected part of stock above the safe box
		/// capacity. Finally it merges in the amounts from the contracts and dock plundering calls.
		/// </summary>
		public virtual object applyPlundering(double time)
		{
			object plundered = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Any positive shield time left skips all losses.
			if (( context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft("shield", time) > 0 )) {
				return plundered;
			}
			
			object box = this.getSafeBox();
			// Protection is the box level's percentage as a fraction (25 → 0.25), or 0 without a
			// built safe box. It sits in a one-element array, a reference that the helper function
			// object below receives.
			double[] protection = new double[]{( (( box != default(object) )) ? (( ((int) (global::haxe.lang.Runtime.getField_f(box, "protection", 1684155417, true)) ) / 100d )) : 0d )};
			object boxCapacity = default(object);
			if (( box != default(object) )) {
				boxCapacity = global::haxe.lang.Runtime.getField(box, "capacity", 1136329018, true);
			}
			
			// deltas collects per-resource additions to protection. It starts empty, is handed to
			// the helper, and is read afterwards as an extra share per resource.
			object deltas = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object heroes = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true)) : default(object) );
			if (( heroes == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:370: characters 26-65)");
			}
			
			int heroIndex = 0;
			haxe.root.Array<object> heroIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			// Only heroes on self.primaryMap contribute skills. self.heroes is required, and
			// primaryMap is required once any hero has a mapId.
			while (( heroIndex < heroIds.length )) {
				string id = global::haxe.lang.Runtime.toString(heroIds.__get(heroIndex));
				heroIndex++;
				object hero = global::haxe.root.Reflect.field(heroes, id);
				string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
				if (( mapId != default(string) )) {
					object selfData = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
					string primaryMap = ( (( selfData != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selfData, "primaryMap", 1995130874, true))) : ((string) (null) ) );
					if (( primaryMap == default(string) )) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:374: characters 30-73)");
					}
					
					if (( mapId == primaryMap )) {
						// A helper function object bound to deltas, protection, this hero and this
						// module. It is invoked for the base skill and the rare skill with level
						// -1, and for each slotted skill with its level.
						haxe.lang.Function updateDeltaFunction = new MapModule_applyPlundering_377__Fun(deltas, protection, hero, this);
						string skillId = global::haxe.lang.Runtime.toString(context.defs._get(new haxe.root.Array<object>(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(heroes, id), "defId", 1461859584, true)), "skillId"})));
						if (( skillId == default(string) )) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:404: characters 39-104)");
						}
						
						updateDeltaFunction.__hx_invoke2_o(0, skillId, -1, global::haxe.lang.Runtime.undefined);
						string rareSkill = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
						if (( rareSkill != default(string) )) {
							updateDeltaFunction.__hx_invoke2_o(0, rareSkill, -1, global::haxe.lang.Runtime.undefined);
						}
						
						haxe.root.Array<object> skillSlots = ((haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
						if (( skillSlots != default(haxe.root.Array<object>) )) {
							int slotIndex = 0;
							while (( slotIndex < skillSlots.length )) {
								object slot = skillSlots.__get(slotIndex);
								slotIndex++;
								updateDeltaFunction.__hx_invoke2_o(0, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "skillId", 857480140, true)), ((int) (global::haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true)) ), global::haxe.lang.Runtime.undefined);
							}
						}
						
					}
					
				}
				
			}
			
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:419: characters 24-61)");
			}
			
			int itemIndex = 0;
			haxe.root.Array<object> itemIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( itemIndex < itemIds.length )) {
				// Every item's def must exist, or this throws.
				object item = global::haxe.root.Reflect.field(items, global::haxe.lang.Runtime.toString(itemIds.__get(itemIndex++)));
				object itemDef = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				if (( itemDef == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:424: characters 23-73)");
				}
				
				object def = CastTools.as_ResGeneratorDef(itemDef);
				// Generators still being built are skipped. Other states, including upgrade, are
				// rewound.
				if (( ( def == default(object) ) || (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building") )) {
					continue;
				}
				
				object level = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
				double lastTime = 0;
				int keyIndex = 0;
				haxe.root.Array<object> resourceKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(level, "capacity", 1136329018, true));
				while (( keyIndex < resourceKeys.length )) {
					string kid = global::haxe.lang.Runtime.toString(resourceKeys.__get(keyIndex));
					keyIndex++;
					// Pending production since startTime, capped by capacity and truncated. This
					// is the collectResource formula without bonus, perks or heroes.
					int initialResources = ((int) (global::System.Math.Min(( (( time - global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true) )) * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "rate", 1269060320, true), kid)) ) / 3.6e+6, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "capacity", 1136329018, true), kid)))) );
					// The kept share for this resource is protection plus its delta, capped at 1.
					double newResources = protection[0];
					if (global::haxe.root.Reflect.hasField(deltas, kid)) {
						newResources = ( newResources + global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(deltas, kid)) );
					}
					
					if (( newResources > 1.0 )) {
						newResources = 1.0;
					}
					
					// lastTime is the time that produces the kept share. Example: rate 100 and
					// 3.6e6 elapsed with capacity 500 give 100 pending; a share of 0.3 keeps 30,
					// so lastTime = 30 × 3.6e6 / 100 = 1080000. It is overwritten for each
					// resource, so the last key in capacity order decides the rewind.
					lastTime = ((int) (( ( ( initialResources * newResources ) * 3.6e+6 ) / global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "rate", 1269060320, true), kid)) )) );
				}
				
				string stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true));
				double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true);
				// Keeps stateId and endTime and moves startTime to time − lastTime, so only that
				// share remains pending.
				object state = new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{stateId}, new int[]{99632527, 790726024}, new double[]{( time - lastTime ), endTime});
				context.modules.mapStorage.setMapItemState(item, state);
			}
			
			object selfState = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			// self.player.resources is required; it is the stored stock being plundered.
			object player = ( (( selfState != default(object) )) ? (global::haxe.lang.Runtime.getField(selfState, "player", 934865761, true)) : default(object) );
			object resources = ( (( player != default(object) )) ? (global::haxe.lang.Runtime.getField(player, "resources", 967890917, true)) : default(object) );
			if (( resources == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:453: characters 25-76)");
			}
			
			object left_resources = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int resourceIndex = 0;
			haxe.root.Array<object> resourceIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			while (( resourceIndex < resourceIds.length )) {
				string k = global::haxe.lang.Runtime.toString(resourceIds.__get(resourceIndex));
				resourceIndex++;
				// The real resource is never plundered.
				if (( k == "real" )) {
					continue;
				}
				
				// Only the amount above the safe box capacity for that resource is exposed.
				// Example: gold 1000 with box capacity 300 exposes 700.
				int amount = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(resources, k));
				if (( ( boxCapacity != default(object) ) && global::haxe.root.Reflect.hasField(boxCapacity, k) )) {
					amount = ( amount - global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(boxCapacity, k)) );
				}
				
				// left_resources holds the exposed amount per resource, floored at 0.
				global::haxe.root.Reflect.setField(left_resources, k, (( (( amount > 0 )) ? (amount) : 0 )));
			}
			
			object resources_returns = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int leftIndex = 0;
			haxe.root.Array<object> leftIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(left_resources);
			while (( leftIndex < leftIds.length )) {
				string k = global::haxe.lang.Runtime.toString(leftIds.__get(leftIndex));
				leftIndex++;
				// The same capped share as for production: protection plus the resource's delta,
				// at most 1.
				double localkoef = protection[0];
				if (global::haxe.root.Reflect.hasField(deltas, k)) {
					localkoef = ( localkoef + global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(deltas, k)) );
				}
				
				if (( localkoef > 1.0 )) {
					localkoef = 1.0;
				}
				
				// Taken amount = exposed × (1 − share), truncated. Example: 700 exposed with share
				// 0.3 takes 490, and a share of 1 takes nothing. The share itself is saved in
				// resources_returns.
				global::haxe.root.Reflect.setField(plundered, k, ((int) (( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(left_resources, k)) * ( 1d - localkoef ) )) ));
				global::haxe.root.Reflect.setField(resources_returns, k, localkoef);
			}
			
			// Only the stock part is removed here. Amounts from contracts and docks are merged
			// into the returned result after this call.
			context.modules.player.removeResources(plundered, ResourceChangeReason.BattleLoss);
			// Contracts receive the per-resource shares and return amounts that are merged into
			// plundered.
			object contractPerks = context.modules.contracts.applyPlundering(resources_returns);
			int contractIndex = 0;
			haxe.root.Array<object> contractIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractPerks);
			while (( contractIndex < contractIds.length )) {
				string k = global::haxe.lang.Runtime.toString(contractIds.__get(contractIndex));
				contractIndex++;
				// An amount for a resource already taken is added to it; a new resource is set
				// directly.
				if (global::haxe.root.Reflect.hasField(plundered, k)) {
					global::haxe.root.Reflect.setField(plundered, k, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(plundered, k)) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contractPerks, k)));
				}
				else {
					global::haxe.root.Reflect.setField(plundered, k, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contractPerks, k)));
				}
				
			}
			
			// Dock plundering gets the same shares, and its result is merged the same way.
			object dockPerks = context.modules.player.applyDockPlundering(resources_returns);
			int dockIndex = 0;
			haxe.root.Array<object> dockIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(dockPerks);
			while (( dockIndex < dockIds.length )) {
				string k = global::haxe.lang.Runtime.toString(dockIds.__get(dockIndex));
				dockIndex++;
				if (global::haxe.root.Reflect.hasField(plundered, k)) {
					global::haxe.root.Reflect.setField(plundered, k, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(plundered, k)) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(dockPerks, k)));
				}
				else {
					global::haxe.root.Reflect.setField(plundered, k, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(dockPerks, k)));
				}
				
			}
			
			return plundered;
		}
		
		
		/// <summary>
		/// Returns the level def of the first safe box in key order that is not being built, not
		/// the item itself, or null. applyPlundering reads its protection and capacity fields.
		/// </summary>
		public virtual object getSafeBox()
		{
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:499: characters 24-61)");
			}
			
			int keyIndex = 0;
			haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( keyIndex < keys.length )) {
				object item = global::haxe.root.Reflect.field(items, global::haxe.lang.Runtime.toString(keys.__get(keyIndex++)));
				// Each item scanned before a match must have a def, or this throws.
				object itemDef = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				if (( itemDef == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:504: characters 23-73)");
				}
				
				object safeBoxDef = CastTools.as_SafeBoxDef(itemDef);
				if (( ( safeBoxDef != default(object) ) && (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) != "building") )) {
					// The item's level must lie within the safe box def's levels.
					return ((haxe.root.Array) (global::haxe.lang.Runtime.getField(safeBoxDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Raises the current map's mine level and strengthens its defenses to that level's power
		/// band, returning the new level. It raises outposts, deletes hero places and totals the
		/// defense power of the other items before storing the new level. A random roll then either
		/// adds a new defense or upgrades random defenses one level each. Upgrades continue until
		/// power reaches the band's minimum without passing its maximum.
		/// </summary>
		public virtual int upgradeMine(double time)
		{
			int curlevel = 0;
			int newlevel = 0;
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			// Known level: the next level is one higher. Example: mineLevel 3 gives newlevel 4.
			if (( ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.getField(mapData, "mineLevel", 206537201, true)) : default(object) ) != default(object) )) {
				object currentMap = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				object mineLevel = ( (( currentMap != default(object) )) ? (global::haxe.lang.Runtime.getField(currentMap, "mineLevel", 206537201, true)) : default(object) );
				if (( mineLevel != default(object) )) {
					curlevel = global::haxe.lang.Runtime.toInt(mineLevel);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:517: characters 24-65)");
				}
				
				global::haxe.Log.trace.__hx_invoke2_o(0d, ( "map.mineLevel = " + global::haxe.lang.Runtime.toString(curlevel) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{518}));
				newlevel = ( curlevel + 1 );
			}
			else {
				// No mineLevel yet: look for the open cell whose playerMapId is this map's id,
				// which needs self.globalMap.openCells and map.id. If no cell matches, curlevel
				// and newlevel stay 0 and the defense steps below still run.
				global::haxe.Log.trace.__hx_invoke2_o(0d, "map.mineLevel doesnt exists ", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{522}));
				object self = global::haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object globalMap = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "globalMap", 1487753465, true)) : default(object) );
				object cells = ( (( globalMap != default(object) )) ? (global::haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true)) : default(object) );
				if (( cells == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:524: characters 25-77)");
				}
				
				object currentMap = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				string mapId = ( (( currentMap != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentMap, "id", 23515, true))) : ((string) (null) ) );
				if (( mapId == default(string) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:525: characters 25-59)");
				}
				
				int cellIndex = 0;
				haxe.root.Array<object> cellIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
				while (( cellIndex < cellIds.length )) {
					string cellId = global::haxe.lang.Runtime.toString(cellIds.__get(cellIndex));
					cellIndex++;
					bool ownedByMap;
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(cells, cellId), "playerMapId", 167693942, true)) != default(string) )) {
						string playerMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(cells, cellId), "playerMapId", 167693942, true));
						if (( playerMapId == default(string) )) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:527: characters 58-90)");
						}
						
						ownedByMap = ( playerMapId == mapId );
					}
					else {
						ownedByMap = false;
					}
					
					// The first matching cell wins. Its def mineLevel is stored on the map and
					// returned, with no defense changes.
					if (ownedByMap) {
						object cellMineLevel = context.defs._get(new haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId, "mineLevel"}));
						if (( cellMineLevel != default(object) )) {
							newlevel = global::haxe.lang.Runtime.toInt(cellMineLevel);
						}
						else {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:528: characters 33-117)");
						}
						
						global::haxe.Log.trace.__hx_invoke2_o(0d, ( "mine captured from npc. cur level is " + global::haxe.lang.Runtime.toString(newlevel) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{529}));
						// Saving map.mineLevel sends later calls down the known-level path.
						context.storage._set(new haxe.root.Array<object>(new object[]{"map", "mineLevel"}), newlevel);
						return newlevel;
					}
					
				}
				
			}
			
			// From here curlevel is one below the stored level, so curlevel + 1 indexes the power
			// table with the old level. Example: mineLevel 3 → curlevel 2 → band minePowerTable[3]
			// for newlevel 4.
			curlevel--;
			int curPower = 0;
			object itemsMap = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = ( (( itemsMap != default(object) )) ? (global::haxe.lang.Runtime.getField(itemsMap, "items", 1108126720, true)) : default(object) );
			if (( items == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:538: characters 24-61)");
			}
			
			haxe.root.Array<object> upgradable = new haxe.root.Array<object>(new object[]{});
			haxe.root.Array<object> towers = new haxe.root.Array<object>(new object[]{});
			int itemIndex = 0;
			haxe.root.Array<object> itemIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( itemIndex < itemIds.length )) {
				string itemId = global::haxe.lang.Runtime.toString(itemIds.__get(itemIndex));
				itemIndex++;
				object item = global::haxe.root.Reflect.field(items, itemId);
				object def = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				if (( def == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:543: characters 25-75)");
				}
				
				// Outposts add no power. One below its last level is set to curlevel / 2 + 1
				// (integer division), capped at the last level; the value is assigned, not added.
				// Example: curlevel 5 with 3 levels gives 5 / 2 + 1 = 3, capped to 2.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) == "outpost" )) {
					int last_level = ( ((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).length - 1 );
					object levelMap = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
					object levelItems = ( (( levelMap != default(object) )) ? (global::haxe.lang.Runtime.getField(levelMap, "items", 1108126720, true)) : default(object) );
					object levelItem = ( (( levelItems != default(object) )) ? (global::haxe.root.Reflect.field(levelItems, itemId)) : default(object) );
					object levelValue = ( (( levelItem != default(object) )) ? (global::haxe.lang.Runtime.getField_f(levelItem, "level", 1919096196, true)) : default(object) );
					// A missing level reads as -1, which is below any last level.
					int item_level = ( (( levelValue != default(object) )) ? (global::haxe.lang.Runtime.toInt(levelValue)) : - (1) );
					if (( item_level < last_level )) {
						int increment = ( (curlevel / 2 )) + 1;
						if (( increment > last_level )) {
							increment = last_level;
						}
						
						context.storage._set(new haxe.root.Array<object>(new object[]{"map", "items", itemId, "level"}), increment);
					}
					
					continue;
				}
				
				// Hero places add no power and are queued for deletion after the scan.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) == "heroPlace" )) {
					towers.push(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(itemId)));
					continue;
				}
				
				// Items with positive defensePower at their current level become upgrade
				// candidates, and all positive power is summed into curPower.
				object powerValue = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "defensePower", 1528160869, true);
				int damage = ( (( powerValue != default(object) )) ? (global::haxe.lang.Runtime.toInt(powerValue)) : 0 );
				if (( damage > 0 )) {
					upgradable.push(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(itemId)));
					global::haxe.Log.trace.__hx_invoke2_o(0d, ( ( itemId + "can be graded. cur power: " ) + global::haxe.lang.Runtime.toString(damage) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{565}));
				}
				
				curPower = curPower + damage;
			}
			
			int towerIndex = 0;
			while (( towerIndex < towers.length )) {
				// Hero places are deleted by numeric id once the item scan is over.
				context.modules.mapStorage.deleteItem(global::haxe.lang.Runtime.toInt(towers.__get(towerIndex++)));
			}
			
			// Each minePowerTable entry supplies the minPower and maxPower read below.
			haxe.root.Array powerTable = ((haxe.root.Array) (context.defs._get(new haxe.root.Array<object>(new object[]{"minePowerTable"}))) );
			// At the table's end, the level is returned without being stored, although outposts
			// were already raised and hero places deleted above.
			if (( powerTable.length <= ( curlevel + 1 ) )) {
				global::haxe.Log.trace.__hx_invoke2_o(0d, "max level accured", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{577}));
				return newlevel;
			}
			
			// The new level is stored before any defense work, so it stays even if no defense can
			// be placed.
			context.storage._set(new haxe.root.Array<object>(new object[]{"map", "mineLevel"}), newlevel);
			object nextPower = powerTable.__get(( curlevel + 1 ));
			global::haxe.Log.trace.__hx_invoke2_o(0d, ( ( ( ( ( "cur level:" + global::haxe.lang.Runtime.toString(curlevel) ) + " curPower: " ) + global::haxe.root.Std.@string(powerTable.__get(curlevel)) ) + " next power: " ) + global::haxe.root.Std.@string(nextPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{585}));
			// The roll is random() × 100, truncated, and compared with addDefensePercent. A lower
			// roll adds one new defense and skips upgrades. Example: with 30, a roll of 29 adds
			// one and a roll of 30 upgrades.
			int needAddNewOne = ((int) (( context.modules.random.random() * 100d )) );
			global::haxe.Log.trace.__hx_invoke2_o(0d, ( "needAddNewOne:" + global::haxe.lang.Runtime.toString(needAddNewOne) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{588}));
			if (( needAddNewOne < global::haxe.lang.Runtime.toDouble(context.defs._get(new haxe.root.Array<object>(new object[]{"upgradeMineSettings", "addDefensePercent"}))) )) {
				global::haxe.Log.trace.__hx_invoke2_o(0d, "+++", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{591}));
				// The new defense is fitted to the next table entry's band, starting from the
				// current total power.
				AddNewDefense(newlevel, curPower, ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "minPower", 1037154579, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "maxPower", 1891081921, true)) ), time);
				return newlevel;
			}
			
			global::haxe.Log.trace.__hx_invoke2_o(0d, "---", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{596}));
			// Upgrade loop that runs while power is below the band's minPower. Each candidate is
			// drawn at random and removed, so one call raises any defense by at most one level.
			// With no candidates left, a new defense is added instead.
			while (( curPower < ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "minPower", 1037154579, true)) ) )) {
				if (( upgradable.length == 0 )) {
					global::haxe.Log.trace.__hx_invoke2_o(0d, "not enought power. lets add new defence.", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{605}));
					AddNewDefense(newlevel, curPower, ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "minPower", 1037154579, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "maxPower", 1891081921, true)) ), time);
					return newlevel;
				}
				
				int arrayLength = upgradable.length;
				// Index taken from random() × length, truncated.
				int towerid = global::haxe.lang.Runtime.toInt(upgradable.__get(((int) (( context.modules.random.random() * arrayLength )) )));
				upgradable.remove(towerid);
				global::haxe.Log.trace.__hx_invoke2_o(0d, ( "item to grade : " + global::haxe.lang.Runtime.toString(towerid) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{622}));
				object tower = global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(towerid));
				object towerDef = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tower, "defId", 1461859584, true))}));
				if (( towerDef == default(object) )) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:625: characters 23-73)");
				}
				
				// A candidate already at its last level is dropped without changing power.
				if (( ((haxe.root.Array) (global::haxe.lang.Runtime.getField(towerDef, "levels", 609205871, true)) ).length <= ( ((int) (global::haxe.lang.Runtime.getField_f(tower, "level", 1919096196, true)) ) + 1 ) )) {
					global::haxe.Log.trace.__hx_invoke2_o(0d, "max level occured", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{629}));
					continue;
				}
				
				object nextLevelPower = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(towerDef, "levels", 609205871, true)) ).__get(( ((int) (global::haxe.lang.Runtime.getField_f(tower, "level", 1919096196, true)) ) + 1 )), "defensePower", 1528160869, true);
				object curLevelPower = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(towerDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(tower, "level", 1919096196, true)) )), "defensePower", 1528160869, true);
				// Power gain of one level; a missing defensePower counts as 0.
				int diff = ( ( (( nextLevelPower != default(object) )) ? (global::haxe.lang.Runtime.toInt(nextLevelPower)) : 0 ) - ( (( curLevelPower != default(object) )) ? (global::haxe.lang.Runtime.toInt(curLevelPower)) : 0 ) );
				global::haxe.Log.trace.__hx_invoke2_o(( (( nextLevelPower != default(object) )) ? (global::haxe.lang.Runtime.toInt(nextLevelPower)) : 0 ), global::haxe.lang.Runtime.undefined, 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx", new haxe.root.Array<object>(new object[]{( (( curLevelPower != default(object) )) ? (global::haxe.lang.Runtime.toInt(curLevelPower)) : 0 ), diff})}, new int[]{1981972957}, new double[]{633}));
				curPower = curPower + diff;
				global::haxe.Log.trace.__hx_invoke2_o(0d, ( "curPower: " + global::haxe.lang.Runtime.toString(curPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{635}));
				global::haxe.Log.trace.__hx_invoke2_o(0d, ( "nextPower: " + global::haxe.root.Std.@string(nextPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{636}));
				// A step that would pass maxPower is undone and the candidate is dropped. Example:
				// with min 100, max 150 and power 80, a step of 80 reaches 160 and is undone; a
				// step of 30 reaches 110, is applied and ends the loop.
				if (( curPower > ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "maxPower", 1891081921, true)) ) )) {
					global::haxe.Log.trace.__hx_invoke2_o(0d, "too much", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{639}));
					curPower = curPower - diff;
					continue;
				}
				
				int tower_cur_level = ((int) (global::haxe.lang.Runtime.getField_f(tower, "level", 1919096196, true)) );
				// Raises the level through map storage, one step.
				context.modules.mapStorage.changeItemLevel(towerid, ( tower_cur_level + 1 ));
				global::haxe.Log.trace.__hx_invoke2_o(0d, ( "increse map item level to : " + global::haxe.lang.Runtime.toString(( tower_cur_level + 1 )) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{645}));
				// Stops once power exceeds minPower; reaching it exactly ends the loop through its
				// condition.
				if (( curPower > ((int) (global::haxe.lang.Runtime.getField_f(nextPower, "minPower", 1037154579, true)) ) )) {
					global::haxe.Log.trace.__hx_invoke2_o(0d, "it`s enought. lets stop.", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"upgradeMine", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{648}));
					break;
				}
				
			}
			
			return newlevel;
		}
		
		
		/// <summary>
		/// Places one new defense picked at random from upgradeMineSettings.defenseDefs, whose
		/// values are compared with mineLevel as the level each def needs. A def is dropped if it
		/// needs a higher level, has no free spot, or is too strong even at its first level. The
		/// first def that passes is added at the level found by the power walk; if every def is
		/// dropped, nothing is added.
		/// </summary>
		public virtual void AddNewDefense(int mineLevel, int curPower, int nextMinPower, int nextMaxPower, double time)
		{
			// defId is read only inside the loop, after a key has been drawn.
			string defId = "machinegun";
			global::haxe.Log.trace.__hx_invoke2_o(0d, "Add new defence function", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{658}));
			global::haxe.Log.trace.__hx_invoke2_o(0d, ( "cur power     : " + global::haxe.lang.Runtime.toString(curPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{659}));
			global::haxe.Log.trace.__hx_invoke2_o(0d, ( "next min power: " + global::haxe.lang.Runtime.toString(nextMinPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{660}));
			global::haxe.Log.trace.__hx_invoke2_o(0d, ( "next max power: " + global::haxe.lang.Runtime.toString(nextMaxPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{661}));
			object mapData = global::haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			// The map's cellId and that cell's def are required; the cell's location.player names
			// the location searched for space.
			string cellId = ( (( mapData != default(object) )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapData, "cellId", 75664925, true))) : ((string) (null) ) );
			if (( cellId == default(string) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:663: characters 22-60)");
			}
			
			object cell = context.defs._get(new haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
			if (( cell == default(object) )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:664: characters 20-70)");
			}
			
			// Defs are tried from availableKeys, which shrinks as defs are rejected; the defs
			// object itself is not changed here.
			object availableDefs = evtedor.core.CopyObject.copyObjectDynamic(context.defs._get(new haxe.root.Array<object>(new object[]{"upgradeMineSettings", "defenseDefs"})));
			global::haxe.Log.trace.__hx_invoke2_o(0d, "defs to create", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx", new haxe.root.Array<object>(new object[]{availableDefs})}, new int[]{1981972957}, new double[]{667}));
			haxe.root.Array<object> availableKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(availableDefs);
			while (( availableKeys.length > 0 )) {
				int arrayLength = availableKeys.length;
				defId = global::haxe.lang.Runtime.toString(availableKeys.__get(((int) (( context.modules.random.random() * arrayLength )) )));
				// A def whose required level is above mineLevel is dropped. Example: value 5 with
				// mineLevel 4 is dropped, while value 4 is allowed.
				if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(availableDefs, defId)) > mineLevel )) {
					global::haxe.Log.trace.__hx_invoke2_o(0d, ( ( ( "defence too powerfull for mine level " + global::haxe.lang.Runtime.toString(mineLevel) ) + ". def: " ) + defId ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{678}));
					availableKeys.remove(defId);
				}
				else {
					object def = context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", defId}));
					if (( def == default(object) )) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:683: characters 23-63)");
					}
					
					global::haxe.Log.trace.__hx_invoke2_o(0d, ( "selected: " + defId ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{684}));
					MapStorage mstorage = context.modules.mapStorage;
					int size = ((int) (global::haxe.lang.Runtime.getField_f(def, "size", 1280549057, true)) );
					object location = global::haxe.lang.Runtime.getField(cell, "location", 1699114549, true);
					if (( location == default(object) )) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:686: characters 75-95)");
					}
					
					// Looks for free space of the def's size nearest (0, 0). If there is none,
					// this def is dropped and the loop tries another.
					object free = mstorage.getNearestFreeRect(0, 0, size, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(location, "player")));
					if (( free == default(object) )) {
						availableKeys.remove(defId);
						continue;
					}
					
					int level = 0;
					// Saved so that a rejected def can restore curPower.
					int startPower = curPower;
					global::haxe.Log.trace.__hx_invoke2_o(0d, "try to select defence level", 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{690}));
					// Power walk: from level 0, add power while curPower is below nextMinPower. At
					// level 0 the full power of levels[0] is added; at level L > 0 the gain is
					// levels[L+1] minus levels[L]. Example: powers 10, 25 and 45 with curPower 50
					// and min 80: level 0 adds 10 (60), level 1 adds 20 (80), and the walk ends at
					// level 2.
					while (( curPower < nextMinPower )) {
						// The walk stops when levels has no entry after the current one, so the
						// item may then be placed below minPower.
						if (( ((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).length <= ( level + 1 ) )) {
							break;
						}
						
						object levelPower = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(level), "defensePower", 1528160869, true);
						int damage = ( (( levelPower != default(object) )) ? (global::haxe.lang.Runtime.toInt(levelPower)) : 0 );
						if (( level > 0 )) {
							object nextLevelPower = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(( level + 1 )), "defensePower", 1528160869, true);
							object curLevelPower = global::haxe.lang.Runtime.getField(((haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) ).__get(level), "defensePower", 1528160869, true);
							damage = ( ( (nextLevelPower != default(object)) ? global::haxe.lang.Runtime.toInt(nextLevelPower) : 0 ) - ( (curLevelPower != default(object)) ? global::haxe.lang.Runtime.toInt(curLevelPower) : 0 ) );
						}
						
						global::haxe.Log.trace.__hx_invoke2_o(0d, ( "curPower: " + global::haxe.lang.Runtime.toString(curPower) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{698}));
						global::haxe.Log.trace.__hx_invoke2_o(0d, ( "dDMG: " + global::haxe.lang.Runtime.toString(damage) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{699}));
						curPower = curPower + damage;
						// Passing nextMaxPower undoes the step and steps the level back. At level
						// 0 that gives -1, which rejects the def.
						if (( curPower > nextMaxPower )) {
							curPower = curPower - damage;
							level--;
							global::haxe.Log.trace.__hx_invoke2_o(0d, ( "final by max: " + global::haxe.lang.Runtime.toString(level) ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{705}));
							break;
						}
						
						level++;
					}
					
					// A rejected def restores curPower to its value before the walk.
					if (( level < 0 )) {
						global::haxe.Log.trace.__hx_invoke2_o(0d, ( "first level of defence too powerfull. def: " + defId ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx"}, new int[]{1981972957}, new double[]{713}));
						curPower = startPower;
						availableKeys.remove(defId);
					}
					else {
						global::haxe.Log.trace.__hx_invoke2_o(0d, ( "good defence accepted. DefId: " + defId ), 0d, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"AddNewDefense", "rambo.modules.MapModule", "MapModule.hx", new haxe.root.Array<object>(new object[]{( "level: " + global::haxe.lang.Runtime.toString(level) )})}, new int[]{1981972957}, new double[]{718}));
						int id = context.modules.mapStorage.getNextItemId();
						int x = ((int) (global::haxe.lang.Runtime.getField_f(free, "x", 120, true)) );
						int y = ((int) (global::haxe.lang.Runtime.getField_f(free, "y", 121, true)) );
						// The new item is idle with zero times, at the free spot and under the
						// next id. It is added directly with no cost, and a walk that never ran
						// leaves it at level 0.
						object coords = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y});
						object state = new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{0, 0});
						object item = new haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{state, coords, defId}, new int[]{151629774, 1919096196}, new double[]{id, level});
						context.modules.mapStorage.addItem(item);
						return;
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime setter: only context is handled here, by its hash, with the value cast to
		/// Context. Other names go to HxObject.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash) {
				case 427267567:
				{
					this.context = ((Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime getter: method names return a new Closure bound to this instance, context
		/// returns the field, and anything else goes to HxObject.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash) {
				case 228533857:
				{
					return new haxe.lang.Closure(this, "AddNewDefense", 228533857);
				}
				
				
				case 1976806735:
				{
					return new haxe.lang.Closure(this, "upgradeMine", 1976806735);
				}
				
				
				case 1140329672:
				{
					return new haxe.lang.Closure(this, "getSafeBox", 1140329672);
				}
				
				
				case 1333647316:
				{
					return new haxe.lang.Closure(this, "applyPlundering", 1333647316);
				}
				
				
				case 1926807974:
				{
					return new haxe.lang.Closure(this, "getLocationId", 1926807974);
				}
				
				
				case 344866959:
				{
					return new haxe.lang.Closure(this, "isPrimaryOwnedMap", 344866959);
				}
				
				
				case 1092048381:
				{
					return new haxe.lang.Closure(this, "getWorkshop", 1092048381);
				}
				
				
				case 2055671061:
				{
					return new haxe.lang.Closure(this, "getAirport", 2055671061);
				}
				
				
				case 1241822833:
				{
					return new haxe.lang.Closure(this, "getTrainingCamp", 1241822833);
				}
				
				
				case 1722775704:
				{
					return new haxe.lang.Closure(this, "collectResource", 1722775704);
				}
				
				
				case 934919277:
				{
					return new haxe.lang.Closure(this, "swapItems", 934919277);
				}
				
				
				case 1752641732:
				{
					return new haxe.lang.Closure(this, "moveItem", 1752641732);
				}
				
				
				case 701949644:
				{
					return new haxe.lang.Closure(this, "abortUpgrade", 701949644);
				}
				
				
				case 1266430067:
				{
					return new haxe.lang.Closure(this, "removeExpiringItem", 1266430067);
				}
				
				
				case 1068159122:
				{
					return new haxe.lang.Closure(this, "expireItem", 1068159122);
				}
				
				
				case 801545353:
				{
					return new haxe.lang.Closure(this, "finishUpgrade", 801545353);
				}
				
				
				case 1035783831:
				{
					return new haxe.lang.Closure(this, "setUpgradeState", 1035783831);
				}
				
				
				case 420258526:
				{
					return new haxe.lang.Closure(this, "deleteItem", 420258526);
				}
				
				
				case 858640895:
				{
					return new haxe.lang.Closure(this, "abortCreateItem", 858640895);
				}
				
				
				case 1831506018:
				{
					return new haxe.lang.Closure(this, "finishCreateItem", 1831506018);
				}
				
				
				case 1819119819:
				{
					return new haxe.lang.Closure(this, "spendCost", 1819119819);
				}
				
				
				case 1912976971:
				{
					return new haxe.lang.Closure(this, "spendUpgradeCost", 1912976971);
				}
				
				
				case 162088831:
				{
					return new haxe.lang.Closure(this, "collectHeroTombs", 162088831);
				}
				
				
				case 750043590:
				{
					return new haxe.lang.Closure(this, "createHeroTomb", 750043590);
				}
				
				
				case 567655377:
				{
					return new haxe.lang.Closure(this, "createHeroPlace", 567655377);
				}
				
				
				case 1481475631:
				{
					return new haxe.lang.Closure(this, "createItem", 1481475631);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime dynamic call: converts dynargs by position with the runtime converters and calls
		/// the matching method. Methods with results return them directly, and unknown hashes go to
		/// HxObject.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash) {
				case 228533857:
				{
					this.AddNewDefense(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]));
					break;
				}
				
				
				case 1976806735:
				{
					return this.upgradeMine(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 1140329672:
				{
					return this.getSafeBox();
				}
				
				
				case 1333647316:
				{
					return this.applyPlundering(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 1926807974:
				{
					return this.getLocationId(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 344866959:
				{
					return this.isPrimaryOwnedMap();
				}
				
				
				case 1092048381:
				{
					return this.getWorkshop();
				}
				
				
				case 2055671061:
				{
					return this.getAirport();
				}
				
				
				case 1241822833:
				{
					return this.getTrainingCamp();
				}
				
				
				case 1722775704:
				{
					this.collectResource(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 934919277:
				{
					this.swapItems(((MapStorage) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]), global::haxe.lang.Runtime.toInt(dynargs[5]), global::haxe.lang.Runtime.toInt(dynargs[6]));
					break;
				}
				
				
				case 1752641732:
				{
					this.moveItem(((MapStorage) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 701949644:
				{
					this.abortUpgrade(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1266430067:
				{
					this.removeExpiringItem(global::haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				case 1068159122:
				{
					this.expireItem(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 801545353:
				{
					this.finishUpgrade(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]));
					break;
				}
				
				
				case 1035783831:
				{
					this.setUpgradeState(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]));
					break;
				}
				
				
				case 420258526:
				{
					this.deleteItem(global::haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				case 858640895:
				{
					this.abortCreateItem(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1831506018:
				{
					this.finishCreateItem(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]));
					break;
				}
				
				
				case 1819119819:
				{
					// cost and newLevel pass through untyped, and the reason is cast to
					// ResourceChangeReason.
					this.spendCost(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], ((ResourceChangeReason) (dynargs[2]) ), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toBool(dynargs[4]), global::haxe.lang.Runtime.toBool(dynargs[5]), global::haxe.lang.Runtime.toString(dynargs[6]), dynargs[7]);
					break;
				}
				
				
				case 1912976971:
				{
					this.spendUpgradeCost(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], ((ResourceChangeReason) (dynargs[2]) ), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toBool(dynargs[4]), global::haxe.lang.Runtime.toBool(dynargs[5]), global::haxe.lang.Runtime.toString(dynargs[6]), dynargs[7]);
					break;
				}
				
				
				case 162088831:
				{
					this.collectHeroTombs();
					break;
				}
				
				
				case 750043590:
				{
					this.createHeroTomb(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], global::haxe.lang.Runtime.toInt(dynargs[2]));
					break;
				}
				
				
				case 567655377:
				{
					return this.createHeroPlace(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
				}
				
				
				case 1481475631:
				{
					this.createItem(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toBool(dynargs[4]), global::haxe.lang.Runtime.toString(dynargs[5]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Void methods break out of the switch and return null here.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's field names for runtime reflection, then lets HxObject add its own.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("mapStorage");
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
