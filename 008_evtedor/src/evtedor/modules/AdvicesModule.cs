using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Advices tell the player what to do next: defs.advices[id] = {condition, desc, longDesc}, where
	/// the condition names its kind by a flag or a level: buildMapItem (an item of the map item def
	/// in data is built), upgradeMapItem (the item of data's def, "defId:level", reaches that
	/// level), upgradeHq (the headquarters reach the level in data), openCell and captureStoryCell
	/// (the cell in data is open, taken over). An advice is due while its condition still asks for
	/// something; advices on the map's items need the player's own map.
	/// </summary>
	public class AdvicesModule : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public RestrictionsModule restrictions;
		public GlobalMapModule globalMap;
		public evtedor.StateMapStorage mapStorage;
		public MapModule map;

		public AdvicesModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, RestrictionsModule restrictions, GlobalMapModule globalMap, evtedor.StateMapStorage mapStorage, MapModule map) {
			this.storage = storage;
			this.defs = defs;
			this.restrictions = restrictions;
			this.globalMap = globalMap;
			this.mapStorage = mapStorage;
			this.map = map;
		}

		public virtual bool conditionRequiresPrimaryMap(object condition) {
			return Reflect.hasField(condition, "buildMapItem") || Reflect.hasField(condition, "upgradeMapItem") || Reflect.hasField(condition, "upgradeHq");
		}

		/// <summary>
		/// The highest level of the map's items of a def, -1 with none.
		/// </summary>
		int getItemLevel(string defId) {
			int level = -1;
			object items = this.storage._get(new Array(new object[]{"map", "items"}));
			Array ids = (items != null) ? Reflect.fields(items) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				object item = Reflect.field(items, Runtime.toString(ids.__get(i)));
				if (Runtime.toString(Reflect.field(item, "defId")) == defId) {
					level = System.Math.Max(level, Runtime.toInt(Reflect.field(item, "level")));
				}
			}
			return level;
		}

		public virtual bool checkCondition(object condition, string data) {
			if (data == null || (this.conditionRequiresPrimaryMap(condition) && !this.map.isPrimaryOwnedMap())) {
				return false;
			}
			if (Reflect.hasField(condition, "buildMapItem")) {
				return this.getItemLevel(data) < 0;
			}
			if (Reflect.hasField(condition, "upgradeMapItem")) {
				int level = this.getItemLevel(data.Split(':')[0]);
				return level >= 0 && level < Runtime.toInt(Reflect.field(condition, "upgradeMapItem"));
			}
			if (Reflect.hasField(condition, "upgradeHq")) {
				return this.getItemLevel("headquarters") < Runtime.toInt(Std.parseInt(data));
			}
			if (Reflect.hasField(condition, "openCell")) {
				return !this.globalMap.isCellOpen(data);
			}
			if (Reflect.hasField(condition, "captureStoryCell")) {
				return !this.globalMap.isCellEverTakenOver(data);
			}
			return false;
		}

		/// <summary>
		/// What an advice of the condition is about now, as its data: a map item def whose type the
		/// headquarters' level allows, sold in the market (canBuy), not built yet; an item below the level that its def reaches;
		/// the headquarters' next level; a cell beside the open ones; a story cell not taken over;
		/// null when there is none.
		/// </summary>
		public virtual string findAdviceData(object condition) {
			if (Reflect.hasField(condition, "buildMapItem")) {
				object mapItems = this.defs._get(new Array(new object[]{"mapItems"}));
				Array defIds = (mapItems != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(mapItems) : new Array(new object[0]);
				for (int i = 0; i < defIds.length; i++) {
					string defId = Runtime.toString(defIds.__get(i));
					object def = Reflect.field(mapItems, defId);
					string type = Runtime.toString(Reflect.field(def, "type"));
					if (Runtime.toBool(Reflect.field(def, "canBuy")) && this.mapStorage.getMapItemLimit(type) > 0 && this.getItemLevel(defId) < 0) {
						return defId;
					}
				}
				return null;
			}
			if (Reflect.hasField(condition, "upgradeMapItem")) {
				int target = Runtime.toInt(Reflect.field(condition, "upgradeMapItem"));
				object items = this.storage._get(new Array(new object[]{"map", "items"}));
				Array ids = (items != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items) : new Array(new object[0]);
				for (int i = 0; i < ids.length; i++) {
					object item = Reflect.field(items, Runtime.toString(ids.__get(i)));
					Array levels = (Array) this.defs._get(new Array(new object[]{"mapItems", Runtime.toString(Reflect.field(item, "defId")), "levels"}));
					if (levels != null && target < levels.length && Runtime.toInt(Reflect.field(item, "level")) < target) {
						return Runtime.toString(Reflect.field(item, "defId")) + ":" + target;
					}
				}
				return null;
			}
			if (Reflect.hasField(condition, "upgradeHq")) {
				Array levels = (Array) this.defs._get(new Array(new object[]{"mapItems", "headquarters", "levels"}));
				int next = this.getItemLevel("headquarters") + 1;
				return (levels != null && next < levels.length) ? Std.@string(next) : null;
			}
			if (Reflect.hasField(condition, "openCell") || Reflect.hasField(condition, "captureStoryCell")) {
				object cells = this.defs._get(new Array(new object[]{"globalMap", "cells"}));
				Array cellIds = (cells != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells) : new Array(new object[0]);
				for (int i = 0; i < cellIds.length; i++) {
					string cellId = Runtime.toString(cellIds.__get(i));
					bool due = Reflect.hasField(condition, "openCell")
						? !this.globalMap.isCellOpen(cellId) && this.globalMap.isNeighbourCellOpen(cellId)
						: Runtime.toString(Reflect.field(Reflect.field(cells, cellId), "type")) == "story" && !this.globalMap.isCellEverTakenOver(cellId);
					if (due) {
						return cellId;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The first advice of the defs that is due, as {id, data}: its index and what it is about;
		/// null when none is.
		/// </summary>
		public virtual object chooseAdvice() {
			Array advices = (Array) this.defs._get(new Array(new object[]{"advices"}));
			for (int i = 0; advices != null && i < advices.length; i++) {
				object condition = Reflect.field(advices.__get(i), "condition");
				string data = this.findAdviceData(condition);
				if (this.checkCondition(condition, data)) {
					object result = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					Reflect.setField(result, "id", i);
					Reflect.setField(result, "data", data);
					return result;
				}
			}
			return null;
		}
	}
}
