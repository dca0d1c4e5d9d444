/*
 * Tracks achievement progress and pays its rewards. processAchievements recounts each achievement
 * that has simple logic through the ConditionProcessor and raises lastCompleteLevel as counts pass
 * level thresholds. collectAchievementReward then pays one level at a time through PlayerModule.
 * Both read the same self.achievements entries in DataStorage, so collection depends on the counts
 * that processing has written.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Achievements: defs.achievements.&lt;id&gt;.logic.simple = {condition, levels: [{count, realReward}]}.
	/// The condition counts the events of each command into self.achievements.&lt;id&gt;.count; a level
	/// reached is the achievement's lastCompleteLevel (-1 before the first), and lastRewardTime tells
	/// the client a reward waits; each level gives its realReward (real) once collected, in order
	/// (lastTakenRewardLevel).
	/// </summary>
	public class AchievementsModule : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public PlayerModule player;
		public ConditionProcessor conditionProcessor;

		public AchievementsModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, PlayerModule player, ConditionProcessor conditionProcessor) {
			this.storage = storage;
			this.defs = defs;
			this.player = player;
			this.conditionProcessor = conditionProcessor;
		}

		/// <summary>
		/// Returns null when the def has no logic field.
		/// </summary>
		object getSimpleLogic(object def) {
			object logic = Reflect.field(def, "logic");
			return (logic != null) ? Reflect.field(logic, "simple") : null;
		}

		/// <summary>
		/// An achievement without a stored count counts as 0.
		/// </summary>
		int getCount(string id) {
			object count = this.storage._get(new Array(new object[]{"self", "achievements", id, "count"}));
			return (count != null) ? Runtime.toInt(count) : 0;
		}

		public virtual void processAchievements(double time) {
			object achievements = this.defs._get(new Array(new object[]{"achievements"}));
			if (achievements == null) {
				return;
			}
			// Only achievement defs with logic.simple take part; the rest are skipped.
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(achievements);
			for (int i = 0; i < ids.length; i++) {
				string id = Runtime.toString(ids.__get(i));
				object simple = this.getSimpleLogic(Reflect.field(achievements, id));
				if (simple == null) {
					continue;
				}
				int old = this.getCount(id);
				// The count goes into a one-element array so the callback handed to
				// processCondition can write a new value back; when it still equals old
				// afterwards, nothing is stored.
				int[] count = new int[]{old};
				this.conditionProcessor.processCondition(Reflect.field(simple, "condition"), new MissionsModule_processQuestsCompleteConditions_668__Fun(count));
				if (count[0] == old) {
					continue;
				}
				// The first change creates the whole state with lastCompleteLevel -1, so the read
				// below finds a number.
				if (this.storage._get(new Array(new object[]{"self", "achievements", id})) == null) {
					object state = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					Reflect.setField(state, "count", count[0]);
					Reflect.setField(state, "lastCompleteLevel", -1);
					this.storage._set(new Array(new object[]{"self", "achievements", id}), state);
				}
				else {
					this.storage._set(new Array(new object[]{"self", "achievements", id, "count"}), count[0]);
				}
				Array levels = (Array) Reflect.field(simple, "levels");
				int complete = Runtime.toInt(this.storage._get(new Array(new object[]{"self", "achievements", id, "lastCompleteLevel"})));
				int reached = complete;
				// Levels must be ordered by rising count, because the loop stops at the first
				// unmet one. Counts [5, 10, 20] with complete -1 and count 12 give reached 1.
				while (reached + 1 < levels.length && count[0] >= Runtime.toInt(Reflect.field(levels.__get(reached + 1), "count"))) {
					reached++;
				}
				if (reached > complete) {
					this.storage._set(new Array(new object[]{"self", "achievements", id, "lastCompleteLevel"}), reached);
					// An already waiting lastRewardTime is kept, so the earlier time stands while
					// rewards pile up.
					if (this.storage._get(new Array(new object[]{"self", "achievements", id, "lastRewardTime"})) == null) {
						this.storage._set(new Array(new object[]{"self", "achievements", id, "lastRewardTime"}), time);
					}
				}
			}
		}

		/// <summary>
		/// Gives the reward of the next level of the achievement, which its count must have reached.
		/// </summary>
		public virtual void collectAchievementReward(string achievementId, double time) {
			object def = this.defs._get(new Array(new object[]{"achievements", achievementId}));
			object simple = (def != null) ? this.getSimpleLogic(def) : null;
			if (simple == null) {
				throw HaxeException.wrap("Value is null! (achievements." + achievementId + ")");
			}
			object taken = this.storage._get(new Array(new object[]{"self", "achievements", achievementId, "lastTakenRewardLevel"}));
			// No lastTakenRewardLevel yet means level 0 is next.
			int level = ((taken != null) ? Runtime.toInt(taken) : -1) + 1;
			Array levels = (Array) Reflect.field(simple, "levels");
			// Compares the stored count with this level's own threshold, not with
			// lastCompleteLevel; it throws when every level is taken or the count falls short.
			if (level >= levels.length || this.getCount(achievementId) < Runtime.toInt(Reflect.field(levels.__get(level), "count"))) {
				throw HaxeException.wrap("Уровень достижения " + achievementId + " не достигнут");
			}
			object realReward = Reflect.field(levels.__get(level), "realReward");
			// A missing or non-positive realReward pays nothing, yet the level still counts as
			// taken.
			if (realReward != null && Runtime.toInt(realReward) > 0) {
				this.player.addResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", realReward), ResourceChangeReason.AchievementCollect(achievementId));
			}
			// Example: taken 0 and lastCompleteLevel 2 give level 1, which sets lastRewardTime to
			// time; taking level 2 afterwards deletes it.
			this.storage._set(new Array(new object[]{"self", "achievements", achievementId, "lastTakenRewardLevel"}), level);
			// A reward still waits while a later level is complete.
			if (level < Runtime.toInt(this.storage._get(new Array(new object[]{"self", "achievements", achievementId, "lastCompleteLevel"})))) {
				this.storage._set(new Array(new object[]{"self", "achievements", achievementId, "lastRewardTime"}), time);
			}
			else {
				this.storage._delete(new Array(new object[]{"self", "achievements", achievementId, "lastRewardTime"}));
			}
		}
	}
}
