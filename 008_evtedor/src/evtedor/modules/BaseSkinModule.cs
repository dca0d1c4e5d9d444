using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Base skins: defs.baseSkins.&lt;id&gt; = {condition, count, perk, ...}. A skin with no condition is
	/// available at once; another becomes available when its condition has counted count (the count in
	/// self.baseSkin.skinsProgress.&lt;id&gt;, then self.baseSkin.skins.&lt;id&gt; = true and the id in
	/// newAvailableSkins until seen). The player shows one skin (activeSkin, its locationId the base's
	/// primaryLocation) and takes the perk of one (activeSkinBonus).
	/// </summary>
	public class BaseSkinModule : HxObject {
		public evtedor.Context context;
		public ConditionProcessor conditionProcessor;

		public BaseSkinModule(evtedor.Context context, ConditionProcessor conditionProcessor) {
			this.context = context;
			this.conditionProcessor = conditionProcessor;
		}

		bool isAvailable(string skinId) {
			return Runtime.toBool(this.context.storage._get(new Array(new object[]{"self", "baseSkin", "skins", skinId})));
		}

		public virtual void processBaseSkins(double time) {
			object skins = this.context.defs._get(new Array(new object[]{"baseSkins"}));
			if (skins == null) {
				return;
			}
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(skins);
			for (int i = 0; i < ids.length; i++) {
				string id = Runtime.toString(ids.__get(i));
				object def = Reflect.field(skins, id);
				object condition = Reflect.field(def, "condition");
				if (condition == null || this.isAvailable(id)) {
					continue;
				}
				object stored = this.context.storage._get(new Array(new object[]{"self", "baseSkin", "skinsProgress", id}));
				int old = (stored != null) ? Runtime.toInt(stored) : 0;
				int[] count = new int[]{old};
				this.conditionProcessor.processCondition(condition, new MissionsModule_processQuestsCompleteConditions_668__Fun(count));
				if (stored == null || count[0] != old) {
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "skinsProgress", id}), count[0]);
				}
				object needed = Reflect.field(def, "count");
				if (count[0] >= ((needed != null) ? Runtime.toInt(needed) : 1)) {
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "skins", id}), true);
					Array newSkins = (Array) this.context.storage._get(new Array(new object[]{"self", "baseSkin", "newAvailableSkins"}));
					Array added = (newSkins != null) ? newSkins.copy() : new Array(new object[0]);
					added.push(id);
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "newAvailableSkins"}), added);
				}
			}
		}

		public virtual bool checkBaseSkinAvailable(string baseSkinId) {
			object def = this.context.defs._get(new Array(new object[]{"baseSkins", baseSkinId}));
			if (def == null) {
				return false;
			}
			return Reflect.field(def, "condition") == null || this.isAvailable(baseSkinId);
		}

		void ensureAvailable(string baseSkinId) {
			if (baseSkinId != null && !this.checkBaseSkinAvailable(baseSkinId)) {
				throw HaxeException.wrap("Скин базы " + baseSkinId + " недоступен");
			}
		}

		public virtual void setActiveBaseSkin(string baseSkinId) {
			this.ensureAvailable(baseSkinId);
			this.context.storage._set(new Array(new object[]{"self", "baseSkin", "activeSkin"}), baseSkinId);
			// The skin's location is the one the player's base shows (self.primaryLocation, which the map and the
			// client's skin list read).
			object location = (baseSkinId != null) ? this.context.defs._get(new Array(new object[]{"baseSkins", baseSkinId, "locationId"})) : null;
			if (location != null) {
				this.context.storage._set(new Array(new object[]{"self", "primaryLocation"}), Runtime.toString(location));
			}
		}

		public virtual void setActiveSkinBonus(string baseSkinId) {
			this.ensureAvailable(baseSkinId);
			this.context.storage._set(new Array(new object[]{"self", "baseSkin", "activeSkinBonus"}), baseSkinId);
		}

		public virtual void cleanNewAvailableSkins() {
			this.context.storage._delete(new Array(new object[]{"self", "baseSkin", "newAvailableSkins"}));
		}
	}
}
