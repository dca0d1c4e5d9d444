/*
 * Extends the map storage with rules that read and change the player's own stored state. The map
 * lives under the "map" key of the shared data storage, so getRoot, _set and _delete all redirect
 * there. Limit checks combine map item definitions with the player's facility levels, perk effects
 * and the global map's hero limits. Build and upgrade completions charge or refund resources,
 * award experience and push command events through the context's modules. A level listener
 * registered at construction receives a callback that reads queries each time it runs.
 */
using System;
using haxe.lang;
namespace evtedor{
	public class StateMapStorage : global::evtedor.MapStorage {
		
		public StateMapStorage(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public StateMapStorage(global::evtedor.core.DataStorage storage, global::evtedor.Context ctx) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.StateMapStorage.__hx_ctor_rambo_StateMapStorage(this, storage, ctx);
		}
		
		
		/// <summary>
		/// Base setup with ctx.defs runs first, before any field here is assigned. The listener is
		/// given ctx.storage rather than the storage argument, plus a callback that is evaluated
		/// afresh on every call.
		/// </summary>
		protected static   void __hx_ctor_rambo_StateMapStorage(global::evtedor.StateMapStorage __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.Context ctx) {
			global::evtedor.StateMapStorage _gthis = __hx_this;
			global::evtedor.MapStorage.__hx_ctor_rambo_MapStorage(__hx_this, ctx.defs);
			__hx_this.storage = ((global::evtedor.core.DataStorage) (storage) );
			__hx_this.context = ((global::evtedor.Context) (ctx) );
			__hx_this.queries = new global::evtedor.MapQueries(storage);
			{
				global::evtedor.modules.IMapChangeListener listener = ((global::evtedor.modules.IMapChangeListener) (new global::evtedor._StateMapStorage.MapItemLevelListener(((global::evtedor.core.DataStorage) (ctx.storage) ), ((global::haxe.lang.Function) (new global::evtedor.StateMapStorage___hx_ctor_rambo_StateMapStorage_20__Fun(((global::evtedor.StateMapStorage) (_gthis) ))) ))) );
				__hx_this.changeHandler.addListener(listener);
			}
			
		}
		
		
		/// <summary>
		/// Built from the same storage passed in, so the queries read the data this class writes.
		/// </summary>
		public  global::evtedor.MapQueries queries;
		
		public  global::evtedor.Context context;
		
		public  global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// For an existing headquarters item, the result is the def's levels array indexed by the
		/// item's current level, so a level 2 headquarters reads levels[2]. A missing def throws,
		/// and with no headquarters the base answer is used.
		/// </summary>
		public override   object getHeadquartersLevel() {
			object hq = this.getHeadquarters();
			if (( hq != default(object) )) {
				object def = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(hq, "defId", 1461859584, true)) ))}))) );
				if (( def == default(object) )) {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:26: characters 25-60)")) );
				}
				
				return ((object) (((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeadquartersDef(def), "levels", 609205871, true)) )[((int) (global::haxe.lang.Runtime.getField_f(hq, "level", 1919096196, true)) )]) );
			}
			else {
				return base.getHeadquartersLevel();
			}
			
		}
		
		
		/// <summary>
		/// The limit comes from the guerilla facility level stored under self.levels; with facility
		/// level 3 it reads levels[3].mapItemsLimit[marketType]. It returns 0 when no facility
		/// level is stored or that level's table has no entry for the type. A missing facility def
		/// throws.
		/// </summary>
		public override   int getMarketTypeLimit(string marketType) {
			object value = ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true)) );
			object value1 = ((object) (( value == default(object) ? ((object) (default(object))) : global::haxe.lang.Runtime.getField(value, "levels", 609205871, true) )) );
			object value2 = ((object) (( value1 == default(object) ? ((object) (default(object))) : global::haxe.root.Reflect.field(value1, "guerillaFacility") )) );
			if (( value2 != default(object) )) {
				object def = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "guerillaFacility"}))) );
				if (( def == default(object) )) {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:36: characters 23-80)")) );
				}
				
				object GuerillaFacilityDef = ((object) (global::evtedor.CastTools.to_GuerillaFacilityDef(def)) );
				object t = ((object) (((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(GuerillaFacilityDef, "levels", 609205871, true)) )[global::haxe.lang.Runtime.toInt(value2)]) );
				object value3 = ((object) (global::haxe.lang.Runtime.getField(t, "mapItemsLimit", 825248983, true)) );
				if (global::haxe.root.Reflect.hasField(value3, marketType)) {
					return global::haxe.lang.Runtime.toInt(((object) (global::haxe.root.Reflect.field(value3, marketType)) ));
				}
				else {
					return 0;
				}
				
			}
			else {
				return 0;
			}
			
		}
		
		
		/// <summary>
		/// Only heroPlace gets a bonus: the value of the BuildingLimit_heroPlace perk effect from
		/// the player's own perks is added to the base limit. A base of 2 with a perk value of 1
		/// allows 3; other types use the base limit unchanged.
		/// </summary>
		public override   int getMapItemLimit(string type) {
			int heroPlaceModifier = 0;
			if (( type == "heroPlace" )) {
				global::evtedor.modules.perks.PerksQueries q = this.context.modules.perks.queries;
				heroPlaceModifier = ((int) (new global::evtedor.modules.perks.SelfPerkProvider(q.storage, q.defs, q.idsProvider).getValue(global::evtedor._ReservedPerkEffectId.ReservedPerkEffectId_Impl_.toPerkEffectId("BuildingLimit_heroPlace"))) );
			}
			
			return ( base.getMapItemLimit(type) + heroPlaceModifier );
		}
		
		
		/// <summary>
		/// Counts existing items of the def's type before building. On the primary owned map the
		/// cap is getMapItemLimit, perk bonus included. On any other map the cap is the global map
		/// module's hero limit for the current map id, which must be present. Reaching the cap
		/// throws; otherwise the base class creates the place.
		/// </summary>
		public override   void createHeroPlace(double time, int itemId, int heroId, int x, int y, string ownerId) {
			object def = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "heroPlace"}))) );
			if (( def == default(object) )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:52: characters 19-69)")) );
			}
			
			int itemsCount = ((int) (this.getMapItemsCount(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) )))) );
			if (this.queries.isPrimaryOwnedMap()) {
				int limit = ((int) (this.getMapItemLimit(((string) ("heroPlace") ))) );
				// The check is <=, so with a limit of 3 and 3 items already placed, the call
				// throws.
				if (( limit <= itemsCount )) {
					// The message, in Russian, states the limit and the item type and says the
					// maximum for the current headquarters level is reached.
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException(( ( ( ( "Достигнуто максимальное количество " + limit ) + " построек типа " ) + global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) )) ) + " на данном уровне штаба" ))) );
				}
				
			}
			else {
				object map = ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true)) );
				string mapId = ( map == default(object) ? default(string) : global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(map, "id", 23515, true)) )) );
				string __temp_mapId16 = ((string) (default(string)) );
				if (( mapId != default(string) )) {
					__temp_mapId16 = mapId;
				}
				else {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:60: characters 25-51)")) );
				}
				
				int heroesCountLimit = ((int) (this.context.modules.globalMap.getHeroLimit(__temp_mapId16)) );
				if (( heroesCountLimit <= itemsCount )) {
					// This message names the type and the map id rather than a number.
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException(( ( ( ( "Достигнуто максимальное количество построек типа " + global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) )) ) + " для шахты " ) + mapId ) ))) );
				}
				
			}
			
			base.createHeroPlace(time, itemId, heroId, x, y, ownerId);
		}
		
		
		/// <summary>
		/// Finishes an item that must be in the upgrade state. Without speedUp, the stored end time
		/// must already have passed, or the call throws. With speedUp, the completion time becomes
		/// now, and the player pays real currency priced by the remaining time against the level's
		/// full upgrade duration. Either way, completeUpgradeItem runs with the chosen end time.
		/// </summary>
		public virtual   void finishUpgrade(double time, int itemId, bool speedUp) {
			object value = ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true)) );
			object value1 = ((object) (( value == default(object) ? ((object) (default(object))) : global::haxe.lang.Runtime.getField(value, "items", 1108126720, true) )) );
			object value2 = ((object) (( value1 == default(object) ? ((object) (default(object))) : global::haxe.root.Reflect.field(value1, global::haxe.root.Std.@string(((object) (itemId) ))) )) );
			object __temp_item17 = ((object) (default(object)) );
			if (( value2 != default(object) )) {
				__temp_item17 = value2;
			}
			else {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:69: characters 23-60)")) );
			}
			
			if (( global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(__temp_item17, "state", 67859985, true), "stateId", 912399436, true)) )) != "upgrade" )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("not in upgrade state")) );
			}
			
			double upgradeEndTime = ((double) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(__temp_item17, "state", 67859985, true), "endTime", 790726024, true)) );
			if (speedUp) {
				object def = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item17, "defId", 1461859584, true)) ))}))) );
				if (( def == default(object) )) {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:76: characters 23-63)")) );
				}
				
				// The price below reads the end time from the item state again, not from this
				// variable, so the remaining time is still measured from the stored end.
				upgradeEndTime = ((double) (time) );
				object upgradeData = ((object) (global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) )[((int) (global::haxe.lang.Runtime.getField_f(__temp_item17, "level", 1919096196, true)) )], "upgrade", 1664201884, true)) );
				if (( upgradeData == default(object) )) {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:78: characters 28-68)")) );
				}
				
				int UpgradeSpeedupPrice = ((int) (this.context.modules.resourceExchange.exchangeTime(( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(__temp_item17, "state", 67859985, true), "endTime", 790726024, true) - time ), global::haxe.lang.Runtime.getField_f(upgradeData, "duration", 344854356, true), ((string) ("building") ))) );
				// The spend is recorded against the level being reached, one above the item's
				// current level.
				global::evtedor.ResourceChangeReason UpgradeSpeedupChangeReason = global::evtedor.ResourceChangeReason.MapItemUpgradeSpeedup(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item17, "defId", 1461859584, true)) )), ( ((int) (global::haxe.lang.Runtime.getField_f(__temp_item17, "level", 1919096196, true)) ) + 1 ));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) ("real") ), UpgradeSpeedupPrice), UpgradeSpeedupChangeReason, default(bool), default(string));
			}
			else if (( upgradeEndTime > time )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("wrong time to upgrade")) );
			}
			
			this.completeUpgradeItem(upgradeEndTime, __temp_item17);
		}
		
		
		/// <summary>
		/// Finishes a build that must be in the building state, looking up the item's def before
		/// any change. A speed-up charges real currency priced from the time left against the def's
		/// buildDuration, which must be set. In every case the build experience is added before the
		/// base class completes the item, and a BuildMapItem event is pushed afterwards.
		/// </summary>
		public override   void finishCreateItem(double time, int itemId, bool speedUp) {
			object value = ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true)) );
			object items = ((object) (( value == default(object) ? ((object) (default(object))) : global::haxe.lang.Runtime.getField(value, "items", 1108126720, true) )) );
			object item = ((object) (( items == default(object) ? ((object) (default(object))) : global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(((object) (itemId) ))) )) );
			object __temp_item18 = ((object) (default(object)) );
			if (( item != default(object) )) {
				__temp_item18 = ((object) (item) );
			}
			else {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:89: characters 23-48)")) );
			}
			
			if (( global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(__temp_item18, "state", 67859985, true), "stateId", 912399436, true)) )) != "building" )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("not in building state")) );
			}
			
			object def = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item18, "defId", 1461859584, true)) ))}))) );
			if (( def == default(object) )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:93: characters 19-59)")) );
			}
			
			if (speedUp) {
				global::evtedor.modules.ResourceExchangeModule resourceExchange = this.context.modules.resourceExchange;
				double timeLeft = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(__temp_item18, "state", 67859985, true), "endTime", 790726024, true) - time;
				object value1 = ((object) (global::haxe.lang.Runtime.getField(def, "buildDuration", 257852578, true)) );
				double originalDuration = default(double);
				if (( value1 != default(object) )) {
					originalDuration = global::haxe.lang.Runtime.toDouble(value1);
				}
				else {
					throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:96: characters 110-134)")) );
				}
				
				int discount = ((int) (resourceExchange.exchangeTime(( (double) (timeLeft) ), originalDuration, ((string) ("building") ))) );
				// Unlike the upgrade speed-up, this reason records the item's current level, not
				// level plus one.
				global::evtedor.ResourceChangeReason changeReason = global::evtedor.ResourceChangeReason.MapItemBuildSpeedup(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item18, "defId", 1461859584, true)) )), ((int) (global::haxe.lang.Runtime.getField_f(__temp_item18, "level", 1919096196, true)) ));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) ("real") ), discount), changeReason, default(bool), default(string));
			}
			
			this.context.modules.player.addExp(((int) (global::haxe.lang.Runtime.getField_f(def, "buildExp", 1403820559, true)) ), global::evtedor.ResourceChangeReason.MapItemBuildComplete(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item18, "defId", 1461859584, true)) ))));
			base.finishCreateItem(time, ((int) (itemId) ), speedUp);
			this.context.modules.commandEvents.events.push(global::evtedor.Event.BuildMapItem(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item18, "defId", 1461859584, true)) ))));
		}
		
		
		/// <summary>
		/// Completes an upgrade by awarding the exp of the current level's upgrade entry and
		/// setting the item to idle. It then raises the stored level by one and pushes an
		/// UpgradeMapItem event. For headquarters items, a triggered resource sale may start at the
		/// same time.
		/// </summary>
		public override   void completeUpgradeItem(double time, object mapItem) {
			object mapItemDef = ((object) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)) ))}))) );
			if (( mapItemDef == default(object) )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:106: characters 19-67)")) );
			}
			
			global::evtedor.modules.PlayerModule player = this.context.modules.player;
			// The exp comes from levels[current level].upgrade, read before the level is changed;
			// this is the same index finishUpgrade uses for its price.
			object value = ((object) (global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(mapItemDef, "levels", 609205871, true)) )[((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) )], "upgrade", 1664201884, true)) );
			if (( value == default(object) )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:107: characters 39-79)")) );
			}
			
			player.addExp(((int) (global::haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)) ), global::evtedor.ResourceChangeReason.MapItemUpgradeComplete(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)) ))));
			// The two numbers are time and 0; the second hash matches the one read as endTime in
			// finishUpgrade, so the idle state carries no end time.
			object mapItemState = ((object) (new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0})) );
			this.setMapItemState(mapItem, mapItemState);
			this.changeItemLevel(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "itemId", 151629774, true)) ), ( ((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) ) + 1 ));
			this.context.modules.commandEvents.events.push(global::evtedor.Event.UpgradeMapItem(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)) )), ((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) )));
			if (( global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(mapItemDef, "type", 1292432058, true)) )) == "headquarters" )) {
				this.context.modules.sales.tryStartTriggeredResourceSale(time);
			}
			
		}
		
		
		/// <summary>
		/// Aborts a build. The item is read before the base abort runs, and its defId is used
		/// afterwards for every refund lookup. The def's buildCost is refunded scaled by
		/// actionMultipliers.abortRefund.mapItemBuildAbort. Each material in materialBuildCost is
		/// returned scaled by mapItemBuildAbortMaterialsRefund.
		/// </summary>
		public override   void abortCreateItem(double time, int itemId) {
			global::evtedor.StateMapStorage _gthis = this;
			object map = ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true)) );
			object items = ((object) (( map == default(object) ? ((object) (default(object))) : global::haxe.lang.Runtime.getField(map, "items", 1108126720, true) )) );
			object item = ((object) (( items == default(object) ? ((object) (default(object))) : global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(((object) (itemId) ))) )) );
			object __temp_item19 = ((object) (default(object)) );
			if (( item != default(object) )) {
				__temp_item19 = ((object) (item) );
			}
			else {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:125: characters 23-48)")) );
			}
			
			base.abortCreateItem(time, itemId);
			object abortRefundMultiplier = ((object) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"actionMultipliers"}))) );
			object buildCost = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item19, "defId", 1461859584, true)) )), "buildCost"}))) );
			if (( buildCost == default(object) )) {
				throw ((global::System.Exception) (new global::haxe.lang.HaxeException("Value is null! (at src/rambo/StateMapStorage.hx:129: characters 20-70)")) );
			}
			
			this.context.modules.player.addResources(global::evtedor.ResourceTools.mul(buildCost, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(abortRefundMultiplier, "abortRefund", 1814480968, true), "mapItemBuildAbort", 2099482705, true)), global::evtedor.ResourceChangeReason.MapItemBuildAbort(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item19, "defId", 1461859584, true)) ))));
			object buildMaterialCost = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item19, "defId", 1461859584, true)) )), "materialBuildCost"}))) );
			if (( buildMaterialCost != default(object) )) {
				// Materials are visited in orderedKeys order, with one addOneConsumable call for
				// each.
				global::haxe.root.Array<object> _g = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(buildMaterialCost)) );
				int _g1 = 0;
				while (( _g1 < _g.length )) {
					string materialId = global::haxe.lang.Runtime.toString(((object) (_g[_g1]) ));
					_g1++;
					// The result is truncated to int: 5 of a material with a multiplier of 0.5
					// returns 2.
					int amount = ((int) (( global::haxe.lang.Runtime.toDouble(((object) (global::haxe.root.Reflect.field(buildMaterialCost, materialId)) )) * global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(abortRefundMultiplier, "abortRefund", 1814480968, true), "mapItemBuildAbortMaterialsRefund", 833847859, true) )) );
					_gthis.context.modules.consumables.addOneConsumable(materialId, amount, global::evtedor.ResourceChangeReason.MapItemBuildAbort(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(__temp_item19, "defId", 1461859584, true)) ))));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The map subtree of the shared data, which every read and write through this class
		/// targets.
		/// </summary>
		public override   object getRoot() {
			return ((object) (global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true)) );
		}
		
		
		/// <summary>
		/// Prefixes the path in place, so the caller's array itself gains a leading element:
		/// ["items","5"] becomes ["map","items","5"].
		/// </summary>
		public override   void _set(global::haxe.root.Array path, object @value) {
			path.unshift("map");
			this.storage._set(path, value);
		}
		
		
		/// <summary>
		/// Applies the same in-place prefix as _set before deleting from the shared storage.
		/// </summary>
		public override   void _delete(global::haxe.root.Array path) {
			path.unshift("map");
			this.storage._delete(path);
		}
		
		
		/// <summary>
		/// Dynamic setters for the three fields added here; any other name goes to the map storage
		/// base.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (@value) );
					return @value;
				}
				
				
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (@value) );
					return @value;
				}
				
				
				case 366842214:
				{
					this.queries = ((global::evtedor.MapQueries) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method names return closures bound to this instance, while the three field names return
		/// their current values.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1498403274:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("_delete"), 1498403274)) );
				}
				
				
				case 1059250339:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("_set"), 1059250339)) );
				}
				
				
				case 506568152:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getRoot"), 506568152)) );
				}
				
				
				case 858640895:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("abortCreateItem"), 858640895)) );
				}
				
				
				case 1610085270:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("completeUpgradeItem"), 1610085270)) );
				}
				
				
				case 1831506018:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("finishCreateItem"), 1831506018)) );
				}
				
				
				case 801545353:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("finishUpgrade"), 801545353)) );
				}
				
				
				case 567655377:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("createHeroPlace"), 567655377)) );
				}
				
				
				case 755399842:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getMapItemLimit"), 755399842)) );
				}
				
				
				case 1165683919:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getMarketTypeLimit"), 1165683919)) );
				}
				
				
				case 1726471847:
				{
					return ((object) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getHeadquartersLevel"), 1726471847)) );
				}
				
				
				case 1151917883:
				{
					return ((object) (this.storage) );
				}
				
				
				case 427267567:
				{
					return ((object) (this.context) );
				}
				
				
				case 366842214:
				{
					return ((object) (this.queries) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// finishUpgrade is invoked directly, with its arguments converted from dynargs. The other
		/// overridden methods go through the runtime's name-based call. A direct call with no
		/// return value yields null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1498403274:
				case 567655377:
				case 1726471847:
				case 1610085270:
				case 1165683919:
				case 506568152:
				case 858640895:
				case 1059250339:
				case 755399842:
				case 1831506018:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 801545353:
				{
					this.finishUpgrade(global::haxe.lang.Runtime.toDouble(((object) (dynargs[0]) )), global::haxe.lang.Runtime.toInt(((object) (dynargs[1]) )), global::haxe.lang.Runtime.toBool(((object) (dynargs[2]) )));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Appends this class's three fields before the base class's list.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("storage");
			baseArr.push("context");
			baseArr.push("queries");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


namespace evtedor{
	/// <summary>
	/// The callback handed to the level listener. Each call evaluates isPrimaryOwnedMap through the
	/// captured storage's queries, rather than once at construction.
	/// </summary>
	public class StateMapStorage___hx_ctor_rambo_StateMapStorage_20__Fun : haxe.lang.Function {
		
		public StateMapStorage___hx_ctor_rambo_StateMapStorage_20__Fun(global::evtedor.StateMapStorage _gthis) : base(0, 0) {
			this._gthis = _gthis;
		}
		
		
		public override   object __hx_invoke0_o() {
			return this._gthis.queries.isPrimaryOwnedMap();
		}
		
		
		public global::evtedor.StateMapStorage _gthis;
		
	}
}
