using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Base skins: defs.baseSkins.&lt;id&gt; = {condition, count, perk, ...}. A skin with no condition is
	/// available at once; another becomes available when its condition has counted count (in
	/// self.baseSkin.skins.&lt;id&gt; = {count, available, isNew}). The player shows one skin (activeSkin)
	/// and takes the perk of one (activeSkinBonus).
	/// </summary>
	public class BaseSkinModule : HxObject {
		public evtedor.Context context;
		public ConditionProcessor conditionProcessor;

		public BaseSkinModule(evtedor.Context context, ConditionProcessor conditionProcessor) {
			this.context = context;
			this.conditionProcessor = conditionProcessor;
		}

		object getSkinState(string skinId) {
			return this.context.storage._get(new Array(new object[]{"self", "baseSkin", "skins", skinId}));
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
				object state = this.getSkinState(id);
				if (condition == null || (state != null && Runtime.toBool(Reflect.field(state, "available")))) {
					continue;
				}
				object stored = (state != null) ? Reflect.field(state, "count") : null;
				int old = (stored != null) ? Runtime.toInt(stored) : 0;
				int[] count = new int[]{old};
				this.conditionProcessor.processCondition(condition, new MissionsModule_processQuestsCompleteConditions_668__Fun(count));
				if (count[0] != old) {
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "skins", id, "count"}), count[0]);
				}
				object needed = Reflect.field(def, "count");
				if (count[0] >= ((needed != null) ? Runtime.toInt(needed) : 1)) {
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "skins", id, "available"}), true);
					this.context.storage._set(new Array(new object[]{"self", "baseSkin", "skins", id, "isNew"}), true);
				}
			}
		}

		public virtual bool checkBaseSkinAvailable(string baseSkinId) {
			object def = this.context.defs._get(new Array(new object[]{"baseSkins", baseSkinId}));
			if (def == null) {
				return false;
			}
			object state = this.getSkinState(baseSkinId);
			return Reflect.field(def, "condition") == null || (state != null && Runtime.toBool(Reflect.field(state, "available")));
		}

		void ensureAvailable(string baseSkinId) {
			if (baseSkinId != null && !this.checkBaseSkinAvailable(baseSkinId)) {
				throw HaxeException.wrap("Скин базы " + baseSkinId + " недоступен");
			}
		}

		public virtual void setActiveBaseSkin(string baseSkinId) {
			this.ensureAvailable(baseSkinId);
			this.context.storage._set(new Array(new object[]{"self", "baseSkin", "activeSkin"}), baseSkinId);
		}

		public virtual void setActiveSkinBonus(string baseSkinId) {
			this.ensureAvailable(baseSkinId);
			this.context.storage._set(new Array(new object[]{"self", "baseSkin", "activeSkinBonus"}), baseSkinId);
		}

		public virtual void cleanNewAvailableSkins() {
			object skins = this.context.storage._get(new Array(new object[]{"self", "baseSkin", "skins"}));
			Array ids = (skins != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(skins) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				string id = Runtime.toString(ids.__get(i));
				if (Runtime.toBool(Reflect.field(Reflect.field(skins, id), "isNew"))) {
					this.context.storage._delete(new Array(new object[]{"self", "baseSkin", "skins", id, "isNew"}));
				}
			}
		}
	}
}
