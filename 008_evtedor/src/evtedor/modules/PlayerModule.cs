/*
 * Manages one player's state in context.storage under the "self" branch: resources and their
 * storage limits, safe-box protection, production rates, reputation, experience and level, rating,
 * NPC rating, clan donation levels, dock resources and incoming rewards. Most methods read
 * storage.data through null-guarded lookups, treat a missing number as zero, write changes back
 * with storage._set or _delete, and report them as events on commandEvents and as entries on
 * ResourceChangeStat objects. Limits and rates combine stored base values, building definitions
 * from context.defs, perk values and a hero skill multiplier. Reward methods send each kind of
 * reward to its module and fill a result list describing what was granted.
 */
using System;
using haxe.lang;
namespace evtedor.modules{
	/// <summary>
	/// Implements both level-provider interfaces by forwarding to a lazily built
	/// PlayerLevelProvider. This lets the module itself stand in as the current-level source, which
	/// createResourceChangeStat does when no provider is passed.
	/// </summary>
	public class PlayerModule : global::haxe.lang.HxObject, global::evtedor.modules.player.LevelProvider, global::evtedor.modules.player.CurrentLevelProvider {
		/// <summary>
		/// Skips all setup, so every field stays null. Context must be assigned, for example
		/// through __hx_setField, before any method that reads it is called.
		/// </summary>
		public    PlayerModule(global::haxe.lang.EmptyObject empty){
		}
		
		
		/// <summary>
		/// Hands all setup to the static initializer below, which takes the instance as its first
		/// parameter.
		/// </summary>
		public    PlayerModule(global::evtedor.Context context){
			unchecked {
				global::evtedor.modules.PlayerModule.__hx_ctor_rambo_modules_PlayerModule(this, context);
			}
		}
		
		
		/// <summary>
		/// Stores the context and starts an empty level-change listener list. It then registers
		/// four listeners on the map storage module's change handler and creates the PlayerQueries
		/// that the dock methods use. Every listener and the queries object get the same storage
		/// and defs.
		/// </summary>
		protected static   void __hx_ctor_rambo_modules_PlayerModule(global::evtedor.modules.PlayerModule __hx_this, global::evtedor.Context context){
			__hx_this.context = context;
			// Starts empty and nothing in this class adds to it. addExp calls each entry with the
			// new level.
			__hx_this.levelChanged = new global::haxe.root.Array<object>(new object[]{});
			// The four listeners are registered in this order, each built from the context's
			// storage and defs.
			context.modules.mapStorage.changeHandler.addListener(new global::evtedor.modules.ResourceStorageListener(context.storage, context.defs));
			context.modules.mapStorage.changeHandler.addListener(new global::evtedor.modules._PlayerModule.EnergyListener(context.storage, context.defs));
			context.modules.mapStorage.changeHandler.addListener(new global::evtedor.modules._PlayerModule.BuildersBaseLevelListener(context.storage, context.defs));
			context.modules.mapStorage.changeHandler.addListener(new global::evtedor.modules.ResGeneratorLevelListener(context.storage, context.defs));
			// Read only by addResourcesAddOverheadToDock, to check whether a dock exists and to
			// get its per-resource capacity.
			__hx_this.playerQueries = new global::evtedor.modules.player.PlayerQueries(context.storage, context.defs);
		}
		
		
		/// <summary>
		/// Shared game context: storage, definitions and the other modules that every method
		/// reaches through.
		/// </summary>
		public   global::evtedor.Context context;
		
		/// <summary>
		/// Null until getLevelProvider first builds it. After that it is reused, unless
		/// __hx_setField replaces it.
		/// </summary>
		public   global::evtedor.modules.player.PlayerLevelProvider levelProvider;
		
		/// <summary>
		/// Function values, each called with one argument, the new level, once addExp sees the
		/// derived level change.
		/// </summary>
		public   global::haxe.root.Array<object> levelChanged;
		
		/// <summary>
		/// Query helper built in the constructor from the same storage and defs as the listeners.
		/// </summary>
		public   global::evtedor.modules.player.PlayerQueries playerQueries;
		
		/// <summary>
		/// Builds the provider on the first call from storage and the "playerLevelsTable"
		/// definition, then keeps it in levelProvider. Every level query in this class goes through
		/// here.
		/// </summary>
		public   virtual global::evtedor.modules.player.PlayerLevelProvider getLevelProvider(){
			if (( this.levelProvider == default(object) )) {
				this.levelProvider = new global::evtedor.modules.player.PlayerLevelProvider(this.context.storage, ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"playerLevelsTable"}))) ));
			}
			
			return this.levelProvider;
		}
		
		
		/// <summary>
		/// Current level as computed by the cached provider; used when this module acts as the
		/// stat's level source.
		/// </summary>
		public   virtual int getCurrentLevel(){
			return this.getLevelProvider().getCurrentLevel();
		}
		
		
		/// <summary>
		/// Maps an experience total to a level. addExp calls this on both the old and the new total
		/// to detect a level change.
		/// </summary>
		public   virtual int getLevel(int exp){
			return this.getLevelProvider().getLevel(exp);
		}
		
		
		/// <summary>
		/// Inverse lookup from a level to its experience, answered by the cached provider.
		/// </summary>
		public   virtual int getExpFromLevel(int level){
			return this.getLevelProvider().getExpFromLevel(level);
		}
		
		
		/// <summary>
		/// Free room for a resource: the effective limit from getResourceLimit minus the amount
		/// stored, never below zero. Example: a limit of 1000 with 700 stored returns 300, and with
		/// 1200 stored returns 0.
		/// </summary>
		public   virtual int getRemainStorageCapacity(string resourceName){
			int limit = this.getResourceLimit(resourceName);
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object resourcesData = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "resources", 967890917, true)) : (default(object)) );
			object value = ( (( resourcesData != null )) ? (global::haxe.root.Reflect.field(resourcesData, resourceName)) : (default(object)) );
			// Each step of the self → player → resources path is null-guarded, so any missing step
			// counts as 0 held.
			int current = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			if ((current >= limit)) {
				return 0;
			}
			
			return (limit - current);
		}
		
		
		/// <summary>
		/// Builds a multiplier that starts at 1. It walks every hero under self.heroes, and for
		/// each hero on the player's primary map it passes every skill to a helper function object
		/// that holds the shared multiplier. The value left in that holder is returned. Throws if
		/// self.heroes is missing.
		/// </summary>
		public   virtual double getHeroesResourceIncreaseMultiplier(string resourceType){
			global::evtedor.modules.PlayerModule self = ((global::evtedor.modules.PlayerModule) (this) );
			// One-element array rather than a plain double, so the helper created below, which
			// receives this array, and this method share the same value.
			double[] multiplier = new double[]{((double) (1) )};
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true)) : (default(object)) );
			object heroes = default(object);
			if (( heroesData != null )) {
				heroes = heroesData;
			}
			else {
				// A missing heroes map is an error, not an empty set.
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:82: characters 26-65)");
			}
			
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes)) );
				while ((keyIndex < keys.length)) {
					object hero = global::haxe.root.Reflect.field(heroes, global::haxe.lang.Runtime.toString(keys[keyIndex]));
					 ++keyIndex;
					bool onPrimaryMap = false;
					bool onMap = false;
					// A hero without a mapId is skipped. A hero with one counts as on a map only
					// if the loaded map data has a non-null id.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)) != default(string) )) {
						object mapData = global::haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
						onMap = ! (( ( (( mapData != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapData, "id", 23515, true))) : (default(string)) ) == default(string) ));
					}
					else {
						onMap = false;
					}
					
					if (onMap) {
						// Reads mapId again as a string; a null value throws instead of reaching
						// the comparison.
						string heroMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
						string mapId = default(string);
						if (( heroMapId != null )) {
							mapId = heroMapId;
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:88: characters 17-34)");
						}
						
						object ownData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						// Only heroes whose mapId equals self.primaryMap contribute. If primaryMap
						// is missing, the comparison is against null and fails for any non-null
						// mapId.
						onPrimaryMap = ((mapId == ( (( ownData != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ownData, "primaryMap", 1995130874, true))) : (default(string)) )));
					}
					else {
						onPrimaryMap = false;
					}
					
					if (onPrimaryMap) {
						// One helper per qualifying hero, bound to the shared multiplier array,
						// the resource type, the hero and this module. It is called once per skill
						// below.
						global::haxe.lang.Function pump = ((global::haxe.lang.Function) (new global::evtedor.modules.PlayerModule_getHeroesResourceIncreaseMultiplier_90__Fun(((double[]) (multiplier) ), ((string) (resourceType) ), ((object) (hero) ), ((global::evtedor.modules.PlayerModule) (self) ))) );
						// The base skill comes from the hero's definition in defs.heroes, looked
						// up by defId. Both it and the rare skill are passed with level -1, while
						// slot skills pass their stored level.
						string skillId = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})));
						if (( skillId != default(string) )) {
							pump.__hx_invoke2_o(((double) (0) ),((string) (skillId) ),((double) (-1) ),((object) (global::haxe.lang.Runtime.undefined) ));
						}
						
						string rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
						if (( rareSkillId != default(string) )) {
							pump.__hx_invoke2_o(((double) (0) ),((string) (rareSkillId) ),((double) (-1) ),((object) (global::haxe.lang.Runtime.undefined) ));
						}
						
						// skillSlots is optional. Each slot supplies a skillId and a numeric
						// level, and slots are visited in array order.
						global::haxe.root.Array<object> skillSlots = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
						if (( skillSlots != default(global::haxe.root.Array<object>) )) {
							int slotIndex = 0;
							while ((slotIndex < skillSlots.length)) {
								object slot = skillSlots[slotIndex];
								 ++slotIndex;
								pump.__hx_invoke2_o(((double) (0) ),((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "skillId", 857480140, true))) ),((double) (((int) (global::haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true)) )) ),((object) (global::haxe.lang.Runtime.undefined) ));
							}
							
						}
						
					}
					
				}
				
			}
			
			// With no heroes on the primary map this returns 1.
			return multiplier[0];
		}
		
		
		/// <summary>
		/// Effective storage limit. Starts from the stored base in self.resourceLimits and scales,
		/// by a perk value plus the hero multiplier, only the part above the flat capacity added by
		/// headquarters and safe-box buildings. A missing or non-positive base is returned
		/// unchanged without any scaling.
		/// </summary>
		public   virtual int getResourceLimit(string resourceType){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object limitsData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "resourceLimits", 404853830, true)) : (default(object)) );
			object value = ( (( limitsData != null )) ? (global::haxe.root.Reflect.field(limitsData, resourceType)) : (default(object)) );
			int baseLimit = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			// A new perk provider is built on every call from the perks module's storage, defs and
			// idsProvider.
			global::evtedor.modules.perks.SelfPerkProvider perkProvider = new global::evtedor.modules.perks.SelfPerkProvider(this.context.modules.perks.queries.storage, this.context.modules.perks.queries.defs, this.context.modules.perks.queries.idsProvider);
			// Non-positive limits skip all building and multiplier work, including the self.levels
			// check below.
			if ((baseLimit > 0)) {
				int constAddition = 0;
				object ownData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object levelsData = ( (( ownData != null )) ? (global::haxe.lang.Runtime.getField(ownData, "levels", 609205871, true)) : (default(object)) );
				object levels = default(object);
				if (( levelsData != null )) {
					levels = levelsData;
				}
				else {
					// Throws when self.levels is absent, but only on the positive-limit path.
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:134: characters 33-72)");
				}
				
				{
					// Each key in self.levels names a map item, and its value is that building's
					// level, used as an index into the definition's levels array.
					int keyIndex = 0;
					global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(levels)) );
					while ((keyIndex < keys.length)) {
						string name = global::haxe.lang.Runtime.toString(keys[keyIndex]);
						 ++keyIndex;
						object level = ((object) (global::haxe.root.Reflect.field(levels, name)) );
						object itemDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", name}));
						if (( itemDef == null )) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:137: characters 29-71)");
						}
						
						// Headquarters definitions are tried first; the safe-box cast runs only
						// when the item is not a headquarters. Items that are neither add nothing.
						// A missing mapItems definition for any owned building throws.
						object headquartersDef = global::evtedor.CastTools.as_HeadquartersDef(itemDef);
						if (( headquartersDef != default(object) )) {
							// Reads the capacity object at the stored level index of the
							// headquarters definition.
							object storageCapacity = global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(headquartersDef, "levels", 609205871, true)) ).__get(global::haxe.lang.Runtime.toInt(level)), "capacity", 1136329018, true);
							// Only capacities that list this resource add to constAddition.
							if (global::haxe.root.Reflect.hasField(storageCapacity, resourceType)) {
								constAddition += global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(storageCapacity, resourceType));
							}
							
						}
						else {
							// Looks up the same mapItems definition again so it can be cast as a
							// safe box.
							object safeBoxItemDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", name}));
							if (( safeBoxItemDef == null )) {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:145: characters 34-76)");
							}
							
							object safeBoxDef = global::evtedor.CastTools.as_SafeBoxDef(safeBoxItemDef);
							if (( safeBoxDef != default(object) )) {
								// Same capacity read as the headquarters branch, taken from the
								// safe-box definition's level.
								object storageCapacity1 = global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(safeBoxDef, "levels", 609205871, true)) ).__get(global::haxe.lang.Runtime.toInt(level)), "capacity", 1136329018, true);
								if (global::haxe.root.Reflect.hasField(storageCapacity1, resourceType)) {
									constAddition += global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(storageCapacity1, resourceType));
								}
								
							}
							
						}
						
					}
					
				}
				
				// Perk key is "Building", "Store", "_" and the resource type joined together, so a
				// resource named wood gives "BuildingStore_wood".
				double mul = perkProvider.getValue(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Building", "Store"), "_"), resourceType));
				// The hero multiplier starts at 1, so mul is 1 plus the perk value when no hero
				// skill changes it.
				mul += this.getHeroesResourceIncreaseMultiplier(resourceType);
				// Example: base 1000, buildings add 200, perk value 0.1 and hero multiplier 1 give
				// mul 1.1. The result is 200 + (int)(800 × 1.1) = 200 + 880 = 1080. The cast
				// truncates toward zero.
				return (constAddition + ((int) ((((double) ((baseLimit - constAddition)) ) * mul)) ));
			}
			
			return baseLimit;
		}
		
		
		/// <summary>
		/// Amount of a resource protected by the safe box. It covers the stored amount up to the
		/// safe box's capacity, plus a protection percentage of anything above it. Returns 0 when
		/// self.levels has no safeBox entry.
		/// </summary>
		public   virtual int getSafeResources(string resourceType){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object levelsData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "levels", 609205871, true)) : (default(object)) );
			if (( ( (( levelsData != null )) ? (global::haxe.root.Reflect.field(levelsData, "safeBox")) : (default(object)) ) == default(object) )) {
				return 0;
			}
			
			// Reads the safe-box level again, this time as an integer index into the safeBox
			// definition's levels.
			object ownData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object ownLevels = ( (( ownData != null )) ? (global::haxe.lang.Runtime.getField(ownData, "levels", 609205871, true)) : (default(object)) );
			object safeBoxValue = ( (( ownLevels != null )) ? (global::haxe.root.Reflect.field(ownLevels, "safeBox")) : (default(object)) );
			int safeBoxLevelId = 0;
			if (( safeBoxValue != default(object) )) {
				safeBoxLevelId = global::haxe.lang.Runtime.toInt(safeBoxValue);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:165: characters 28-90)");
			}
			
			// The safeBox definition must exist once the player has a level for it; a missing one
			// throws.
			object safeBoxDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "safeBox"}));
			if (( safeBoxDef == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:166: characters 26-82)");
			}
			
			// A level index outside the definition's levels array is not checked here.
			object safeBoxLevel = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.as_SafeBoxDef(safeBoxDef), "levels", 609205871, true)) ).__get(safeBoxLevelId);
			// A capacity that does not list this resource counts as 0, so everything stored falls
			// into the percentage part.
			object safeBoxLimit1 = ( global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(safeBoxLevel, "capacity", 1136329018, true), resourceType) ? (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(safeBoxLevel, "capacity", 1136329018, true), resourceType)) : (((object) (default(int)) )) );
			object playerSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( playerSelf != null )) ? (global::haxe.lang.Runtime.getField(playerSelf, "player", 934865761, true)) : (default(object)) );
			object resourcesData = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "resources", 967890917, true)) : (default(object)) );
			object value = ( (( resourcesData != null )) ? (global::haxe.root.Reflect.field(resourcesData, resourceType)) : (default(object)) );
			int resource = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			// Example: capacity 500, 800 stored, protection 20 gives 500 + (300 × 20) / 100 = 560.
			// Integer division drops any remainder.
			if ((resource > global::haxe.lang.Runtime.toInt(safeBoxLimit1))) {
				return global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(safeBoxLimit1, ((object) ((((resource - global::haxe.lang.Runtime.toInt(safeBoxLimit1)) * ((int) (global::haxe.lang.Runtime.getField_f(safeBoxLevel, "protection", 1684155417, true)) )) / 100)) )));
			}
			
			// When the stored amount is at or below capacity, the capacity itself is returned: 400
			// stored against capacity 500 returns 500.
			return global::haxe.lang.Runtime.toInt(safeBoxLimit1);
		}
		
		
		/// <summary>
		/// Production rate: the stored base rate in self.resourcesRate, multiplied by the sum of
		/// the "BuildingProduce_" perk value and the hero multiplier, then truncated. Missing, zero
		/// or negative rates are returned as they are.
		/// </summary>
		public   virtual int getResourceRate(string resourceType){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object ratesData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "resourcesRate", 162049381, true)) : (default(object)) );
			object value = ( (( ratesData != null )) ? (global::haxe.root.Reflect.field(ratesData, resourceType)) : (default(object)) );
			int resourceRate = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			if ((resourceRate > 0)) {
				global::evtedor.modules.perks.SelfPerkProvider perkProvider = new global::evtedor.modules.perks.SelfPerkProvider(this.context.modules.perks.queries.storage, this.context.modules.perks.queries.defs, this.context.modules.perks.queries.idsProvider);
				double mul = perkProvider.getValue(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Building", "Produce"), "_"), resourceType));
				mul += this.getHeroesResourceIncreaseMultiplier(resourceType);
				// Example: base rate 100, perk value 0.2 and hero multiplier 1 give (int)(100 ×
				// 1.2) = 120.
				resourceRate = ((int) ((((double) (resourceRate) ) * mul)) );
			}
			
			return resourceRate;
		}
		
		
		/// <summary>
		/// Creates the stat record for one change. A null levelProvider falls back to this module,
		/// which answers getCurrentLevel through the cached provider. The stat also receives
		/// storage, this module, the subscriptions module and the current command time.
		/// </summary>
		public   virtual object createResourceChangeStat(global::evtedor.ResourceChangeReason reason, global::evtedor.modules.player.CurrentLevelProvider levelProvider){
			global::evtedor.modules.player.CurrentLevelProvider statLevelProvider = ((( levelProvider != default(global::evtedor.modules.player.CurrentLevelProvider) )) ? (levelProvider) : (((global::evtedor.modules.player.CurrentLevelProvider) (this) )));
			return global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_._new(this.context.storage, statLevelProvider, reason, ((global::evtedor.modules.PlayerModule) (this) ), this.context.modules.subscriptions, this.context.modules.commandTimeProvider.time);
		}
		
		
		/// <summary>
		/// Spends a set of resources. If some are short and spendReal is true, the shortfall is
		/// priced by resourceExchange under "default" and paid from "real" first, with one purchase
		/// stat per bought resource. Then the full requested amounts are removed. A null spendReal
		/// counts as false, so any shortage throws.
		/// </summary>
		public   virtual void spendResources(object resources, global::evtedor.ResourceChangeReason reason, object spendReal, string clanwarId){
			// The main stat is created before any change; the final removal is recorded on it.
			object stat = this.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider));
			object missingResources = this.haveResources(resources);
			if ((missingResources != default(object))) {
				if ((!global::haxe.lang.Runtime.toBool(( (( spendReal == default(object) )) ? (((object) (false) )) : (spendReal) )))) {
					// The thrown message ends with the shortfall map converted to text.
					throw global::haxe.lang.HaxeException.wrap(("Недостаточно ресурсов: " + global::haxe.root.Std.@string(missingResources)));
				}
				
				// Only the missing amounts are priced, not the whole request.
				object realCost = this.context.modules.resourceExchange.getResourcesCost(missingResources, "default");
				int totalCost = ((int) (global::haxe.lang.Runtime.getField_f(realCost, "total", 338842564, true)) );
				// removeResource returns what it could actually take, so a smaller value means the
				// player did not hold enough real.
				if ((this.removeResource("real", totalCost) < totalCost)) {
					throw global::haxe.lang.HaxeException.wrap("Недостаточно реала для докупки ресурсов");
				}
				
				{
					int keyIndex = 0;
					// One purchase stat per resource in perResource. Each records the real spent
					// and the missing amount received, and is tagged with the clan war id when one
					// is given.
					global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(realCost, "perResource", 444797643, true))) );
					while ((keyIndex < keys.length)) {
						string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
						 ++keyIndex;
						object statPurchase = this.createResourceChangeStat(global::evtedor.ResourceChangeReason.PurchaseByGold(resource), default(global::evtedor.modules.player.CurrentLevelProvider));
						if (( clanwarId != default(string) )) {
							global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.setClanWarId(statPurchase, clanwarId);
						}
						
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendResource(statPurchase, "real", global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(realCost, "perResource", 444797643, true), resource)));
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveResource(statPurchase, resource, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (missingResources) ), resource)));
					}
					
				}
				
			}
			
			// Removes the full requested amounts. removeResource clamps each balance at zero, so a
			// resource that was short ends at 0 rather than negative. trackSpent is null here, so
			// the stat records the requested amounts.
			this.doRemoveResources(resources, stat, default(object));
			// The clan war id is set on the main stat only after the removal has been recorded on
			// it.
			if (( clanwarId != default(string) )) {
				global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.setClanWarId(stat, clanwarId);
			}
			
		}
		
		
		/// <summary>
		/// Returns null when every listed amount is covered; otherwise a new object holding only
		/// the shortfalls. Example: asking for 100 with 60 held yields 40 for that resource, while
		/// asking for 50 with 60 held adds nothing. An empty request returns null.
		/// </summary>
		public   virtual object haveResources(object resources){
			object result = default(object);
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources)) );
				while ((keyIndex < keys.length)) {
					string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object value = global::haxe.root.Reflect.field(((object) (resources) ), resource);
					object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
					object resourcesData = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "resources", 967890917, true)) : (default(object)) );
					object current = ( (( resourcesData != null )) ? (global::haxe.root.Reflect.field(resourcesData, resource)) : (default(object)) );
					// Need is requested minus held; a resource not held at all counts as 0.
					int need = (global::haxe.lang.Runtime.toInt(value) - ( (( current != null )) ? (global::haxe.lang.Runtime.toInt(current)) : (default(int)) ));
					if ((need > 0)) {
						if (( result == default(object) )) {
							result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						}
						
						global::haxe.root.Reflect.setField(result, resource, ((object) (need) ));
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Uses trackSpent true, so the stat records what was actually taken, which is less than
		/// requested when a balance runs out.
		/// </summary>
		public   virtual void removeResources(object resources, global::evtedor.ResourceChangeReason reason){
			this.doRemoveResources(resources, this.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider)), ((object) (true) ));
		}
		
		
		/// <summary>
		/// Removes each listed resource through removeResource and records it on the given stat.
		/// When trackSpentAmount is true the stat gets the amount really removed, otherwise the
		/// requested amount. A null trackSpentAmount counts as false.
		/// </summary>
		public   virtual void doRemoveResources(object resources, object stat, object trackSpentAmount){
			object trackSpent = ( (( trackSpentAmount == default(object) )) ? (((object) (false) )) : (trackSpentAmount) );
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources)) );
				while ((keyIndex < keys.length)) {
					string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					int removed = this.removeResource(resource, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), resource)));
					global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendResource(stat, resource, ( (global::haxe.lang.Runtime.toBool(trackSpent)) ? (removed) : (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), resource))) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Subtracts an amount and returns what was really removed. Example: 30 held and 50
		/// requested stores 0 and returns 30.
		/// </summary>
		public   virtual int removeResource(string resourceName, int amount){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object resourcesData = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "resources", 967890917, true)) : (default(object)) );
			object value = ( (( resourcesData != null )) ? (global::haxe.root.Reflect.field(resourcesData, resourceName)) : (default(object)) );
			int resource = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			// A negative result is clamped to zero; the method never stores a negative balance.
			int newResource = (resource - amount);
			if ((newResource < 0)) {
				newResource = 0;
			}
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "resources", resourceName}), ((object) (newResource) ));
			// The SpendResource event carries the requested amount even when less was removed. For
			// "real", logRealSpent also receives the requested amount.
			this.context.modules.commandEvents.events.push(global::evtedor.Event.SpendResource(resourceName, amount));
			if (( resourceName == "real" )) {
				this.logRealSpent(amount);
			}
			
			return (resource - newResource);
		}
		
		
		/// <summary>
		/// Adds the amount to the running total at self.realSpent, treating a missing total as 0.
		/// </summary>
		public   virtual void logRealSpent(int amount){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object realSpent = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "realSpent", 86757168, true)) : (default(object)) );
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "realSpent"}), ((object) ((( ((realSpent != null)) ? (((int) (global::haxe.lang.Runtime.toInt(realSpent)) )) : (((int) (default(int)) )) ) + amount)) ));
		}
		
		
		/// <summary>
		/// Adds each listed resource through addResource. One shared stat records the amount
		/// actually added, which is less than requested when a limit cuts it.
		/// </summary>
		public   virtual void addResources(object resources, global::evtedor.ResourceChangeReason source){
			object stat = this.createResourceChangeStat(source, default(global::evtedor.modules.player.CurrentLevelProvider));
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources)) );
				while ((keyIndex < keys.length)) {
					string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveResource(stat, resource, this.addResource(resource, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), resource)), source));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the part that did not fit. Example: adding 300 with room for 200 records 200 and
		/// returns 100.
		/// </summary>
		public   virtual int addOneResource(string resourceName, int amount, global::evtedor.ResourceChangeReason source){
			object stat = this.createResourceChangeStat(source, default(global::evtedor.modules.player.CurrentLevelProvider));
			int added = this.addResource(resourceName, amount, source);
			global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveResource(stat, resourceName, added);
			return (amount - added);
		}
		
		
		/// <summary>
		/// Adds to one resource, capped at getResourceLimit except for "real", which has no cap
		/// here. Returns the increase actually applied, never negative.
		/// </summary>
		public   virtual int addResource(string resourceName, int amount, global::evtedor.ResourceChangeReason source){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object resourcesData = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "resources", 967890917, true)) : (default(object)) );
			object value = ( (( resourcesData != null )) ? (global::haxe.root.Reflect.field(resourcesData, resourceName)) : (default(object)) );
			int prevResource = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
			int newResource = (prevResource + amount);
			if (( resourceName != "real" )) {
				int limit = this.getResourceLimit(resourceName);
				// If the balance already exceeds the limit, the cap lowers it, which makes the
				// change negative; that case is handled below.
				if ((newResource > limit)) {
					newResource = limit;
				}
				
			}
			
			// The new balance is written before events are pushed, even when it is lower than
			// before.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "resources", resourceName}), ((object) (newResource) ));
			bool addEvent = true;
			// A ClanReward gets one GainResource event with the requested amount, whether or not
			// it fit, and the usual event below is suppressed. Any other reason gets an event only
			// for a positive actual gain.
			if (( source._hx_index == global::evtedor.ResourceChangeReason.ClanReward._hx_index )) {
				this.context.modules.commandEvents.events.push(global::evtedor.Event.GainResource(resourceName, amount, source));
				addEvent = false;
			}
			else {
				addEvent = true;
			}
			
			int more = (newResource - prevResource);
			if (((more > 0) && addEvent)) {
				this.context.modules.commandEvents.events.push(global::evtedor.Event.GainResource(resourceName, more, source));
			}
			else if ((more < 0)) {
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), (((("Tried to add resource " + resourceName) + " (") + global::haxe.lang.Runtime.toString(amount)) + ") when we already have more than storage capacity (cheat?)."), ((double) (0) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"addResource", "rambo.modules.PlayerModule", "PlayerModule.hx"}, new int[]{1981972957}, new double[]{((double) (317) )})) ));
				more = 0;
			}
			
			return more;
		}
		
		
		/// <summary>
		/// Adds each listed reputation type, capped by getReputationLimit. It pushes a
		/// GainReputation event with the increase actually applied and records the requested amount
		/// on the stat.
		/// </summary>
		public   virtual void addReputation(object reputation, global::evtedor.ResourceChangeReason reason){
			object stat = this.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider));
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reputation)) );
				while ((keyIndex < keys.length)) {
					string type = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object reputationData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "reputation", 1779036217, true)) : (default(object)) );
					object value = ( (( reputationData != null )) ? (global::haxe.root.Reflect.field(reputationData, type)) : (default(object)) );
					int prevRep = ( (( value != null )) ? (global::haxe.lang.Runtime.toInt(value)) : (default(int)) );
					// A missing stored value counts as 0 before the addition.
					int newRep = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(((object) (prevRep) ), global::haxe.root.Reflect.field(((object) (reputation) ), type)));
					// The limit is recomputed for each type and throws if the headquarters level
					// or definition is missing.
					int limit = this.getReputationLimit(type);
					if ((newRep > limit)) {
						newRep = limit;
					}
					
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "reputation", type}), ((object) (newRep) ));
					// The event carries newRep - prevRep, which is 0 when the balance was already
					// at the cap.
					this.context.modules.commandEvents.events.push(global::evtedor.Event.GainReputation(type, (newRep - prevRep)));
					global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat, type, "reputation", global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (reputation) ), type)));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reputation cap for one type. It is the reputationLimits value at the player's
		/// headquarters level, plus the black market's value at its level when the player owns one.
		/// Throws if the headquarters level, or a needed definition, is missing.
		/// </summary>
		public   virtual int getReputationLimit(string type){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object levelsData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "levels", 609205871, true)) : (default(object)) );
			object headquartersValue = ( (( levelsData != null )) ? (global::haxe.root.Reflect.field(levelsData, "headquarters")) : (default(object)) );
			int headquartersLevelId = 0;
			if (( headquartersValue != default(object) )) {
				headquartersLevelId = global::haxe.lang.Runtime.toInt(headquartersValue);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:342: characters 33-100)");
			}
			
			object headquartersDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "headquarters"}));
			if (( headquartersDef == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:343: characters 28-89)");
			}
			
			object limit = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.as_HeadquartersDef(headquartersDef), "levels", 609205871, true)) ).__get(headquartersLevelId), "reputationLimits", 418646513, true), type);
			object ownData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object ownLevels = ( (( ownData != null )) ? (global::haxe.lang.Runtime.getField(ownData, "levels", 609205871, true)) : (default(object)) );
			object blackMarketLevel = ( (( ownLevels != null )) ? (global::haxe.root.Reflect.field(ownLevels, "blackMarket")) : (default(object)) );
			if (( blackMarketLevel != default(object) )) {
				object blackMarketDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "blackMarket"}));
				if (( blackMarketDef == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:347: characters 31-91)");
				}
				
				// Example: a headquarters limit of 500 and a black-market limit of 200 give a cap
				// of 700.
				limit = global::haxe.lang.Runtime.toInt(limit) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.as_BlackMarketDef(blackMarketDef), "levels", 609205871, true)) ).__get(global::haxe.lang.Runtime.toInt(blackMarketLevel)), "reputationLimits", 418646513, true), type));
			}
			
			return global::haxe.lang.Runtime.toInt(limit);
		}
		
		
		/// <summary>
		/// Deducts reputation type by type. A shortfall throws unless spendReal is true; in that
		/// case the missing amount is bought with real and the entry is deleted. An exact zero also
		/// deletes the entry instead of storing 0; any other remainder is stored.
		/// </summary>
		public   virtual void spendReputation(object reputationCost, global::evtedor.ResourceChangeReason reason, bool spendReal){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object reputationData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "reputation", 1779036217, true)) : (default(object)) );
			object reputation = ( (( reputationData != null )) ? (reputationData) : (default(object)) );
			object stat = this.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider));
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reputationCost)) );
				while ((keyIndex < keys.length)) {
					string type = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object need = ((object) (global::haxe.root.Reflect.field(((object) (reputationCost) ), type)) );
					// A missing reputation map or type counts as 0 held. Example: 30 held and 50
					// needed gives -20, so 20 is bought.
					int newRep = global::haxe.lang.Runtime.toInt(( (( reputation != default(object) ) && global::haxe.root.Reflect.hasField(((object) (reputation) ), type)) ? (global::haxe.root.Reflect.field(((object) (reputation) ), type)) : (((object) (0) )) )) - global::haxe.lang.Runtime.toInt(need);
					if ((newRep < 0)) {
						if ((!spendReal)) {
							throw global::haxe.lang.HaxeException.wrap((("Недостаточно репутации " + type) + " для покупки"));
						}
						
						// The pricing key keeps "force" and maps every other type to "loyality",
						// with the deficit as the amount.
						object cost = this.context.modules.resourceExchange.getResourcesCost(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(( (( type == "force" )) ? ("force") : ("loyality") ), ((object) (-(newRep)) )), "default");
						int totalCost = ((int) (global::haxe.lang.Runtime.getField_f(cost, "total", 338842564, true)) );
						// Same real check as spendResources: if less real could be taken than the
						// price, this throws.
						if ((this.removeResource("real", totalCost) < totalCost)) {
							throw global::haxe.lang.HaxeException.wrap("Недостаточно реала для докупки ресурсов");
						}
						
						object statPurchase = this.createResourceChangeStat(global::evtedor.ResourceChangeReason.PurchaseByGold(type), default(global::evtedor.modules.player.CurrentLevelProvider));
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendResource(statPurchase, "real", totalCost);
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(statPurchase, type, "reputation", -(newRep));
						// After the deficit is bought the balance is exactly zero, so the entry is
						// removed.
						this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "reputation", type}));
					}
					else if ((newRep == 0)) {
						this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "reputation", type}));
					}
					else {
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "reputation", type}), ((object) (newRep) ));
					}
					
					// The main stat records the full requested amount for every type, whether it
					// was bought or not.
					if (( stat != default(object) )) {
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, type, "reputation", global::haxe.lang.Runtime.toInt(need));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds experience with no cap and records it on a new stat. When the level derived from
		/// the total changes, it sets the base level on the global map, calls each levelChanged
		/// listener with the new level and, for a clan member, queues an updateClanMemberLevel
		/// server command.
		/// </summary>
		public   virtual void addExp(int amount, global::evtedor.ResourceChangeReason reason){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object expValue = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "exp", 5049501, true)) : (default(object)) );
			int prevExp = ( (( expValue != null )) ? (global::haxe.lang.Runtime.toInt(expValue)) : (default(int)) );
			int newExp = (prevExp + amount);
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}), ((object) (newExp) ));
			global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(this.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider)), "exp", "experience", amount);
			int prevLevel = this.getLevel(prevExp);
			int newLevel = this.getLevel(newExp);
			// Levels are compared, not experience, so a gain inside one level triggers nothing. A
			// gain across several levels fires the listeners once, with the final level.
			if ((newLevel != prevLevel)) {
				this.context.modules.globalMap.setOwnBaseLevel(newLevel);
				{
					int listenerIndex = 0;
					global::haxe.root.Array<object> listeners = ((global::haxe.root.Array<object>) (this.levelChanged) );
					while ((listenerIndex < listeners.length)) {
						object listener = listeners[listenerIndex];
						 ++listenerIndex;
						((global::haxe.lang.Function) (listener) ).__hx_invoke1_o(((double) (newLevel) ), ((object) (global::haxe.lang.Runtime.undefined) ));
					}
					
				}
				
				object ownData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				// A server command is queued in the transaction's change list only when
				// self.clanId is present.
				if (( ( (( ownData != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ownData, "clanId", 84724049, true))) : (default(string)) ) != default(string) )) {
					this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("updateClanMemberLevel", new global::haxe.root.Array<object>(new object[]{})));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Changes the rating by delta, clamping at zero. The tournament gets the raw delta, while
		/// the event gets the change actually applied and the new value. Example: a rating of 10
		/// with delta -25 stores 0, passes -25 to the tournament and reports -10.
		/// </summary>
		public   virtual void changeRating(int delta){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object ratingValue = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "rating", 998913053, true)) : (default(object)) );
			int prevRating = ( (( ratingValue != null )) ? (global::haxe.lang.Runtime.toInt(ratingValue)) : (default(int)) );
			int newRating = (prevRating + delta);
			if ((newRating < 0)) {
				newRating = 0;
			}
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "rating"}), ((object) (newRating) ));
			this.context.modules.tournament.applyScore(delta);
			this.context.modules.commandEvents.events.push(global::evtedor.Event.ChangeRating((newRating - prevRating), newRating));
		}
		
		
		/// <summary>
		/// Picks a reward or a loss from spawnSettings, using its "hard" or "normal" field, and
		/// applies it through changeNpcRating. A loss is negated before it is applied.
		/// </summary>
		public   virtual void modifyNpcRating(bool victory, bool hard){
			if (victory) {
				object reward = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"spawnSettings", "victoryNpcRatingReward"}));
				this.changeNpcRating(( (( hard )) ? (((int) (global::haxe.lang.Runtime.getField_f(reward, "hard", 1158164203, true)) )) : (((int) (global::haxe.lang.Runtime.getField_f(reward, "normal", 812216871, true)) )) ));
			}
			else {
				object loss = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"spawnSettings", "defeatNpcRatingLoss"}));
				this.changeNpcRating(-(( (( hard )) ? (((int) (global::haxe.lang.Runtime.getField_f(loss, "hard", 1158164203, true)) )) : (((int) (global::haxe.lang.Runtime.getField_f(loss, "normal", 812216871, true)) )) )));
			}
			
		}
		
		
		/// <summary>
		/// Applies a change to npcRating, clamped between 0 and spawnSettings.maximumNpcRating. The
		/// upper bound is read and checked only when the result is not negative.
		/// </summary>
		public   virtual void changeNpcRating(int change){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object npcRatingValue = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "npcRating", 783851742, true)) : (default(object)) );
			int prevNpcRating = ( (( npcRatingValue != null )) ? (global::haxe.lang.Runtime.toInt(npcRatingValue)) : (default(int)) );
			int newNpcRating = (prevNpcRating + change);
			if ((newNpcRating < 0)) {
				newNpcRating = 0;
			}
			else {
				int maxNpcRating = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"spawnSettings", "maximumNpcRating"})));
				if ((newNpcRating > maxNpcRating)) {
					newNpcRating = maxNpcRating;
				}
				
			}
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "npcRating"}), ((object) (newNpcRating) ));
			// Compares the new rating with the maxNpcRating of the NPC pack for the previous
			// rating. Going past that bound clears the hard NPC map through the global map module.
			if ((newNpcRating > ((int) (global::haxe.lang.Runtime.getField_f(this.context.modules.globalMap.getNpcPack(prevNpcRating), "maxNpcRating", 1178337690, true)) ))) {
				this.context.modules.globalMap.unsetNpcMapHard();
			}
			
		}
		
		
		/// <summary>
		/// Turns donation experience into a level index over clanDonateLevels, whose entries hold
		/// ascending exp thresholds. Past the last threshold, levels keep rising by the gap between
		/// the last two thresholds. That branch needs at least two entries, and exp below the first
		/// threshold throws.
		/// </summary>
		public   virtual int clanDonateExpToLevel(int exp){
			object def = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clanDonateLevels"}));
			global::haxe.root.Array<object> clanDonateLevels = ((global::haxe.root.Array<object>) (def) );
			if ((exp >= ((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevels[(clanDonateLevels.length - 1)], "exp", 5049501, true)) ))) {
				// Example: thresholds [0, 100, 250] and exp 400 give 2 + floor((400 - 250) / (250
				// - 100)) = 2 + 1 = 3.
				return (clanDonateLevels.length - 1 + ((int) (global::System.Math.Floor(((double) ((exp - ((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevels[(clanDonateLevels.length - 1)], "exp", 5049501, true)) ))) / ((double) ((((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevels[(clanDonateLevels.length - 1)], "exp", 5049501, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevels[(clanDonateLevels.length - 2)], "exp", 5049501, true)) ))) ) ))) ));
			}
			
			// Scans down from the second-to-last entry, since the last one was handled above, and
			// returns the first index whose threshold exp reaches. With the same thresholds, exp
			// 120 returns 1.
			int i = (clanDonateLevels.length - 1);
			while ((true)) {
				i = (i - 1);
				if ((i < 0)) {
					break;
				}
				
				if ((exp >= ((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevels[i], "exp", 5049501, true)) ))) {
					return i;
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap("bad clan donate levels");
		}
		
		
		/// <summary>
		/// Definition of the next donation level. Missing clanDonateExp counts as 0.
		/// </summary>
		public   virtual object getClanDonateNextLevelDef(){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object donateExp = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "clanDonateExp", 868347832, true)) : (default(object)) );
			int clanDonateLevelId = ( this.clanDonateExpToLevel(((int) (( (( donateExp != null )) ? (global::haxe.lang.Runtime.toInt(donateExp)) : (default(int)) )) )) + 1 );
			object def = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clanDonateLevels"}));
			global::haxe.root.Array<object> clanDonateLevels = ((global::haxe.root.Array<object>) (def) );
			// Clamped to the last entry, so a player at or past the end of the table keeps getting
			// the last definition.
			if ((clanDonateLevelId >= clanDonateLevels.length)) {
				clanDonateLevelId = (clanDonateLevels.length - 1);
			}
			
			return clanDonateLevels[clanDonateLevelId];
		}
		
		
		/// <summary>
		/// Highest clanDonateLevels entry whose exp threshold is reached, scanning from the end.
		/// Unlike clanDonateExpToLevel it never extrapolates past the table, and it throws when exp
		/// is below every threshold.
		/// </summary>
		public   virtual object clanDonateExpToLevelDef(int exp){
			object def = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clanDonateLevels"}));
			global::haxe.root.Array<object> clanDonateLevels = ((global::haxe.root.Array<object>) (def) );
			int i = clanDonateLevels.length;
			while ((true)) {
				i = (i - 1);
				if ((i < 0)) {
					break;
				}
				
				object clanDonateLevel = clanDonateLevels[i];
				if ((exp >= ((int) (global::haxe.lang.Runtime.getField_f(clanDonateLevel, "exp", 5049501, true)) ))) {
					return clanDonateLevel;
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap("bad clan donate levels settings");
		}
		
		
		/// <summary>
		/// Converts donated resources to experience using the resourceToExpExchange rates of the
		/// player's current donation level, then rounds the sum. Example: 100 of one resource at
		/// rate 0.5 plus 30 of another at rate 0.1 gives 50 + 3 = 53.
		/// </summary>
		public   virtual int clanDonateResourcesToExp(object resources){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object donateExp = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "clanDonateExp", 868347832, true)) : (default(object)) );
			object rateExchange = global::haxe.lang.Runtime.getField(this.clanDonateExpToLevelDef(((int) (( (( donateExp != null )) ? (global::haxe.lang.Runtime.toInt(donateExp)) : (default(int)) )) )), "resourceToExpExchange", 1754069111, true);
			double exp = ((double) (0) );
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources)) );
				while ((keyIndex < keys.length)) {
					string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					exp += (global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(((object) (resources) ), resource)) * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(((object) (rateExchange) ), resource)));
				}
				
			}
			
			return ((int) (global::haxe.root.Math.round(exp)) );
		}
		
		
		/// <summary>
		/// Resets the donation limit once time reaches the stored self.clanDonateTime plus the
		/// clan.clanDonateCooldown definition. A missing donate time counts as 0, so any time at or
		/// past the cooldown resets.
		/// </summary>
		public   virtual void tryResetClanDonateResourcesLimit(double time){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object donateTime = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "clanDonateTime", 533635218, true)) : (default(object)) );
			double clanDonateLimitResetTime = ( (((double) ((( (( donateTime != null )) ? (global::haxe.lang.Runtime.toDouble(donateTime)) : (default(double)) )) + global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "clanDonateCooldown"}))))) ));
			if ((time >= clanDonateLimitResetTime)) {
				this.resetClanDonateResourcesLimit();
			}
			
		}
		
		
		/// <summary>
		/// Paid early reset. The real cost is clanDonateLimitResetCost indexed by the number of
		/// resets so far, and it stays on the last entry once that count passes the table. Example:
		/// costs [10, 20, 50] with 5 earlier resets cost 50.
		/// </summary>
		public   virtual void resetClanDonateResourcesLimitForReal(){
			int resetCount = 0;
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object resets = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "clanDonateLimitResets", 782726010, true)) : (default(object)) );
			if ((resets != default(object))) {
				resetCount = global::haxe.lang.Runtime.toInt(resets);
			}
			
			global::haxe.root.Array<object> costs = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "clanDonateLimitResetCost"}))) );
			// spendReal is false, so a lack of real throws here, before the donated totals are
			// cleared or the count is raised.
			this.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (global::haxe.lang.Runtime.toInt(costs[(( (resetCount >= costs.length) )) ? (costs.length - 1) : (resetCount)])) )), global::evtedor.ResourceChangeReason.ClanLimitSkip, ((object) (false) ), ((string) (default(string)) ));
			// Clears the donated totals but keeps clanDonateTime, so the timed reset still runs on
			// its own schedule. The reset count goes up by one.
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanDonateResources"}));
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanDonateLimitResets"}), ((object) ((resetCount + 1)) ));
		}
		
		
		/// <summary>
		/// Timed reset: removes the donated totals, the donate time and the paid-reset count, so
		/// the next paid reset starts again at the first cost.
		/// </summary>
		public   virtual void resetClanDonateResourcesLimit(){
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanDonateResources"}));
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanDonateTime"}));
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanDonateLimitResets"}));
		}
		
		
		/// <summary>
		/// Moves dock resources into the player's storage as far as capacity allows and leaves the
		/// overflow in the dock. When no dock entry exists, nothing happens.
		/// </summary>
		public   virtual void collectDockResources(){
			global::evtedor.modules.PlayerModule self = ((global::evtedor.modules.PlayerModule) (this) );
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object dockResources = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "dockResources", 1373166194, true)) : (default(object)) );
			if ((dockResources != default(object))) {
				// "real" is not limited by storage capacity in addResourcesGetOverhead, so it
				// always leaves the dock in full.
				self.setDockResources(self.addResourcesGetOverhead(dockResources, global::evtedor.ResourceChangeReason.DockResources));
			}
			
		}
		
		
		/// <summary>
		/// Keeps the multiplier's share of each dock resource, truncated, and returns the rest, the
		/// dock's loss. The caller passes the share a player keeps, so tmpPlundered, the kept share,
		/// is stored as the new dock contents. A resource missing from the multiplier gives NaN.
		/// </summary>
		public   virtual object applyDockPlundering(object resRemoveMultiplier){
			global::evtedor.modules.PlayerModule self = ((global::evtedor.modules.PlayerModule) (this) );
			object overhead = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object dockResources = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "dockResources", 1373166194, true)) : (default(object)) );
			if ((dockResources != default(object))) {
				object tmpPlundered = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				{
					int keyIndex = 0;
					global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(dockResources)) );
					while ((keyIndex < keys.length)) {
						string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
						 ++keyIndex;
						// Example: 150 in the dock with a multiplier entry of 0.4 gives removed =
						// (int)60.0 = 60 and left = 90.
						int removed = ((int) ((global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(((object) (dockResources) ), resource)) * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resRemoveMultiplier, resource)))) );
						// Only positive amounts enter tmpPlundered, and only positive remainders
						// enter overhead, so zero entries appear in neither.
						if ((removed > 0)) {
							global::haxe.root.Reflect.setField(tmpPlundered, resource, ((object) (removed) ));
						}
						
						int left = (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (dockResources) ), resource)) - removed);
						if ((left > 0)) {
							global::haxe.root.Reflect.setField(overhead, resource, ((object) (left) ));
						}
						
					}
					
				}
				
				// The dock is overwritten with tmpPlundered, and setDockResources deletes the dock
				// entry if that is empty. With no dock stored, storage is untouched and an empty
				// object is returned.
				self.setDockResources(tmpPlundered);
			}
			
			return overhead;
		}
		
		
		/// <summary>
		/// Stores dock contents after ResourceTools.removeEmpty, or deletes self.dockResources when
		/// nothing is left, so this method never writes an empty dock object.
		/// </summary>
		public   virtual void setDockResources(object resources){
			resources = global::evtedor.ResourceTools.removeEmpty(resources);
			if ((global::haxe.root.Reflect.fields(((object) (resources) )).length > 0)) {
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "dockResources"}), resources);
			}
			else {
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "dockResources"}));
			}
			
		}
		
		
		/// <summary>
		/// Splits a reward into what fits and what does not. Each resource is capped by
		/// getRemainStorageCapacity, except "real", whose limit is the amount itself, so it always
		/// fits. The parts that fit go through addResources in one batch, and the returned object
		/// holds the excess. Example: 300 offered with room for 200 adds 200 and returns 100.
		/// </summary>
		public   virtual object addResourcesGetOverhead(object reward, global::evtedor.ResourceChangeReason reason){
			object overhead = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object toAdd = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reward)) );
				while ((keyIndex < keys.length)) {
					string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object amount = global::haxe.root.Reflect.field(((object) (reward) ), resource);
					object limit = ( (( ( resource == "real" ) )) ? ((object)amount) : (((object) (this.getRemainStorageCapacity(resource)) )) );
					// Math.Min then an int cast; a zero or negative result is not added.
					int toAddAmount = ((int) (global::System.Math.Min(global::haxe.lang.Runtime.toDouble(amount), global::haxe.lang.Runtime.toDouble(limit))) );
					if ((toAddAmount > 0)) {
						global::haxe.root.Reflect.setField(toAdd, resource, ((object) (toAddAmount) ));
					}
					
					// Overhead is recorded only where the offered amount is strictly greater than
					// the limit.
					if ((global::haxe.lang.Runtime.compare(amount, limit) > 0)) {
						global::haxe.root.Reflect.setField(overhead, resource, ((object) ((global::haxe.lang.Runtime.toInt(amount) - global::haxe.lang.Runtime.toInt(limit))) ));
					}
					
				}
				
			}
			
			// When nothing fits, addResources is skipped, and so no stat is created.
			if ((global::haxe.root.Reflect.fields(((object) (toAdd) )).length > 0)) {
				this.addResources(toAdd, reason);
			}
			
			return overhead;
		}
		
		
		/// <summary>
		/// Adds new resources on top of the current dock contents. Dock plus new resources are
		/// offered to storage together, and what does not fit becomes the new dock, each resource
		/// clamped to the dock capacity from playerQueries. Returns null when everything fit.
		/// Otherwise it returns an object with one key, "storageCapacity" or "dockCapacity",
		/// holding the whole overhead map.
		/// </summary>
		public   virtual object addResourcesAddOverheadToDock(object resources, global::evtedor.ResourceChangeReason reason){
			object overhead = default(object);
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object storedDock = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "dockResources", 1373166194, true)) : (default(object)) );
			// Passed through CopyObject.copyObjectDynamic before merging; a missing dock starts
			// from an empty object.
			object dockResources = global::evtedor.core.CopyObject.copyObjectDynamic(( (( storedDock != null )) ? (storedDock) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			dockResources = global::evtedor.ResourceTools.@add(dockResources, resources);
			// The whole merged amount, old dock included, is offered to storage in one call.
			object overheads = this.addResourcesGetOverhead(dockResources, reason);
			if ((global::haxe.root.Reflect.fields(((object) (overheads) )).length > 0)) {
				// Overhead is first reported as a storage-capacity overflow; the dock checks below
				// may replace it with the dockCapacity key.
				overhead = global::haxe.root._DynamicObject.DynamicObject_Impl_.make("storageCapacity", overheads);
			}
			
			// The old dock contents are replaced completely: they were already offered to storage
			// above, so only what storage could not take goes back into the dock.
			dockResources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Without a dock, the stored dock entry is left as it was and the overflow is only
			// reported.
			if (this.playerQueries.hasDock()) {
				object dockCapacity = this.playerQueries.getDockCapacity();
				{
					int keyIndex = 0;
					global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(overheads)) );
					while ((keyIndex < keys.length)) {
						string resource = global::haxe.lang.Runtime.toString(keys[keyIndex]);
						 ++keyIndex;
						// A resource the dock has no capacity for is left out of the new dock and
						// marks the overhead as a dock-capacity overflow.
						if ((!global::haxe.root.Reflect.hasField(((object) (dockCapacity) ), resource))) {
							overhead = global::haxe.root._DynamicObject.DynamicObject_Impl_.make("dockCapacity", overheads);
						}
						else {
							object limit = global::haxe.root.Reflect.field(((object) (overheads) ), resource);
							object storageLimit = global::haxe.root.Reflect.field(((object) (dockCapacity) ), resource);
							// Example: an overflow of 120 against a dock capacity of 100 puts 100
							// in the dock and reports dockCapacity. An overflow of 80 puts 80 in
							// the dock and leaves the key as it was.
							if ((global::haxe.lang.Runtime.compare(limit, storageLimit) > 0)) {
								global::haxe.root.Reflect.setField(dockResources, resource, storageLimit);
								overhead = global::haxe.root._DynamicObject.DynamicObject_Impl_.make("dockCapacity", overheads);
							}
							else {
								global::haxe.root.Reflect.setField(dockResources, resource, limit);
							}
							
						}
						
					}
					
				}
				
				this.setDockResources(dockResources);
			}
			
			return overhead;
		}
		
		
		/// <summary>
		/// "real" is always available. Any other resource is available only when
		/// self.resourceLimits has a non-null entry for it, even if that entry is 0.
		/// </summary>
		public   virtual bool isResourceAvailable(string resourceType){
			if (( resourceType != "real" )) {
				object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object limitsData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "resourceLimits", 404853830, true)) : (default(object)) );
				return ! (( ( (( limitsData != null )) ? (global::haxe.root.Reflect.field(limitsData, resourceType)) : (default(object)) ) == default(object) ));
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Stores the new name, then adds one to self.player.renamesCount, treating a missing count
		/// as 0.
		/// </summary>
		public   virtual void updateName(string name){
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "name"}), ((object) (name) ));
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object renames = ( (( playerData != null )) ? (global::haxe.lang.Runtime.getField(playerData, "renamesCount", 1199903066, true)) : (default(object)) );
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "renamesCount"}), ((object) (( (((renames != null)) ? (((int) (global::haxe.lang.Runtime.toInt(renames)) )) : (((int) (default(int)) )) ) + 1)) ));
		}
		
		
		/// <summary>
		/// Grants one reward definition in a fixed order: chests, hero ability cards, consumables,
		/// resources, heroes, hero parts, each part optional. Resources the player cannot hold are
		/// filtered out first by excludeUnavailableRewards. parameters supplies rewardReason,
		/// resourceChangeReason, resourcesToDock and time, and result gathers one entry per granted
		/// item.
		/// </summary>
		public   virtual void recieveRewardsFromRewardDef(object reward, object parameters, global::haxe.root.Array<object> result){
			global::evtedor.modules.PlayerModule self = ((global::evtedor.modules.PlayerModule) (this) );
			reward = self.excludeUnavailableRewards(reward);
			object chests = global::haxe.lang.Runtime.getField(reward, "chests", 974865042, true);
			if (( chests != default(object) )) {
				self.receiveChestsReward(chests, global::haxe.lang.Runtime.getField(parameters, "rewardReason", 1461738643, true), global::haxe.lang.Runtime.getField_f(parameters, "time", 1291635725, true));
			}
			
			global::haxe.root.Array<object> heroAbilities = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(reward, "heroAbilities", 2106764590, true)) );
			if (( heroAbilities != default(global::haxe.root.Array<object>) )) {
				self.receiveHeroAbilitiesReward(heroAbilities, ((global::evtedor.ResourceChangeReason) (global::haxe.lang.Runtime.getField(parameters, "resourceChangeReason", 2088529730, true)) ), result);
			}
			
			object consumables = global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true);
			if (( consumables != default(object) )) {
				self.receiveConsumablesReward(consumables, ((global::evtedor.ResourceChangeReason) (global::haxe.lang.Runtime.getField(parameters, "resourceChangeReason", 2088529730, true)) ), result);
			}
			
			object resources = global::haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
			if (( resources != default(object) )) {
				self.receiveResourcesReward(resources, ((global::evtedor.ResourceChangeReason) (global::haxe.lang.Runtime.getField(parameters, "resourceChangeReason", 2088529730, true)) ), global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(parameters, "resourcesToDock", 64690131, true)), result);
			}
			
			global::haxe.root.Array<object> heroes = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(reward, "heroes", 138740456, true)) );
			if (( heroes != default(global::haxe.root.Array<object>) )) {
				self.receiveHeroesReward(heroes, global::haxe.lang.Runtime.getField(parameters, "rewardReason", 1461738643, true), global::haxe.lang.Runtime.getField_f(parameters, "time", 1291635725, true), result);
			}
			
			object heroParts = global::haxe.lang.Runtime.getField(reward, "heroParts", 2041093830, true);
			if (( heroParts != default(object) )) {
				self.receiveHeroPartsReward(heroParts, global::haxe.lang.Runtime.getField(parameters, "rewardReason", 1461738643, true), global::haxe.lang.Runtime.getField_f(parameters, "time", 1291635725, true), result);
			}
			
		}
		
		
		/// <summary>
		/// Grants each entry in reward.additionalRewards whose requiredTierLevel the
		/// AdditionalRewardsModule reports as active at parameters.time. Entries go through
		/// recieveRewardsFromRewardDef only, so an additional reward's own additionalRewards list
		/// is not processed. Returns at once when the list is absent.
		/// </summary>
		public   virtual void recieveAdditionalRewards(object reward, object parameters, global::haxe.root.Array<object> result){
			global::haxe.root.Array<object> additionalRewards = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(reward, "additionalRewards", 328273917, true)) );
			if ((additionalRewards == default(global::haxe.root.Array<object>))) {
				return;
			}
			
			global::evtedor.modules.activated.AdditionalRewardsModule activator = this.context.modules.additionalRewardsModule;
			{
				int rewardIndex = 0;
				while ((rewardIndex < additionalRewards.length)) {
					object additional = additionalRewards[rewardIndex];
					 ++rewardIndex;
					if ((!activator.isActive(((int) (global::haxe.lang.Runtime.getField_f(additional, "requiredTierLevel", 704941987, true)) ), global::haxe.lang.Runtime.getField_f(parameters, "time", 1291635725, true)))) {
						continue;
					}
					
					this.recieveRewardsFromRewardDef(additional, parameters, result);
				}
				
			}
			
		}
		
		
		public   virtual global::haxe.root.Array<object> recieveRewards(object reward, object rewardReason, global::evtedor.ResourceChangeReason resourceChangeReason, bool resourcesToDock, double time){
			// Keys match the fields the receive methods read back: resourcesToDock, rewardReason,
			// resourceChangeReason and time.
			object parameters = new global::haxe.lang.DynamicObject(new int[]{64690131, 1461738643, 2088529730}, new object[]{((object) (resourcesToDock) ), ((object) (rewardReason) ), ((object) (resourceChangeReason) )}, new int[]{1291635725}, new double[]{((double) (time) )});
			global::haxe.root.Array<object> result = new global::haxe.root.Array<object>();
			this.recieveRewardsFromRewardDef(reward, parameters, result);
			// Additional rewards are granted after the main reward and append to the same result
			// list.
			this.recieveAdditionalRewards(reward, parameters, result);
			return result;
		}
		
		
		/// <summary>
		/// Passes the reward through CopyObject.copyObjectDynamic, then removes, from the resources
		/// of the object that returns, every resource isResourceAvailable rejects.
		/// </summary>
		public   virtual object excludeUnavailableRewards(object reward){
			object cloned = global::evtedor.core.CopyObject.copyObjectDynamic(reward);
			object resources = global::haxe.lang.Runtime.getField(cloned, "resources", 967890917, true);
			if (( resources != default(object) )) {
				this.excludeUnavailableResources(resources);
			}
			
			return cloned;
		}
		
		
		/// <summary>
		/// Deletes in place every field of resources that isResourceAvailable rejects. The field
		/// list is read once, before the loop starts.
		/// </summary>
		public   virtual void excludeUnavailableResources(object resources){
			global::haxe.root.Array<object> fields = ((global::haxe.root.Array<object>) (global::haxe.root.Reflect.fields(((object) (resources) ))) );
			int fieldIndex = 0;
			while ((fieldIndex < fields.length)) {
				string resource = global::haxe.lang.Runtime.toString(fields[fieldIndex]);
				 ++fieldIndex;
				if ((!this.isResourceAvailable(resource))) {
					global::haxe.root.Reflect.deleteField(((object) (resources) ), resource);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds each chest type with its count through the chests module, passing along the reward
		/// reason and time.
		/// </summary>
		public   virtual void receiveChestsReward(object chests, object rewardReason, double time){
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chests)) );
				while ((keyIndex < keys.length)) {
					string chestType = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					this.context.modules.chests.addChests(chestType, time, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (chests) ), chestType)), rewardReason);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// For each ability entry, pushes count result entries, each holding a card object with the
		/// defId and level, then adds all count cards in one call with a shared stat. A count of 0
		/// adds no result entries but still calls addHeroAbilityCardItems with 0.
		/// </summary>
		public   virtual void receiveHeroAbilitiesReward(global::haxe.root.Array<object> heroAbilities, global::evtedor.ResourceChangeReason resourceChangeReason, global::haxe.root.Array<object> result){
			// The stat comes from context.modules.player rather than from this instance directly.
			object stat = this.context.modules.player.createResourceChangeStat(resourceChangeReason, default(global::evtedor.modules.player.CurrentLevelProvider));
			{
				int abilityIndex = 0;
				while ((abilityIndex < heroAbilities.length)) {
					object heroAbility = heroAbilities[abilityIndex];
					 ++abilityIndex;
					{
						int cardIndex = 0;
						int count = ((int) (global::haxe.lang.Runtime.getField_f(heroAbility, "count", 1248019663, true)) );
						while ((cardIndex < count)) {
							cardIndex = (cardIndex + 1);
							object reward = default(object);
							object card = default(object);
							string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroAbility, "defId", 1461859584, true));
							int level = ((int) (global::haxe.lang.Runtime.getField_f(heroAbility, "level", 1919096196, true)) );
							card = new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{defId}, new int[]{1919096196}, new double[]{((double) (level) )});
							reward = new global::haxe.lang.DynamicObject(new int[]{693999296}, new object[]{card}, new int[]{}, new double[]{});
							result.push(reward);
						}
						
					}
					
					this.context.modules.heroAbilities.addHeroAbilityCardItems(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroAbility, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(heroAbility, "level", 1919096196, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(heroAbility, "count", 1248019663, true)) ), stat);
				}
				
			}
			
		}
		
		
		public   virtual void receiveConsumablesReward(object consumables, global::evtedor.ResourceChangeReason resourceChangeReason, global::haxe.root.Array<object> result){
			// Consumables are added before their result entries are built; each entry holds the id
			// and the requested count.
			this.context.modules.consumables.addConsumables(consumables, resourceChangeReason);
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables)) );
				while ((keyIndex < keys.length)) {
					string consumableId = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object reward = default(object);
					object consumable = default(object);
					object count = global::haxe.root.Reflect.field(consumables, consumableId);
					consumable = new global::haxe.lang.DynamicObject(new int[]{1248019663, 1461859584}, new object[]{count, consumableId}, new int[]{}, new double[]{});
					reward = new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{consumable}, new int[]{}, new double[]{});
					result.push(reward);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Pushes one result entry per resource, holding its id and the requested count, before
		/// adding anything, so result shows what the reward offered rather than what fit.
		/// </summary>
		public   virtual void receiveResourcesReward(object resources, global::evtedor.ResourceChangeReason resourceChangeReason, bool resourcesToDock, global::haxe.root.Array<object> result){
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources)) );
				while ((keyIndex < keys.length)) {
					string resourceId = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object reward = default(object);
					object resource = default(object);
					object count = global::haxe.root.Reflect.field(((object) (resources) ), resourceId);
					resource = new global::haxe.lang.DynamicObject(new int[]{1292432058, 1426264536}, new object[]{resourceId, ((object) (count) )}, new int[]{}, new double[]{});
					reward = new global::haxe.lang.DynamicObject(new int[]{110295551}, new object[]{resource}, new int[]{}, new double[]{});
					result.push(reward);
				}
				
			}
			
			// Resources go either through the dock route or straight to addResources, both through
			// context.modules.player.
			if (resourcesToDock) {
				this.context.modules.player.addResourcesAddOverheadToDock(resources, resourceChangeReason);
			}
			else {
				this.context.modules.player.addResources(resources, resourceChangeReason);
			}
			
		}
		
		
		/// <summary>
		/// Adds each hero by defId with its optional boost, and pushes a result entry holding the
		/// new hero id; addRewards reads these entries back.
		/// </summary>
		public   virtual void receiveHeroesReward(global::haxe.root.Array<object> heroes, object rewardReason, double time, global::haxe.root.Array<object> result){
			{
				int heroIndex = 0;
				int heroCount = heroes.length;
				while ((heroIndex < heroCount)) {
					int i = heroIndex++;
					object boost = global::haxe.lang.Runtime.getField(heroes[i], "boost", 922232611, true);
					object boostStat = ( (( boost != null )) ? (boost) : (((object) (default(object)) )) );
					int heroId = this.context.modules.heroes.addHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroes[i], "defId", 1461859584, true)), rewardReason, time, boostStat);
					object reward = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1158363130}, new double[]{((double) (heroId) )});
					result.push(reward);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds each hero-part count through the heroes module and pushes the converted result,
		/// built from the heroId in the add result.
		/// </summary>
		public   virtual void receiveHeroPartsReward(object heroParts, object rewardReason, double time, global::haxe.root.Array<object> result){
			{
				int keyIndex = 0;
				global::haxe.root.Array<object> keys = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroParts)) );
				while ((keyIndex < keys.length)) {
					string heroPartKey = global::haxe.lang.Runtime.toString(keys[keyIndex]);
					 ++keyIndex;
					object addResult = this.context.modules.heroes.addHeroParts(heroPartKey, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (heroParts) ), heroPartKey)), rewardReason, time);
					object converted = this.context.modules.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(addResult, "heroId", 138734197, true)) )) ), heroPartKey, addResult);
					object reward = new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{converted}, new int[]{}, new double[]{});
					result.push(reward);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Grants the reward the same way recieveRewards does and returns only the ids of the
		/// heroes created. Other kinds of entry are still granted but are left out of the returned
		/// list.
		/// </summary>
		public   virtual global::haxe.root.Array<object> addRewards(object reward, object rewardReason, global::evtedor.ResourceChangeReason resourceChangeReason, bool resourcesToDock, double time){
			global::haxe.root.Array<object> rewards = this.recieveRewards(reward, rewardReason, resourceChangeReason, resourcesToDock, time);
			global::haxe.root.Array<object> heroes = new global::haxe.root.Array<object>();
			{
				int rewardIndex = 0;
				while ((rewardIndex < rewards.length)) {
					object reward1 = rewards[rewardIndex];
					 ++rewardIndex;
					// Each result entry is an object with one field, so its first field name tells
					// which kind of reward it is.
					if (( global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(((object) (reward1) )).__get(0)) == "hero" )) {
						heroes.push(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward1, "hero", 1158363130, true))) ));
					}
					
				}
				
			}
			
			return heroes;
		}
		
		
		/// <summary>
		/// Battle energy: the stored self.player.energy plus the "BattleEnergy" perk value,
		/// truncated to int. Throws when the energy value read is null.
		/// </summary>
		public   virtual int calculateBattleEnergy(){
			object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object playerData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "player", 934865761, true)) : (default(object)) );
			object energyValue = ( (( playerData != null )) ? (((object) (global::haxe.lang.Runtime.getField_f(playerData, "energy", 2067310792, true)) )) : (default(object)) );
			double energy = default(double);
			if (( energyValue != default(object) )) {
				energy = global::haxe.lang.Runtime.toDouble(energyValue);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:901: characters 28-74)");
			}
			
			global::evtedor.modules.perks.SelfPerkProvider perkProvider = new global::evtedor.modules.perks.SelfPerkProvider(this.context.modules.perks.queries.storage, this.context.modules.perks.queries.defs, this.context.modules.perks.queries.idsProvider);
			// The perk key goes through ReservedPerkEffectId's conversion instead of being built
			// by string joining like the storage and production keys.
			energy += perkProvider.getValue(global::evtedor._ReservedPerkEffectId.ReservedPerkEffectId_Impl_.toPerkEffectId("BattleEnergy"));
			return ((int) (energy) );
		}
		
		
		/// <summary>
		/// Sets one of the four data fields from a field-name hash for dynamic access; any other
		/// hash goes to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			unchecked {
				switch (hash) {
					case 223767557:
					{
						this.playerQueries = ((global::evtedor.modules.player.PlayerQueries) (value) );
						return value;
					}
					
					
					case 729430992:
					{
						this.levelChanged = ((global::haxe.root.Array<object>) (value) );
						return value;
					}
					
					
					case 476440277:
					{
						this.levelProvider = ((global::evtedor.modules.player.PlayerLevelProvider) (value) );
						return value;
					}
					
					
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic field lookup by hash. Method names return a Closure bound to this instance, the
		/// four data fields return their values, and any other hash goes to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash) {
					case 133693094:
					{
						return new global::haxe.lang.Closure(this, "calculateBattleEnergy", 133693094);
					}
					
					
					case 323490307:
					{
						return new global::haxe.lang.Closure(this, "addRewards", 323490307);
					}
					
					
					case 1220068402:
					{
						return new global::haxe.lang.Closure(this, "receiveHeroPartsReward", 1220068402);
					}
					
					
					case 62662394:
					{
						return new global::haxe.lang.Closure(this, "receiveHeroesReward", 62662394);
					}
					
					
					case 256581265:
					{
						return new global::haxe.lang.Closure(this, "receiveResourcesReward", 256581265);
					}
					
					
					case 1196031132:
					{
						return new global::haxe.lang.Closure(this, "receiveConsumablesReward", 1196031132);
					}
					
					
					case 696255258:
					{
						return new global::haxe.lang.Closure(this, "receiveHeroAbilitiesReward", 696255258);
					}
					
					
					case 529302052:
					{
						return new global::haxe.lang.Closure(this, "receiveChestsReward", 529302052);
					}
					
					
					case 386515311:
					{
						return new global::haxe.lang.Closure(this, "excludeUnavailableResources", 386515311);
					}
					
					
					case 2080667950:
					{
						return new global::haxe.lang.Closure(this, "excludeUnavailableRewards", 2080667950);
					}
					
					
					case 553634825:
					{
						return new global::haxe.lang.Closure(this, "recieveRewards", 553634825);
					}
					
					
					case 1090070050:
					{
						return new global::haxe.lang.Closure(this, "recieveAdditionalRewards", 1090070050);
					}
					
					
					case 561878275:
					{
						return new global::haxe.lang.Closure(this, "recieveRewardsFromRewardDef", 561878275);
					}
					
					
					case 28597492:
					{
						return new global::haxe.lang.Closure(this, "updateName", 28597492);
					}
					
					
					case 679358417:
					{
						return new global::haxe.lang.Closure(this, "isResourceAvailable", 679358417);
					}
					
					
					case 1323301247:
					{
						return new global::haxe.lang.Closure(this, "addResourcesAddOverheadToDock", 1323301247);
					}
					
					
					case 41909254:
					{
						return new global::haxe.lang.Closure(this, "addResourcesGetOverhead", 41909254);
					}
					
					
					case 305885552:
					{
						return new global::haxe.lang.Closure(this, "setDockResources", 305885552);
					}
					
					
					case 2018488231:
					{
						return new global::haxe.lang.Closure(this, "applyDockPlundering", 2018488231);
					}
					
					
					case 1312735848:
					{
						return new global::haxe.lang.Closure(this, "collectDockResources", 1312735848);
					}
					
					
					case 1427407050:
					{
						return new global::haxe.lang.Closure(this, "resetClanDonateResourcesLimit", 1427407050);
					}
					
					
					case 720612189:
					{
						return new global::haxe.lang.Closure(this, "resetClanDonateResourcesLimitForReal", 720612189);
					}
					
					
					case 1174116495:
					{
						return new global::haxe.lang.Closure(this, "tryResetClanDonateResourcesLimit", 1174116495);
					}
					
					
					case 541729922:
					{
						return new global::haxe.lang.Closure(this, "clanDonateResourcesToExp", 541729922);
					}
					
					
					case 607749396:
					{
						return new global::haxe.lang.Closure(this, "clanDonateExpToLevelDef", 607749396);
					}
					
					
					case 29575535:
					{
						return new global::haxe.lang.Closure(this, "getClanDonateNextLevelDef", 29575535);
					}
					
					
					case 2003075377:
					{
						return new global::haxe.lang.Closure(this, "clanDonateExpToLevel", 2003075377);
					}
					
					
					case 1767063886:
					{
						return new global::haxe.lang.Closure(this, "changeNpcRating", 1767063886);
					}
					
					
					case 459017476:
					{
						return new global::haxe.lang.Closure(this, "modifyNpcRating", 459017476);
					}
					
					
					case 582479277:
					{
						return new global::haxe.lang.Closure(this, "changeRating", 582479277);
					}
					
					
					case 519970044:
					{
						return new global::haxe.lang.Closure(this, "addExp", 519970044);
					}
					
					
					case 363640119:
					{
						return new global::haxe.lang.Closure(this, "spendReputation", 363640119);
					}
					
					
					case 1094438988:
					{
						return new global::haxe.lang.Closure(this, "getReputationLimit", 1094438988);
					}
					
					
					case 1414740410:
					{
						return new global::haxe.lang.Closure(this, "addReputation", 1414740410);
					}
					
					
					case 1140626447:
					{
						return new global::haxe.lang.Closure(this, "addResource", 1140626447);
					}
					
					
					case 1003983027:
					{
						return new global::haxe.lang.Closure(this, "addOneResource", 1003983027);
					}
					
					
					case 956627332:
					{
						return new global::haxe.lang.Closure(this, "addResources", 956627332);
					}
					
					
					case 573024780:
					{
						return new global::haxe.lang.Closure(this, "logRealSpent", 573024780);
					}
					
					
					case 1559664946:
					{
						return new global::haxe.lang.Closure(this, "removeResource", 1559664946);
					}
					
					
					case 1618696118:
					{
						return new global::haxe.lang.Closure(this, "doRemoveResources", 1618696118);
					}
					
					
					case 2060415745:
					{
						return new global::haxe.lang.Closure(this, "removeResources", 2060415745);
					}
					
					
					case 1596323933:
					{
						return new global::haxe.lang.Closure(this, "haveResources", 1596323933);
					}
					
					
					case 1086733479:
					{
						return new global::haxe.lang.Closure(this, "spendResources", 1086733479);
					}
					
					
					case 1740554734:
					{
						return new global::haxe.lang.Closure(this, "createResourceChangeStat", 1740554734);
					}
					
					
					case 905031812:
					{
						return new global::haxe.lang.Closure(this, "getResourceRate", 905031812);
					}
					
					
					case 983913058:
					{
						return new global::haxe.lang.Closure(this, "getSafeResources", 983913058);
					}
					
					
					case 241545495:
					{
						return new global::haxe.lang.Closure(this, "getResourceLimit", 241545495);
					}
					
					
					case 84146191:
					{
						return new global::haxe.lang.Closure(this, "getHeroesResourceIncreaseMultiplier", 84146191);
					}
					
					
					case 544908051:
					{
						return new global::haxe.lang.Closure(this, "getRemainStorageCapacity", 544908051);
					}
					
					
					case 1694903571:
					{
						return new global::haxe.lang.Closure(this, "getExpFromLevel", 1694903571);
					}
					
					
					case 1379542286:
					{
						return new global::haxe.lang.Closure(this, "getLevel", 1379542286);
					}
					
					
					case 1549357121:
					{
						return new global::haxe.lang.Closure(this, "getCurrentLevel", 1549357121);
					}
					
					
					case 109482079:
					{
						return new global::haxe.lang.Closure(this, "getLevelProvider", 109482079);
					}
					
					
					case 223767557:
					{
						return this.playerQueries;
					}
					
					
					case 729430992:
					{
						return this.levelChanged;
					}
					
					
					case 476440277:
					{
						return this.levelProvider;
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
		}
		
		
		/// <summary>
		/// Dynamic call by hash, converting each dynargs entry to its parameter type. Methods with
		/// a result return it; void methods break out of the switch and fall through to the null
		/// return at the end.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs){
			unchecked {
				switch (hash) {
					case 133693094:
					{
						return this.calculateBattleEnergy();
					}
					
					
					case 323490307:
					{
						return this.addRewards(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((global::evtedor.ResourceChangeReason) (dynargs[2]) ), global::haxe.lang.Runtime.toBool(dynargs[3]), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[4])) ));
					}
					
					
					case 1220068402:
					{
						this.receiveHeroPartsReward(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[2])) ), ((global::haxe.root.Array<object>) (dynargs[3]) ));
						break;
					}
					
					
					case 62662394:
					{
						this.receiveHeroesReward(((global::haxe.root.Array<object>) (dynargs[0]) ), ((object) (dynargs[1]) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[2])) ), ((global::haxe.root.Array<object>) (dynargs[3]) ));
						break;
					}
					
					
					case 256581265:
					{
						this.receiveResourcesReward(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), global::haxe.lang.Runtime.toBool(dynargs[2]), ((global::haxe.root.Array<object>) (dynargs[3]) ));
						break;
					}
					
					
					case 1196031132:
					{
						this.receiveConsumablesReward(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), ((global::haxe.root.Array<object>) (dynargs[2]) ));
						break;
					}
					
					
					case 696255258:
					{
						this.receiveHeroAbilitiesReward(((global::haxe.root.Array<object>) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), ((global::haxe.root.Array<object>) (dynargs[2]) ));
						break;
					}
					
					
					case 529302052:
					{
						this.receiveChestsReward(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[2])) ));
						break;
					}
					
					
					case 386515311:
					{
						this.excludeUnavailableResources(((object) (dynargs[0]) ));
						break;
					}
					
					
					case 2080667950:
					{
						return this.excludeUnavailableRewards(((object) (dynargs[0]) ));
					}
					
					
					case 553634825:
					{
						return this.recieveRewards(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((global::evtedor.ResourceChangeReason) (dynargs[2]) ), global::haxe.lang.Runtime.toBool(dynargs[3]), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[4])) ));
					}
					
					
					case 1090070050:
					{
						this.recieveAdditionalRewards(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((global::haxe.root.Array<object>) (dynargs[2]) ));
						break;
					}
					
					
					case 561878275:
					{
						this.recieveRewardsFromRewardDef(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((global::haxe.root.Array<object>) (dynargs[2]) ));
						break;
					}
					
					
					case 28597492:
					{
						this.updateName(global::haxe.lang.Runtime.toString(dynargs[0]));
						break;
					}
					
					
					case 679358417:
					{
						return this.isResourceAvailable(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1323301247:
					{
						return this.addResourcesAddOverheadToDock(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
					}
					
					
					case 41909254:
					{
						return this.addResourcesGetOverhead(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
					}
					
					
					case 305885552:
					{
						this.setDockResources(((object) (dynargs[0]) ));
						break;
					}
					
					
					case 2018488231:
					{
						return this.applyDockPlundering(((object) (dynargs[0]) ));
					}
					
					
					case 1312735848:
					{
						this.collectDockResources();
						break;
					}
					
					
					case 1427407050:
					{
						this.resetClanDonateResourcesLimit();
						break;
					}
					
					
					case 720612189:
					{
						this.resetClanDonateResourcesLimitForReal();
						break;
					}
					
					
					case 1174116495:
					{
						this.tryResetClanDonateResourcesLimit(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ));
						break;
					}
					
					
					case 541729922:
					{
						return this.clanDonateResourcesToExp(((object) (dynargs[0]) ));
					}
					
					
					case 607749396:
					{
						return this.clanDonateExpToLevelDef(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 29575535:
					{
						return this.getClanDonateNextLevelDef();
					}
					
					
					case 2003075377:
					{
						return this.clanDonateExpToLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 1767063886:
					{
						this.changeNpcRating(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
						break;
					}
					
					
					case 459017476:
					{
						this.modifyNpcRating(global::haxe.lang.Runtime.toBool(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]));
						break;
					}
					
					
					case 582479277:
					{
						this.changeRating(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
						break;
					}
					
					
					case 519970044:
					{
						this.addExp(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					case 363640119:
					{
						this.spendReputation(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), global::haxe.lang.Runtime.toBool(dynargs[2]));
						break;
					}
					
					
					case 1094438988:
					{
						return this.getReputationLimit(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1414740410:
					{
						this.addReputation(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					case 1140626447:
					{
						return this.addResource(global::haxe.lang.Runtime.toString(dynargs[0]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((global::evtedor.ResourceChangeReason) (dynargs[2]) ));
					}
					
					
					case 1003983027:
					{
						return this.addOneResource(global::haxe.lang.Runtime.toString(dynargs[0]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((global::evtedor.ResourceChangeReason) (dynargs[2]) ));
					}
					
					
					case 956627332:
					{
						this.addResources(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					case 573024780:
					{
						this.logRealSpent(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
						break;
					}
					
					
					case 1559664946:
					{
						return this.removeResource(global::haxe.lang.Runtime.toString(dynargs[0]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					}
					
					
					case 1618696118:
					{
						this.doRemoveResources(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((object) (dynargs[2]) ));
						break;
					}
					
					
					case 2060415745:
					{
						this.removeResources(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					case 1596323933:
					{
						return this.haveResources(((object) (dynargs[0]) ));
					}
					
					
					case 1086733479:
					{
						this.spendResources(((object) (dynargs[0]) ), ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), ((object) (dynargs[2]) ), global::haxe.lang.Runtime.toString(dynargs[3]));
						break;
					}
					
					
					case 1740554734:
					{
						return this.createResourceChangeStat(((global::evtedor.ResourceChangeReason) (dynargs[0]) ), ((global::evtedor.modules.player.CurrentLevelProvider) (dynargs[1]) ));
					}
					
					
					case 905031812:
					{
						return this.getResourceRate(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 983913058:
					{
						return this.getSafeResources(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 241545495:
					{
						return this.getResourceLimit(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 84146191:
					{
						return this.getHeroesResourceIncreaseMultiplier(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 544908051:
					{
						return this.getRemainStorageCapacity(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1694903571:
					{
						return this.getExpFromLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 1379542286:
					{
						return this.getLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 1549357121:
					{
						return this.getCurrentLevel();
					}
					
					
					case 109482079:
					{
						return this.getLevelProvider();
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
			// Reached only after one of the void methods above has run.
			return default(object);
		}
		
		
		/// <summary>
		/// Appends the four data field names before the base class appends its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<object> baseArr){
			unchecked {
				baseArr.push("playerQueries");
				baseArr.push("levelChanged");
				baseArr.push("levelProvider");
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
	}
}
