using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Advices tell the player what to do next: defs.advices.&lt;id&gt; = {condition, desc}. An advice is
	/// due while its condition still asks for something: buildMapItem {defId} (no such item on the
	/// map), upgradeMapItem {defId, level} and upgradeHq {level} (the item is below the level),
	/// openCell {id} (the cell is not open), captureStoryCell {id} (not taken over). Advices on the
	/// map's items need the player's own map.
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

		public virtual bool checkCondition(object condition) {
			if (this.conditionRequiresPrimaryMap(condition) && !this.map.isPrimaryOwnedMap()) {
				return false;
			}
			object build = Reflect.field(condition, "buildMapItem");
			if (build != null) {
				return this.getItemLevel(Runtime.toString(Reflect.field(build, "defId"))) < 0;
			}
			object upgrade = Reflect.field(condition, "upgradeMapItem");
			if (upgrade != null) {
				int level = this.getItemLevel(Runtime.toString(Reflect.field(upgrade, "defId")));
				return level >= 0 && level < Runtime.toInt(Reflect.field(upgrade, "level"));
			}
			object hq = Reflect.field(condition, "upgradeHq");
			if (hq != null) {
				return this.getItemLevel("headquarters") < Runtime.toInt(Reflect.field(hq, "level"));
			}
			object openCell = Reflect.field(condition, "openCell");
			if (openCell != null) {
				return !this.globalMap.isCellOpen(Runtime.toString(Reflect.field(openCell, "id")));
			}
			object story = Reflect.field(condition, "captureStoryCell");
			if (story != null) {
				return !this.globalMap.isCellEverTakenOver(Runtime.toString(Reflect.field(story, "id")));
			}
			return false;
		}

		/// <summary>
		/// The first advice of the defs that is due, as {id, advice}; null when none is.
		/// </summary>
		public virtual object chooseAdvice() {
			object advices = this.defs._get(new Array(new object[]{"advices"}));
			Array ids = (advices != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(advices) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				object advice = Reflect.field(advices, Runtime.toString(ids.__get(i)));
				if (this.checkCondition(Reflect.field(advice, "condition"))) {
					object result = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					Reflect.setField(result, "id", ids.__get(i));
					Reflect.setField(result, "advice", advice);
					return result;
				}
			}
			return null;
		}
	}
}
