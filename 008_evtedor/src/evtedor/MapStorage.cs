/*
 * Keeps the state of a map of placed items and applies the rules for creating, upgrading, moving,
 * swapping, speeding up and removing them. Each item is stored under its numeric id as a key of
 * the root's "items" object, and the rules check builder count, slot type, per-type limits and
 * rectangle overlap against definitions read from a DefStorage. All reads start from getRoot, and
 * all writes go through _set or _delete with a path array such as ["items", "12", "state"]; these
 * three methods throw here, so a subclass must override them to supply the actual store. After a
 * write, the matching MapChangeHandler callback is called with the changed item. Spending,
 * restriction checks and resource collection are done through Function handlers passed in by the
 * caller, and the __hx_ methods at the end let the same members be reached by name through the
 * dynamic runtime.
 */
using haxe.lang;
using System;

namespace evtedor
{
	/// <summary>
	/// Extends HxObject so the __hx_ overrides below can route dynamic field access and calls;
	/// where the map data actually lives is decided by the overrides of getRoot, _set and _delete.
	/// </summary>
	public class MapStorage : haxe.lang.HxObject
	{
		/// <summary>
		/// Definition store queried with paths such as ["mapItems", defId], ["mapSlots", slotId]
		/// and ["locations", locationId]; a null definition for an item makes most methods throw.
		/// </summary>
		public evtedor.core.DefStorage defs;

		/// <summary>
		/// Receives itemAdded, itemRemoved, itemMoved, itemStateChanged and itemLevelChanged calls
		/// after the corresponding writes.
		/// </summary>
		public evtedor.modules.MapChangeHandler changeHandler;

		/// <summary>
		/// Leaves defs and changeHandler null; they must be assigned before any method that reads
		/// them is called.
		/// </summary>
		public MapStorage(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Delegates all setup to the static initializer below.
		/// </summary>
		public MapStorage(evtedor.core.DefStorage defs)
		{
			evtedor.MapStorage.__hx_ctor_rambo_MapStorage(this, defs);
		}
		
		
		/// <summary>
		/// Stores the given definitions and gives the instance its own new MapChangeHandler, so
		/// storages built this way never share a handler.
		/// </summary>
		protected static void __hx_ctor_rambo_MapStorage(evtedor.MapStorage __hx_this, evtedor.core.DefStorage defs)
		{
			__hx_this.defs = defs;
			__hx_this.changeHandler = new evtedor.modules.MapChangeHandler();
		}
		
		
		/// <summary>
		/// Returns one more than the highest known id and records it as lastItemId, so consecutive
		/// calls yield increasing ids. When lastItemId is set, no scan happens: a stored 5 gives 6.
		/// When it is absent (or -1), every key of items is parsed as an integer and the maximum is
		/// taken: keys "3", "10", "7" give 10, so the result is 11. With no items the seed -1 stays
		/// and the first id is 0.
		/// </summary>
		public virtual   int getNextItemId()
		{
			object root = this.getRoot();
			// A missing root reads as a missing lastItemId, which falls through to the scan below.
			object lastItemId = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "lastItemId", 1407488708, true)) : (null) );
			int highestId = ( (( lastItemId != null )) ? (global::haxe.lang.Runtime.toInt(lastItemId)) : (-1) );
			// -1 serves both as the "not recorded" marker and as the seed for the maximum search.
			if (( highestId == -1 ))
			{
				int i = 0;
				object itemsRoot = this.getRoot();
				object items = ( (( itemsRoot != null )) ? (global::haxe.lang.Runtime.getField(itemsRoot, "items", 1108126720, true)) : (null) );
				if (( items == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:41: characters 25-42)");
				}
				
				// Keys come from orderedKeys, so every stored id is visited once.
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( i < keys.length ))
				{
					// Keys are compared as numbers, not strings, so "10" beats "9".
					int id = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(keys.__get(i++))));
					if (( id > highestId ))
					{
						highestId = id;
					}
					
				}
				
			}
			
			
			int nextItemId = ( highestId + 1 );
			// Written before returning, so the next call starts from this value without
			// rescanning; if _set throws, no id is handed out.
			this._set(new global::haxe.root.Array(new object[]{"lastItemId"}), nextItemId);
			return nextItemId;
		}
		
		
		/// <summary>
		/// Takes the root's builders count minus the items whose stateId is "upgrade" or
		/// "building". Example: builders 3 with one upgrading and one building item gives 1. A
		/// missing builders field counts as 0, so any busy item makes the result negative; callers
		/// compare against 1.
		/// </summary>
		public virtual   int getFreeBuilders()
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				// items must exist even though the count comes from builders.
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:54: characters 24-41)");
			}
			
			int busyBuilders = 0;
			object buildersRoot = this.getRoot();
			object buildersValue = ( (( buildersRoot != null )) ? (global::haxe.lang.Runtime.getField(buildersRoot, "builders", 1405410552, true)) : (null) );
			int builders = ( (( buildersValue != null )) ? (global::haxe.lang.Runtime.toInt(buildersValue)) : (0) );
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// Reads item.state.stateId for every item, whatever its definition.
					string state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(items, id), "state", 67859985, true), "stateId", 912399436, true));
					// Only these two states occupy a builder; idle and any other state leave it
					// free.
					switch (state)
					{
						case "upgrade":
						case "building":
						{
							busyBuilders++;
							break;
						}
						
						
						default:
						{
							break;
						}
						
					}
					
				}
				
			}
			
			
			// Example: 2 builders and 3 busy items give -1.
			return ( builders - busyBuilders );
		}
		
		
		/// <summary>
		/// Collects item objects (not ids) in orderedKeys order. It skips items whose definition
		/// type is "obstacle", items whose definition has any slotType, and hero places unless
		/// includeHeroplaces is true. An item whose defId has no definition throws rather than
		/// being skipped.
		/// </summary>
		public virtual   global::haxe.root.Array getBuildings(bool includeHeroplaces)
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:69: characters 24-41)");
			}
			
			global::haxe.root.Array buildings = new global::haxe.root.Array(new object[]{});
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					object item = ( global::haxe.root.Reflect.@field(items, id) );
					object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
					if (( itemDef == null ))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:73: characters 23-60)");
					}
					
					// Obstacles are excluded whatever includeHeroplaces says.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)) == "obstacle" ))
					{
						continue;
					}
					
					
					if (( ( ! (includeHeroplaces) ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)) == "heroPlace" ) ))
					{
						continue;
					}
					
					
					// Any non-null slotType excludes the item, whatever its value.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "slotType", 548525016, true)) != default(string) ))
					{
						continue;
					}
					
					
					buildings.push(item);
				}
				
			}
			
			
			
			return buildings;
		}
		
		
		/// <summary>
		/// Returns the first item, in orderedKeys order, for which CastTools.as_Headquarters yields
		/// a non-null value, or null when none does.
		/// </summary>
		public virtual   object getHeadquarters()
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:86: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// The value from the cast helper is returned as is.
					object hq = ( global::evtedor.CastTools.as_Headquarters(global::haxe.root.Reflect.@field(items, id)) );
					if (( hq != null ))
					{
						return hq;
					}
					
				}
				
			}
			
			
			return default(object);
		}
		
		
		/// <summary>
		/// Returns null here, which makes getMapItemLimit report 0 for every type; a subclass may
		/// override it to supply an object with a mapItemsAmount table.
		/// </summary>
		public virtual   object getHeadquartersLevel()
		{
			return null;
		}
		
		
		/// <summary>
		/// Returns the first item whose defId is "outpost", "NPCquarters" or "checkpoint", in
		/// orderedKeys order, or null. Unlike getHeadquarters, it matches by defId string only and
		/// does not use CastTools.
		/// </summary>
		public virtual   object getHqMapItem()
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:100: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					object hq = ( global::haxe.root.Reflect.@field(items, id) );
					if ((( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hq, "defId", 1461859584, true)) == "outpost" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hq, "defId", 1461859584, true)) == "NPCquarters" ) ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hq, "defId", 1461859584, true)) == "checkpoint" )))
					{
						return hq;
					}
					
				}
				
			}
			
			
			return default(object);
		}
		
		
		/// <summary>
		/// Counts through getMapItemsByType, so expired items are left out of the count too.
		/// </summary>
		public virtual   int getMapItemsCount(string type)
		{
			return this.getMapItemsByType(type).length;
		}
		
		
		/// <summary>
		/// Returns the string keys of items whose definition type equals the given type and that
		/// have not expired. It iterates Reflect.fields rather than orderedKeys, so the order of
		/// the result follows that call. An item is expired only when its definition has
		/// expireDuration and its state.endTime is earlier than the current time from
		/// Date.getTime(); for example, endTime 1000 with a current time of 1500 excludes it.
		/// </summary>
		public virtual   global::haxe.root.Array getMapItemsByType(string type)
		{
			global::haxe.root.Array mapItems = new global::haxe.root.Array();
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:117: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(items);
				while (( index < fieldNames.length ))
				{
					string id = global::haxe.lang.Runtime.toString(fieldNames.__get(index));
					index++;
					object item = ( global::haxe.root.Reflect.@field(items, id) );
					bool check = false;
					// The type is looked up by path first; the full definition is fetched only for
					// matching items, and a missing one throws there.
					if (( global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "type"}))) == type ))
					{
						object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
						if (( itemDef == null ))
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:128: characters 19-59)");
						}
						
						bool expired = false;
						// Only items whose definition can expire are tested; the others pass as
						// soon as the type matches.
						if (( global::haxe.lang.Runtime.getField(itemDef, "expireDuration", 1748911699, true) != null ))
						{
							double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true);
							// Uses the machine clock, not a time argument, so the result can
							// change between calls on the same data.
							expired = ( endTime < new global::haxe.root.Date(global::System.DateTime.Now).getTime() );
						}
						
						check = ! (expired);
					}
					
					
					
					if (check)
					{
						// The key string is pushed, not the item object.
						mapItems.push(id);
					}
					
				}
				
			}
			
			
			
			return mapItems;
		}
		
		
		/// <summary>
		/// Takes the limit for a type from the headquarters level's mapItemsAmount table, or 0 when
		/// there is no level or the type is not listed. createItem treats a sum of 0 or less (after
		/// adding perks) as "no per-type limit" and checks the market-type limit instead.
		/// </summary>
		public virtual   int getMapItemLimit(string type)
		{
			object hqLvl = ( this.getHeadquartersLevel() );
			return ( ( ( hqLvl != default(object) ) && ( global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(hqLvl, "mapItemsAmount", 1109118140, true), type) ) ) ? ( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(hqLvl, "mapItemsAmount", 1109118140, true), type)) ) : (0) );
		}
		
		
		/// <summary>
		/// Writes the new state under items/&lt;itemId&gt;/state, then reports the change with the
		/// state held before the write. itemId is read as a number and cast to int, so 12.0 becomes
		/// key "12".
		/// </summary>
		public virtual   void setMapItemState(object mapItem, object state)
		{
			// Captured before _set so the handler receives the earlier state, whatever _set does
			// to the stored object.
			object oldState = global::haxe.lang.Runtime.getField(mapItem, "state", 67859985, true);
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "itemId", 151629774, true)) )), "state"}), state);
			this.changeHandler.itemStateChanged(mapItem, oldState);
		}
		
		
		/// <summary>
		/// Starts upgrading the item with the given id from its current level to level+1, or
		/// completes the upgrade at once. Checks run first, in this order: item and definition
		/// exist, level is below the last entry of levels, the item is not already upgrading,
		/// levels[level].upgrade exists, the restriction handler passes, and a builder is free for
		/// a timed upgrade. Only then are resources collected and the cost spent.
		/// </summary>
		public virtual   void setUpgradeState(double time, int itemId, bool instantly, bool spendReal, global::haxe.lang.Function spendCostHandler, global::haxe.lang.Function collectResourcesHendler, global::haxe.lang.Function ensureRestrictionsHandler)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:152: characters 23-50)");
			}
			
			object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (( itemDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:153: characters 19-59)");
			}
			
			global::haxe.root.Array levels = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(itemDef, "levels", 609205871, true)) );
			int level = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
			// levels holds one entry per level, and the last entry has nothing to upgrade to: with
			// 3 levels, level 2 throws while level 1 goes on.
			if (( level >= ( levels.length - 1 ) ))
			{
				throw global::haxe.lang.HaxeException.wrap("not upgradable");
			}
			
			
			// A second upgrade request while one is running is refused.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "upgrade" ))
			{
				throw global::haxe.lang.HaxeException.wrap("in upgrade state");
			}
			
			
			// The upgrade is described by the current level's entry, not the next one.
			object upgradeDef = global::haxe.lang.Runtime.getField(levels.__get(level), "upgrade", 1664201884, true);
			if (( upgradeDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:159: characters 27-67)");
			}
			
			object restriction = global::haxe.lang.Runtime.getField(upgradeDef, "restriction", 996864012, true);
			if (( restriction != default(object) ))
			{
				// The return value is ignored, so the handler can only stop the upgrade by
				// throwing.
				ensureRestrictionsHandler.__hx_invoke1_o(0.0, restriction);
			}
			
			
			// The upgrade is instant when the current level's states table has no "upgrade" entry;
			// such upgrades need no builder and take no time.
			bool instantUpgrade = ! (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(levels.__get(level), "states", 100391234, true), "upgrade"));
			// The builder check is skipped when the caller asks for instant completion and when
			// the level defines no upgrade state.
			if (( ( ! (instantly) ) && ( ! (instantUpgrade) ) ))
			{
				if (( this.getFreeBuilders() < 1 ))
				{
					throw global::haxe.lang.HaxeException.wrap("buy more builders");
				}
				
			}
			
			
			// Resources for this item are collected with time and itemId before the cost is spent
			// and before the state changes.
			collectResourcesHendler.__hx_invoke2_o(time, global::haxe.lang.Runtime.undefined, itemId, global::haxe.lang.Runtime.undefined);
			double upgradeDuration = 0.0;
			if (instantUpgrade)
			{
				upgradeDuration = 0.0;
			}
			else
			{
				// Read again from the same level entry as upgradeDef above.
				object upgrade = global::haxe.lang.Runtime.getField(levels.__get(level), "upgrade", 1664201884, true);
				if (( upgrade == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:169: characters 65-105)");
				}
				
				// duration is read only for timed upgrades; for instant ones it stays 0.
				upgradeDuration = global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true);
			}
			
			// Arguments in order: defId, cost, a change reason (MapItemUpgradeInstant when
			// instantly, otherwise MapItemUpgradeStart, both for level+1), the duration,
			// instantly, spendReal, "headquerters" for the headquarters defId or "building"
			// otherwise, and the target level. For example, level 1 gives target 2.
			spendCostHandler.__hx_invokeDynamic(new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), global::haxe.lang.Runtime.getField(upgradeDef, "cost", 1103412813, true), instantly ? global::evtedor.ResourceChangeReason.MapItemUpgradeInstant(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), default(string), ( level + 1 )) : global::evtedor.ResourceChangeReason.MapItemUpgradeStart(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), ( level + 1 )), upgradeDuration, instantly, spendReal, (( "headquarters" == global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)) )) ? ("headquerters") : ("building"), ( level + 1 )});
			// Either flag hands completion to completeUpgradeItem instead of storing an upgrade
			// state.
			if (( instantUpgrade || instantly ))
			{
				this.completeUpgradeItem(time, item);
			}
			else
			{
				// A timed upgrade stores stateId "upgrade" with time and time+duration; time 1000
				// with duration 60 ends at 1060. This state makes getFreeBuilders count the item
				// as busy and makes speedupState accept it.
				this.setMapItemState(item, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"upgrade"}, new int[]{99632527, 790726024}, new double[]{time, ( time + upgradeDuration )}));
			}
			
			
		}
		
		
		/// <summary>
		/// Empty here; setUpgradeState calls it for instant upgrades, so any level change on
		/// completion comes from an override.
		/// </summary>
		public virtual   void completeUpgradeItem(double time, object mapItem)
		{
		}
		
		
		/// <summary>
		/// True when any stored item has the given slotId; scans all items each call.
		/// </summary>
		public virtual   bool isSlotTaken(string slotId)
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:194: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					object item = ( global::haxe.root.Reflect.@field(items, id) );
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "slotId", 1946687865, true)) == slotId ))
					{
						return true;
					}
					
				}
				
			}
			
			
			return false;
		}
		
		
		/// <summary>
		/// Places a new item with definition defId at (x, y) at the given level, optionally in slot
		/// slotId. Validation runs before any cost is spent: slot checks, build-state and builder
		/// checks, restrictions, then the type or market-type limit. Then the cost is spent, a new
		/// id is taken from getNextItemId and the item is written through addItem.
		/// perkLimitExtension raises the per-type limit read from the headquarters level.
		/// </summary>
		public virtual   void createItem(double time, string defId, int x, int y, object cost, bool spendReal, global::haxe.lang.Function spendCostHandler, global::haxe.lang.Function ensureRestrictionsHandler, int level, int perkLimitExtension, string slotId)
		{
			// The definition must exist even before the slot checks.
			object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", defId}));
			if (( itemDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:206: characters 19-51)");
			}
			
			// Slot checks apply only when a slotId is given; items placed without one skip them
			// even if their definition has a slotType.
			if (( slotId != default(string) ))
			{
				// The definition must name a slot type to be placed in a slot.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "slotType", 548525016, true)) == default(string) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Попытка построить в слоте здание не имеющее привязки слоту");
				}
				
				
				// A slot holds one item.
				if (this.isSlotTaken(slotId))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Слот ", slotId), " уже занят зданием"));
				}
				
				
				// The slot must have its own definition under mapSlots.
				object slotDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapSlots", slotId}));
				if (( slotDef == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:216: characters 27-60)");
				}
				
				string requiredSlotType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "slotType", 548525016, true));
				if (( requiredSlotType == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:217: characters 36-55)");
				}
				
				// The slot definition's type must equal the item's slotType exactly.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slotDef, "type", 1292432058, true)) != requiredSlotType ))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка поставить здание не в тот слот (", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slotDef, "type", 1292432058, true))), " != "), requiredSlotType), ")"));
				}
				
			}
			
			
			object buildDuration = global::haxe.lang.Runtime.getField(itemDef, "buildDuration", 257852578, true);
			// A missing buildDuration means 0, which creates the item already idle.
			double buildingTime = ( (( buildDuration == null )) ? (( (double) (0) )) : (global::haxe.lang.Runtime.toDouble(buildDuration)) );
			string nextStateId = "idle";
			double endTime = time;
			// A timed build stores state "building" ending at time+buildDuration; time 1000 with
			// buildDuration 30 ends at 1030. The first level must define a "building" state, and a
			// builder must be free.
			if (( buildingTime > 0.0 ))
			{
				nextStateId = "building";
				endTime = ( time + buildingTime );
				// Checks the first level entry's states, regardless of the requested level.
				if (( ! (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(itemDef, "levels", 609205871, true)) ).__get(0), "states", 100391234, true), "building")) ))
				{
					throw global::haxe.lang.HaxeException.wrap("should have building state");
				}
				
				
				// The new item is not stored yet, so only existing work occupies builders here.
				if (( this.getFreeBuilders() < 1 ))
				{
					throw global::haxe.lang.HaxeException.wrap("buy more builders");
				}
				
			}
			else
			{
				// An instant item may still expire: its end time becomes time+expireDuration,
				// which getMapItemsByType and countItemsByMarketType later compare against the
				// clock. With no expireDuration, endTime stays equal to time.
				object expireDuration = global::haxe.lang.Runtime.getField(itemDef, "expireDuration", 1748911699, true);
				if (( expireDuration != null ))
				{
					endTime = ( time + global::haxe.lang.Runtime.toDouble(expireDuration) );
				}
				
			}
			
			
			object restriction = global::haxe.lang.Runtime.getField(itemDef, "restriction", 996864012, true);
			if (( restriction != default(object) ))
			{
				// Same handler contract as in setUpgradeState: the return value is ignored, so
				// only throwing stops creation.
				ensureRestrictionsHandler.__hx_invoke1_o(0.0, restriction);
			}
			
			
			int itemLimit = this.getMapItemLimit(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)));
			// Example: a type limit of 2 plus a perk of 1 gives 3; creation throws with 3 counted
			// items of that type and proceeds with 2. A sum of 0 or less switches to the
			// market-type check below.
			itemLimit = ( itemLimit + perkLimitExtension );
			if (( itemLimit > 0 ))
			{
				int itemsCount = this.getMapItemsCount(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)));
				// Logs the limit together with the current count of that type.
				global::haxe.Log.trace.__hx_invoke2_o(((double) (itemLimit) ), global::haxe.lang.Runtime.undefined, 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"createItem", "rambo.MapStorage", "MapStorage.hx", new global::haxe.root.Array(new object[]{itemsCount})}, new int[]{1981972957}, new double[]{245}));
				if (( itemLimit <= itemsCount ))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Достигнуто максимальное количество построек типа ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true))), " на данном уровне штаба"));
				}
				
			}
			else
			{
				// The market-type branch counts non-expired items with the same marketType and
				// throws when that count is at or above getMarketTypeLimit.
				int marketLimit = this.getMarketTypeLimit(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "marketType", 193340054, true)));
				if (( this.countItemsByMarketType(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "marketType", 193340054, true))) >= marketLimit ))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Достигнуто максимальное количество построек с marketType=", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemDef, "marketType", 193340054, true))), " для данного уровня подпольной фабрики."));
				}
				
			}
			
			
			// The cost is spent before the id is taken and the item is written. The arguments are
			// defId, cost, a MapItemBuildStart reason with level, the build time, false for
			// instant, spendReal, "building" (or "headquerters" for the headquarters defId) and
			// null.
			spendCostHandler.__hx_invokeDynamic(new object[]{defId, cost, global::evtedor.ResourceChangeReason.MapItemBuildStart(defId, level), buildingTime, false, spendReal, (( defId != "headquarters" )) ? ("building") : ("headquerters"), null});
			object mapItem = ( default(object) );
			// Taken only after all checks and spending, so failed creations do not advance
			// lastItemId.
			int newItemId = this.getNextItemId();
			// The coords object carries x and y, the same fields that moveItem and swapItems later
			// replace.
			object newItemCoords = ( new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y}) );
			// The state carries stateId and two times: time and the end time chosen above.
			object newState = ( new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{nextStateId}, new int[]{99632527, 790726024}, new double[]{time, endTime}) );
			// The item object holds state, coords, defId, itemId and level.
			mapItem = ( new global::haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{newState, newItemCoords, defId}, new int[]{151629774, 1919096196}, new double[]{newItemId, level}) );
			if (( slotId != default(string) ))
			{
				// slotId is set only for slot placements; isSlotTaken scans for it.
				global::haxe.lang.Runtime.setField(mapItem, "slotId", 1946687865, ((object) (slotId) ));
			}
			
			
			// Writes under items/<newItemId> and notifies itemAdded.
			this.addItem(mapItem);
		}
		
		
		/// <summary>
		/// Returns 0 here; createItem's market-type check compares against this value, and a
		/// subclass may override it.
		/// </summary>
		public virtual   int getMarketTypeLimit(string marketType)
		{
			return 0;
		}
		
		
		/// <summary>
		/// Counts items whose definition's marketType equals type, leaving out expired ones by the
		/// same clock test as getMapItemsByType. Iterates orderedKeys.
		/// </summary>
		public virtual   int countItemsByMarketType(string type)
		{
			int count = 0;
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:283: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					bool check = false;
					// The marketType is read by path first; the full definition is fetched only on
					// a match.
					if (( global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(items, id), "defId", 1461859584, true)), "marketType"}))) == type ))
					{
						object item = ( global::haxe.root.Reflect.@field(items, id) );
						object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
						if (( itemDef == null ))
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:128: characters 19-59)");
						}
						
						bool expired = false;
						if (( global::haxe.lang.Runtime.getField(itemDef, "expireDuration", 1748911699, true) != null ))
						{
							double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true);
							expired = ( endTime < new global::haxe.root.Date(global::System.DateTime.Now).getTime() );
						}
						
						check = ! (expired);
					}
					
					
					
					if (check)
					{
						count++;
					}
					
				}
				
			}
			
			
			
			return count;
		}
		
		
		/// <summary>
		/// Adds a hero place with a caller-chosen itemId (getNextItemId is not used) at (x, y). It
		/// fails if the size×size square overlaps any item with a non-zero footprint. The state is
		/// idle with end time 0, the level is 0, and heroId and an optional ownerId are stored on
		/// the item.
		/// </summary>
		public virtual   void createHeroPlace(double time, int itemId, int heroId, int x, int y, string ownerId)
		{
			object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", "heroPlace"}));
			if (( itemDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:293: characters 19-69)");
			}
			
			object newRect = ( default(object) );
			// Both sides come from the definition's size, so the rect is square, as in getRect.
			int newRectCorner = ((int) (global::haxe.lang.Runtime.getField_f(itemDef, "size", 1280549057, true)) );
			int newRectSize = ((int) (global::haxe.lang.Runtime.getField_f(itemDef, "size", 1280549057, true)) );
			newRect = ( new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{104, 119, 120, 121}, new double[]{newRectSize, newRectCorner, x, y}) );
			// A null ignoreId means no existing item is excluded from the overlap test.
			bool placeFree = this.canPut(newRect, default(string));
			if ( ! (placeFree))
			{
				throw global::haxe.lang.HaxeException.wrap("Error create heroPlace, place is occupied");
			}
			
			
			object newItem = ( default(object) );
			object newItemCoords = ( new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y}) );
			// An end time of 0 means no despawn time.
			object newState = ( new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0.0}) );
			newItem = ( new global::haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{newState, newItemCoords, "heroPlace"}, new int[]{138734197, 151629774, 1919096196}, new double[]{heroId, itemId, 0}) );
			if (( ownerId != default(string) ))
			{
				global::haxe.lang.Runtime.setField(newItem, "ownerId", 896764654, ((object) (ownerId) ));
			}
			
			
			this.addItem(newItem);
		}
		
		
		/// <summary>
		/// Moves two items to new positions as one step, so each may take space the other holds
		/// now. The new rects must not overlap each other or any third item with a non-zero
		/// footprint; only then are both coords written and itemMoved sent for each.
		/// </summary>
		public virtual   void swapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2)
		{
			object root1 = this.getRoot();
			object rootItems1 = ( (( root1 != null )) ? (global::haxe.lang.Runtime.getField(root1, "items", 1108126720, true)) : (null) );
			// Each item is fetched by its id key; a missing one throws before anything changes.
			object item1 = ( (( rootItems1 != null )) ? (global::haxe.root.Reflect.@field(rootItems1, global::haxe.root.Std.@string(itemId1))) : (null) );
			if (( item1 == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:323: characters 21-47)");
			}
			
			object root2 = this.getRoot();
			object rootItems2 = ( (( root2 != null )) ? (global::haxe.lang.Runtime.getField(root2, "items", 1108126720, true)) : (null) );
			object item2 = ( (( rootItems2 != null )) ? (global::haxe.root.Reflect.@field(rootItems2, global::haxe.root.Std.@string(itemId2))) : (null) );
			if (( item2 == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:324: characters 21-47)");
			}
			
			// getRect gives the item's current rect; x and y are replaced to test the target
			// position, while w and h keep the definition size.
			object rect1 = ( this.getRect(item1) );
			global::haxe.lang.Runtime.setField_f(rect1, "x", 120, ((double) (x1) ));
			global::haxe.lang.Runtime.setField_f(rect1, "y", 121, ((double) (y1) ));
			object rect2 = ( this.getRect(item2) );
			global::haxe.lang.Runtime.setField_f(rect2, "x", 120, ((double) (x2) ));
			global::haxe.lang.Runtime.setField_f(rect2, "y", 121, ((double) (y2) ));
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:333: characters 24-41)");
			}
			
			// Checked first, because the loop below skips both ids and would not catch two targets
			// overlapping.
			if (this.rectsIntersect(rect1, rect2))
			{
				throw global::haxe.lang.HaxeException.wrap("Error swapping items. Item rects overlap");
			}
			
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// Keys are parsed as integers to compare with the two ids.
					if (( ( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id)) == itemId1 ) || ( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id)) == itemId2 ) ))
					{
						continue;
					}
					
					
					object rect = ( this.getRect(global::haxe.root.Reflect.@field(items, id)) );
					// Items with a 0×0 footprint never block.
					if (( ( ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) ) == 0 ) && ( ((int) (global::haxe.lang.Runtime.getField_f(rect, "h", 104, true)) ) == 0 ) ))
					{
						continue;
					}
					
					
					if (this.rectsIntersect(rect1, rect))
					{
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error swapping item ", global::haxe.lang.Runtime.toString(((object) (itemId1) ))), ". Rect is occupied by "), id));
					}
					
					
					if (this.rectsIntersect(rect2, rect))
					{
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error swapping item ", global::haxe.lang.Runtime.toString(((object) (itemId2) ))), ". Rect is occupied by "), id));
					}
					
				}
				
			}
			
			
			// Coords are written as fresh objects after all checks, so a failed swap leaves both
			// items where they were.
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(itemId1), "coords"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x1, y1}));
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(itemId2), "coords"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x2, y2}));
			// Looked up again after _set, so the handler receives whatever object is then stored
			// under each key.
			this.changeHandler.itemMoved(global::haxe.root.Reflect.@field(items, global::haxe.root.Std.@string(itemId1)));
			this.changeHandler.itemMoved(global::haxe.root.Reflect.@field(items, global::haxe.root.Std.@string(itemId2)));
		}
		
		
		/// <summary>
		/// Moves one item to (x, y) when its rect there overlaps no other item. The item's own id
		/// is passed as ignoreId so its old position does not block it: a size-2 item moved by one
		/// cell still overlaps its old square, which is ignored.
		/// </summary>
		public virtual   void moveItem(int itemId, int x, int y)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:355: characters 20-45)");
			}
			
			object rect = ( this.getRect(item) );
			global::haxe.lang.Runtime.setField_f(rect, "x", 120, ((double) (x) ));
			global::haxe.lang.Runtime.setField_f(rect, "y", 121, ((double) (y) ));
			// canPut compares key strings, so Std.string(itemId) must match the form of the stored
			// key.
			if ( ! (this.canPut(rect, global::haxe.root.Std.@string(itemId))))
			{
				throw global::haxe.lang.HaxeException.wrap("Error moving item.");
			}
			
			// Coords are written only after canPut returns true.
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(itemId), "coords"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y}));
			this.changeHandler.itemMoved(item);
		}
		
		
		/// <summary>
		/// True when rect overlaps no stored item, except the one whose key equals ignoreId and
		/// those with a 0×0 footprint. Touching edges are allowed because segmentsIntersect treats
		/// range ends as open.
		/// </summary>
		public virtual   bool canPut(object rect, string ignoreId)
		{
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:368: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					if (( id == ignoreId ))
					{
						continue;
					}
					
					
					object rect1 = ( this.getRect(global::haxe.root.Reflect.@field(items, id)) );
					if (( ( ((int) (global::haxe.lang.Runtime.getField_f(rect1, "w", 119, true)) ) == 0 ) && ( ((int) (global::haxe.lang.Runtime.getField_f(rect1, "h", 104, true)) ) == 0 ) ))
					{
						continue;
					}
					
					
					if (this.rectsIntersect(rect, rect1))
					{
						return false;
					}
					
				}
				
			}
			
			
			return true;
		}
		
		
		/// <summary>
		/// Asks a MapObstaclesController built from the location's buildContour for the free area
		/// nearest (pointX, pointY) with the given size, after adding every item's x, y and width
		/// to it. Height is not passed, which matches getRect giving square rects. Unlike canPut,
		/// 0×0 items are added too.
		/// </summary>
		public virtual   object getNearestFreeRect(int pointX, int pointY, int size, string locationId)
		{
			object locationDef = this.defs._get(new global::haxe.root.Array(new object[]{"locations", locationId}));
			if (( locationDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:384: characters 24-62)");
			}
			
			// A new controller is built on each call, so the answer reflects the items stored at
			// that moment.
			evtedor.modules.MapObstaclesController obstaclesController = new evtedor.modules.MapObstaclesController(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(locationDef, "buildContour", 735533132, true)) ));
			object root = this.getRoot();
			object items = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			if (( items == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:387: characters 24-41)");
			}
			
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( index < keys.length ))
				{
					string id = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					object rect = ( this.getRect(global::haxe.root.Reflect.@field(items, id)) );
					obstaclesController.addItemToWorldMap(((int) (global::haxe.lang.Runtime.getField_f(rect, "x", 120, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(rect, "w", 119, true)) ));
				}
				
			}
			
			
			// The result is whatever MapObstaclesController returns.
			return obstaclesController.getNearestFreeRect(pointX, pointY, size);
		}
		
		
		/// <summary>
		/// Writes the new level and notifies with the old level, which is read before the write. No
		/// range check against the definition's levels is made here.
		/// </summary>
		public virtual   void changeItemLevel(int itemId, int level)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:397: characters 23-48)");
			}
			
			int oldLevel = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(itemId), "level"}), level);
			this.changeHandler.itemLevelChanged(item, oldLevel);
		}
		
		
		/// <summary>
		/// The key is the item's own itemId as an integer string, so an item with itemId 7 is
		/// stored under "7". Notifies itemAdded after the write.
		/// </summary>
		public virtual   void addItem(object mapItem)
		{
			this._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "itemId", 151629774, true)) ))}), mapItem);
			this.changeHandler.itemAdded(mapItem);
		}
		
		
		/// <summary>
		/// Does nothing when no item has that id, so a repeated delete sends no second
		/// notification.
		/// </summary>
		public virtual   void deleteItem(int itemId)
		{
			MapStorage self = this;
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object removing = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( removing != default(object) ))
			{
				// Deleted before notifying; the handler receives the removed item object read
				// earlier.
				self._delete(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(itemId)}));
				self.changeHandler.itemRemoved(removing);
			}
			
		}
		
		
		/// <summary>
		/// Sets the item idle once its timed state is over; the stored stateId is not checked.
		/// Without speedUp the stored end time must already have passed: endTime 1030 at time 1000
		/// throws. With speedUp the idle state starts at time instead.
		/// </summary>
		public virtual   void finishCreateItem(double time, int itemId, bool speedUp)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:416: characters 23-48)");
			}
			
			object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (( itemDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:417: characters 19-59)");
			}
			
			// state.endTime is the deadline written by createItem, setUpgradeState or
			// speedupState.
			double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true);
			if (speedUp)
			{
				endTime = time;
			}
			else
			{
				if (( endTime > time ))
				{
					throw global::haxe.lang.HaxeException.wrap("wrong time to build");
				}
				
			}
			
			
			// When the definition has expireDuration, the idle state's end time is the despawn
			// time: finishing at 1030 with expireDuration 600 gives 1630. Otherwise it is 0.
			double despawnTime = 0.0;
			object expireDuration = global::haxe.lang.Runtime.getField(itemDef, "expireDuration", 1748911699, true);
			if (( expireDuration != default(object) ))
			{
				despawnTime = ( endTime + global::haxe.lang.Runtime.toDouble(expireDuration) );
			}
			
			
			this.setMapItemState(item, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{endTime, despawnTime}));
		}
		
		
		/// <summary>
		/// Shortens a running upgrade or build by span: endTime 1000 with span 300 becomes 700.
		/// Only the end time moves; the stateId is not changed here. Other states throw with the
		/// item id and state name.
		/// </summary>
		public virtual   void speedupState(int itemId, double span)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:451: characters 23-48)");
			}
			
			// Edits are made on the object from copyObjectDynamic, not on item.state directly, so
			// setMapItemState can still pass the earlier state to the handler.
			object newState = ( evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(item, "state", 67859985, true)) );
			if ( ((( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "upgrade" )) || (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building" ))) )
			{
				global::haxe.lang.Runtime.setField_f(newState, "endTime", 790726024, ( global::haxe.lang.Runtime.getField_f(newState, "endTime", 790726024, true) - span ));
				this.setMapItemState(item, newState);
				return;
			}
			
			throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Wrong state to speedup of ", global::haxe.lang.Runtime.toString(((object) (itemId) ))), ": "), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true))));
		}
		
		
		/// <summary>
		/// Cancels a build that has not finished: only items in "building" whose end time is still
		/// after time. The item is removed through deleteItem, and nothing is refunded here.
		/// </summary>
		public virtual   void abortCreateItem(double time, int itemId)
		{
			object root = this.getRoot();
			object rootItems = ( (( root != null )) ? (global::haxe.lang.Runtime.getField(root, "items", 1108126720, true)) : (null) );
			object item = ( (( rootItems != null )) ? (global::haxe.root.Reflect.@field(rootItems, global::haxe.root.Std.@string(itemId))) : (null) );
			if (( item == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:460: characters 23-50)");
			}
			
			// Idle, upgrading or other items cannot be aborted.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) != "building" ))
			{
				throw global::haxe.lang.HaxeException.wrap("not in building state");
			}
			
			
			// At exactly the end time the build counts as finished and cannot be aborted.
			if (( time >= global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "endTime", 790726024, true) ))
			{
				throw global::haxe.lang.HaxeException.wrap("can't abort, already built");
			}
			
			
			this.deleteItem(itemId);
			global::haxe.Log.trace.__hx_invoke2_o(0.0, "building aborted", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"abortCreateItem", "rambo.MapStorage", "MapStorage.hx"}, new int[]{1981972957}, new double[]{468}));
		}
		
		
		/// <summary>
		/// Gives an item's footprint: its coords as the corner and the definition's size as both
		/// width and height. Example: coords (5, 7) with size 3 give x 5, y 7, w 3, h 3. A fresh
		/// object is returned on each call, so callers can change its x and y.
		/// </summary>
		public virtual   object getRect(object item)
		{
			object itemDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (( itemDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/MapStorage.hx:472: characters 19-56)");
			}
			
			int itemRectX = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "coords", 1216652318, true), "x", 120, true)) );
			int itemRectY = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "coords", 1216652318, true), "y", 121, true)) );
			int itemRectWidth = ((int) (global::haxe.lang.Runtime.getField_f(itemDef, "size", 1280549057, true)) );
			int itemRectHeight = ((int) (global::haxe.lang.Runtime.getField_f(itemDef, "size", 1280549057, true)) );
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{104, 119, 120, 121}, new double[]{itemRectHeight, itemRectWidth, itemRectX, itemRectY});
		}
		
		
		/// <summary>
		/// Rects overlap only when both their x ranges and their y ranges overlap; each range runs
		/// from the position to the position plus the size. Example: x 0 with w 2 and x 2 with w 2
		/// only touch, so the result is false.
		/// </summary>
		public virtual   bool rectsIntersect(object rect1, object rect2)
		{
			if (( ! (this.segmentsIntersect(((int) (global::haxe.lang.Runtime.getField_f(rect1, "x", 120, true)) ), ( ((int) (global::haxe.lang.Runtime.getField_f(rect1, "x", 120, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(rect1, "w", 119, true)) ) ), ((int) (global::haxe.lang.Runtime.getField_f(rect2, "x", 120, true)) ), ( ((int) (global::haxe.lang.Runtime.getField_f(rect2, "x", 120, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(rect2, "w", 119, true)) ) ))) ))
			{
				return false;
			}
			
			if (( ! (this.segmentsIntersect(((int) (global::haxe.lang.Runtime.getField_f(rect1, "y", 121, true)) ), ( ((int) (global::haxe.lang.Runtime.getField_f(rect1, "y", 121, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(rect1, "h", 104, true)) ) ), ((int) (global::haxe.lang.Runtime.getField_f(rect2, "y", 121, true)) ), ( ((int) (global::haxe.lang.Runtime.getField_f(rect2, "y", 121, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(rect2, "h", 104, true)) ) ))) ))
			{
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Overlap of the half-open ranges [as, ae) and [bs, be): whichever starts first must end
		/// after the other starts. (0, 2) and (2, 4) give false since 2 &gt; 2 fails; (0, 3) and
		/// (2, 4) give true.
		/// </summary>
		public virtual   bool segmentsIntersect(int @as, int ae, int bs, int be)
		{
			if (( @as < bs ))
			{
				return ( ae > bs );
			}
			
			return ( be > @as );
		}
		
		
		/// <summary>
		/// Every write in this class goes through here with a path array; throws unless overridden.
		/// </summary>
		public virtual  void _set(global::haxe.root.Array path, object value)
		{
			throw global::haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		/// <summary>
		/// Removal counterpart of _set, used by deleteItem; throws unless overridden.
		/// </summary>
		public virtual  void _delete(global::haxe.root.Array path)
		{
			throw global::haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		/// <summary>
		/// Source of all reads; most methods read its items field and throw when it is missing.
		/// </summary>
		public virtual  object getRoot()
		{
			throw global::haxe.lang.HaxeException.wrap("not implemented");
		}
		
		/// <summary>
		/// Lets the runtime assign changeHandler and defs by field hash; the value is cast, so a
		/// value of the wrong type throws InvalidCastException. Other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 648696890:
				{
					this.changeHandler = ((global::evtedor.modules.MapChangeHandler) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Name lookup by hash. Method names give a new Closure bound to this instance on each
		/// access, the two fields give their current values, and unknown hashes go to the base
		/// class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 506568152:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRoot", 506568152)) );
				}
				
				
				case 1498403274:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_delete", 1498403274)) );
				}
				
				
				case 1059250339:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_set", 1059250339)) );
				}
				
				
				case 776488799:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "segmentsIntersect", 776488799)) );
				}
				
				
				case 1303141392:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rectsIntersect", 1303141392)) );
				}
				
				
				case 506068186:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRect", 506068186)) );
				}
				
				
				case 858640895:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "abortCreateItem", 858640895)) );
				}
				
				
				case 958532879:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "speedupState", 958532879)) );
				}
				
				
				case 1831506018:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "finishCreateItem", 1831506018)) );
				}
				
				
				case 420258526:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "deleteItem", 420258526)) );
				}
				
				
				case 33359828:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "addItem", 33359828)) );
				}
				
				
				case 753474529:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "changeItemLevel", 753474529)) );
				}
				
				
				case 1902829176:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getNearestFreeRect", 1902829176)) );
				}
				
				
				case 941985951:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "canPut", 941985951)) );
				}
				
				
				case 1752641732:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "moveItem", 1752641732)) );
				}
				
				
				case 934919277:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "swapItems", 934919277)) );
				}
				
				
				case 567655377:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "createHeroPlace", 567655377)) );
				}
				
				
				case 957671838:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "countItemsByMarketType", 957671838)) );
				}
				
				
				case 1165683919:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMarketTypeLimit", 1165683919)) );
				}
				
				
				case 1481475631:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "createItem", 1481475631)) );
				}
				
				
				case 1233606175:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isSlotTaken", 1233606175)) );
				}
				
				
				case 1610085270:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "completeUpgradeItem", 1610085270)) );
				}
				
				
				case 1035783831:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "setUpgradeState", 1035783831)) );
				}
				
				
				case 937185412:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "setMapItemState", 937185412)) );
				}
				
				
				case 755399842:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMapItemLimit", 755399842)) );
				}
				
				
				case 1910773323:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMapItemsByType", 1910773323)) );
				}
				
				
				case 1890786293:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMapItemsCount", 1890786293)) );
				}
				
				
				case 2025473616:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getHqMapItem", 2025473616)) );
				}
				
				
				case 1726471847:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getHeadquartersLevel", 1726471847)) );
				}
				
				
				case 1825385885:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getHeadquarters", 1825385885)) );
				}
				
				
				case 175431689:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getBuildings", 175431689)) );
				}
				
				
				case 2085754746:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getFreeBuilders", 2085754746)) );
				}
				
				
				case 447593815:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getNextItemId", 447593815)) );
				}
				
				
				case 648696890:
				{
					return this.changeHandler;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls a method by hash with arguments from dynargs, converting each one to its declared
		/// type with the Runtime helpers. Methods without a result break out of the switch, and the
		/// call then returns null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 506568152:
				{
					return this.getRoot();
				}
				
				
				case 1498403274:
				{
					this._delete(((global::haxe.root.Array) (dynargs[0]) ));
					break;
				}
				
				
				case 1059250339:
				{
					this._set(((global::haxe.root.Array) (dynargs[0]) ), dynargs[1]);
					break;
				}
				
				
				case 776488799:
				{
					return this.segmentsIntersect(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
				}
				
				
				case 1303141392:
				{
					return this.rectsIntersect(dynargs[0], dynargs[1]);
				}
				
				
				case 506068186:
				{
					return this.getRect(dynargs[0]);
				}
				
				
				case 858640895:
				{
					this.abortCreateItem(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 958532879:
				{
					this.speedupState(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[1])) ));
					break;
				}
				
				
				case 1831506018:
				{
					this.finishCreateItem(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), global::haxe.lang.Runtime.toBool(dynargs[2]));
					break;
				}
				
				
				case 420258526:
				{
					this.deleteItem(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				case 33359828:
				{
					this.addItem(dynargs[0]);
					break;
				}
				
				
				case 753474529:
				{
					this.changeItemLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 1902829176:
				{
					return this.getNearestFreeRect(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), global::haxe.lang.Runtime.toString(dynargs[3]));
				}
				
				
				case 941985951:
				{
					return this.canPut(dynargs[0], global::haxe.lang.Runtime.toString(dynargs[1]));
				}
				
				
				case 1752641732:
				{
					this.moveItem(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
					break;
				}
				
				
				case 934919277:
				{
					this.swapItems(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[5])) ));
					break;
				}
				
				
				case 567655377:
				{
					this.createHeroPlace(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ), global::haxe.lang.Runtime.toString(dynargs[5]));
					break;
				}
				
				
				case 957671838:
				{
					return this.countItemsByMarketType(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1165683919:
				{
					return this.getMarketTypeLimit(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1481475631:
				{
					this.createItem(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), global::haxe.lang.Runtime.toString(dynargs[1]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), dynargs[4], global::haxe.lang.Runtime.toBool(dynargs[5]), ((global::haxe.lang.Function) (dynargs[6]) ), ((global::haxe.lang.Function) (dynargs[7]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[8])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[9])) ), global::haxe.lang.Runtime.toString(dynargs[10]));
					break;
				}
				
				
				case 1233606175:
				{
					return this.isSlotTaken(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1610085270:
				{
					this.completeUpgradeItem(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				case 1035783831:
				{
					this.setUpgradeState(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), global::haxe.lang.Runtime.toBool(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]), ((global::haxe.lang.Function) (dynargs[4]) ), ((global::haxe.lang.Function) (dynargs[5]) ), ((global::haxe.lang.Function) (dynargs[6]) ));
					break;
				}
				
				
				case 937185412:
				{
					this.setMapItemState(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 755399842:
				{
					return this.getMapItemLimit(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1910773323:
				{
					return this.getMapItemsByType(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1890786293:
				{
					return this.getMapItemsCount(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 2025473616:
				{
					return this.getHqMapItem();
				}
				
				
				case 1726471847:
				{
					return this.getHeadquartersLevel();
				}
				
				
				case 1825385885:
				{
					return this.getHeadquarters();
				}
				
				
				case 175431689:
				{
					return this.getBuildings(global::haxe.lang.Runtime.toBool(dynargs[0]));
				}
				
				
				case 2085754746:
				{
					return this.getFreeBuilders();
				}
				
				
				case 447593815:
				{
					return this.getNextItemId();
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			// Reached only by the cases for methods without a result.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds the two stored field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("changeHandler");
			baseArr.push("defs");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
	}
}
