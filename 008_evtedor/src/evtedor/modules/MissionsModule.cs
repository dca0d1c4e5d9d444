namespace evtedor.modules {
/// <summary>
/// Weight key for the weighted pick of stage quests. It looks up each quest's weight in allQuests
/// by questId and truncates it to int.
/// </summary>
public class MissionsModule_getStageQuest_216__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_getStageQuest_216__Fun(object allQuests) : base(1, 1) {
		this.allQuests = allQuests;
	}
	
	
	public  object allQuests;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object quest = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		return ((double) (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.allQuests, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(quest, "questId", 378472541, true))), "weight", 27685240, true))) )) );
	}
	
}


/// <summary>
/// Same weighting for rewards, keyed by rewardId in allRewards.
/// </summary>
public class MissionsModule_getStageQuest_292__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_getStageQuest_292__Fun(object allRewards) : base(1, 1) {
		this.allRewards = allRewards;
	}
	
	
	public  object allRewards;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object reward = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		return ((double) (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.allRewards, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "rewardId", 443241770, true))), "weight", 27685240, true))) )) );
	}
	
}


/// <summary>
/// Folds condition results into currentCount[0]. Index 1 replaces the count and index 2 adds to it,
/// so the order of results matters; index 0 leaves it unchanged.
/// </summary>
public class MissionsModule_processQuestsCompleteConditions_668__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_processQuestsCompleteConditions_668__Fun(int[] currentCount) : base(1, 0) {
		this.currentCount = currentCount;
	}
	
	
	public  int[] currentCount;
	
	public  override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.modules.ConditionResult result = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((evtedor.modules.ConditionResult) ((object) (__fn_float1) )) : (((evtedor.modules.ConditionResult) (__fn_dyn1) )) );
		{
			int _g = result._hx_index;
			switch (_g) {
				case 0:
				{
					break;
				}
				
				
				case 1:
				{
					this.currentCount[0] = ((int) (global::haxe.lang.Runtime.toInt(result.getParams().__get(0))) );
					break;
				}
				
				
				case 2:
				{
					this.currentCount[0] += ((int) (global::haxe.lang.Runtime.toInt(result.getParams().__get(0))) );
					break;
				}
				
				
			}
			
		}
		
		// Always returns true, so iteration is never stopped early.
		return true;
	}
	
}


/// <summary>
/// Same fold as the quest conditions, into completedConditions[0].
/// </summary>
public class MissionsModule_processMissionStartConditions_732__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_processMissionStartConditions_732__Fun(int[] completedConditions) : base(1, 0) {
		this.completedConditions = completedConditions;
	}
	
	
	public  int[] completedConditions;
	
	public  override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.modules.ConditionResult result = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((evtedor.modules.ConditionResult) ((object) (__fn_float1) )) : (((evtedor.modules.ConditionResult) (__fn_dyn1) )) );
		{
			int _g = result._hx_index;
			switch (_g) {
				case 0:
				{
					break;
				}
				
				
				case 1:
				{
					this.completedConditions[0] = ((int) (global::haxe.lang.Runtime.toInt(result.getParams().__get(0))) );
					break;
				}
				
				
				case 2:
				{
					this.completedConditions[0] += ((int) (global::haxe.lang.Runtime.toInt(result.getParams().__get(0))) );
					break;
				}
				
				
			}
			
		}
		
		return true;
	}
	
}


} // end namespace rambo.modules


namespace evtedor.modules {
	using haxe.lang;
	using haxe.root;

	/// <summary>
	/// Missions: each defs.missions.&lt;type&gt; is a chain of stages; a stage offers quests (quests:
	/// [{questId}], picked by the weight of defs quests.&lt;questId&gt;) and rewards (rewards: [{rewardId}],
	/// picked by the weight of rewards.&lt;rewardId&gt;). A quest counts its condition (as the
	/// ConditionProcessor reads it from the command's events) up to its count; its reward is then
	/// collected and the next stage offered; after the last stage the mission is finished. The state is
	/// self.missions.currentMissions.&lt;type&gt; = {stage, questId, rewardId, count, status ("new",
	/// "active", "completed", "finished"), startTime, seen}.
	/// </summary>
	public class MissionsModule : global::haxe.lang.HxObject {
		public evtedor.Context context;
		public ConditionProcessor conditionProcessor;

		public MissionsModule(evtedor.Context context, ConditionProcessor conditionProcessor) {
			this.context = context;
			this.conditionProcessor = conditionProcessor;
		}

		object getMissionDef(string missionType) {
			object def = this.context.defs._get(new Array(new object[]{"missions", missionType}));
			if (def == null) {
				throw HaxeException.wrap("Value is null! (missions." + missionType + ")");
			}
			return def;
		}

		object getMission(string missionType) {
			return this.context.storage._get(new Array(new object[]{"self", "missions", "currentMissions", missionType}));
		}

		object getQuestDef(string missionType, object mission) {
			return Reflect.field(Reflect.field(this.getMissionDef(missionType), "quests"), Runtime.toString(Reflect.field(mission, "questId")));
		}

		void setMissionField(string missionType, string field, object value) {
			this.context.storage._set(new Array(new object[]{"self", "missions", "currentMissions", missionType, field}), value);
		}

		/// <summary>
		/// Writes the stage's quest and reward, picked by weight, as a new quest of the mission.
		/// </summary>
		void offerStage(string missionType, int stageIndex, double time) {
			object def = this.getMissionDef(missionType);
			object stage = ((Array) Reflect.field(def, "stages")).__get(stageIndex);
			object quest = this.context.modules.random.weightedRandom(Reflect.field(stage, "quests"), new MissionsModule_getStageQuest_216__Fun(Reflect.field(def, "quests")));
			object reward = this.context.modules.random.weightedRandom(Reflect.field(stage, "rewards"), new MissionsModule_getStageQuest_292__Fun(Reflect.field(def, "rewards")));
			object mission = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(mission, "stage", stageIndex);
			Reflect.setField(mission, "questId", Reflect.field(quest, "questId"));
			Reflect.setField(mission, "rewardId", (reward != null) ? Reflect.field(reward, "rewardId") : null);
			Reflect.setField(mission, "count", 0);
			Reflect.setField(mission, "status", "new");
			Reflect.setField(mission, "startTime", time);
			Reflect.setField(mission, "seen", false);
			this.context.storage._set(new Array(new object[]{"self", "missions", "currentMissions", missionType}), mission);
		}

		/// <summary>
		/// Offers the first stage of every mission of the defs that the player has not had yet.
		/// </summary>
		public virtual void updateMissions(double time) {
			object missions = this.context.defs._get(new Array(new object[]{"missions"}));
			if (missions == null) {
				return;
			}
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(missions);
			for (int i = 0; i < types.length; i++) {
				string missionType = Runtime.toString(types.__get(i));
				if (this.getMission(missionType) == null) {
					this.offerStage(missionType, 0, time);
				}
			}
		}

		/// <summary>
		/// Counts the events of the command into every active quest; a quest that reaches its count is
		/// completed.
		/// </summary>
		public virtual void processMissions(double time) {
			object current = this.context.storage._get(new Array(new object[]{"self", "missions", "currentMissions"}));
			if (current == null) {
				return;
			}
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(current);
			for (int i = 0; i < types.length; i++) {
				string missionType = Runtime.toString(types.__get(i));
				object mission = Reflect.field(current, missionType);
				if (Runtime.toString(Reflect.field(mission, "status")) != "active") {
					continue;
				}
				object questDef = this.getQuestDef(missionType, mission);
				int[] count = new int[]{Runtime.toInt(Reflect.field(mission, "count"))};
				this.conditionProcessor.processCondition(Reflect.field(questDef, "condition"), new MissionsModule_processQuestsCompleteConditions_668__Fun(count));
				int needed = Runtime.toInt(Reflect.field(questDef, "count"));
				int reached = System.Math.Min(count[0], needed);
				if (reached != Runtime.toInt(Reflect.field(mission, "count"))) {
					this.setMissionField(missionType, "count", reached);
				}
				if (reached >= needed) {
					this.setMissionField(missionType, "status", "completed");
					this.context.modules.commandEvents.events.push(evtedor.Event.CompleteMission(missionType));
				}
			}
		}

		/// <summary>
		/// The player takes the offered quest, at a difficulty (the reputation it is played for).
		/// </summary>
		public virtual void startStageQuest(string missionType, string reputation, double time) {
			object mission = this.getMission(missionType);
			if (mission == null || Runtime.toString(Reflect.field(mission, "status")) != "new") {
				throw HaxeException.wrap("Нет нового задания миссии " + missionType);
			}
			this.setMissionField(missionType, "difficulty", reputation);
			this.setMissionField(missionType, "startTime", time);
			this.setMissionField(missionType, "status", "active");
		}

		/// <summary>
		/// The real price of completing the active quest at once: its skipCost, 0 with none.
		/// </summary>
		public virtual int calculateSkipCost(string missionType) {
			object mission = this.getMission(missionType);
			object questDef = (mission != null) ? this.getQuestDef(missionType, mission) : null;
			object cost = (questDef != null) ? Reflect.field(questDef, "skipCost") : null;
			return (cost != null) ? Runtime.toInt(cost) : 0;
		}

		public virtual void skipStageQuest(string missionType) {
			object mission = this.getMission(missionType);
			if (mission == null || Runtime.toString(Reflect.field(mission, "status")) != "active") {
				throw HaxeException.wrap("Нет активного задания миссии " + missionType);
			}
			int cost = this.calculateSkipCost(missionType);
			if (cost > 0) {
				string difficulty = Runtime.toString(Reflect.field(mission, "difficulty"));
				this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.SkipMissionQuest(Runtime.toString(Reflect.field(mission, "questId")), difficulty, Runtime.toInt(Reflect.field(mission, "count"))), false, null);
			}
			this.setMissionField(missionType, "count", Reflect.field(this.getQuestDef(missionType, mission), "count"));
			this.setMissionField(missionType, "status", "completed");
		}

		/// <summary>
		/// Gives the reward of the completed quest (forceCollect gives it for an active one too) and
		/// offers the next stage, or finishes the mission after its last. Returns what was received.
		/// </summary>
		public virtual object collectMissionQuestReward(string missionType, double time, bool forceCollect) {
			object mission = this.getMission(missionType);
			string status = (mission != null) ? Runtime.toString(Reflect.field(mission, "status")) : null;
			if (status != "completed" && !(forceCollect && status == "active")) {
				throw HaxeException.wrap("Задание миссии " + missionType + " не выполнено");
			}
			object def = this.getMissionDef(missionType);
			string rewardId = Runtime.toString(Reflect.field(mission, "rewardId"));
			object rewardDef = (rewardId != null) ? Reflect.field(Reflect.field(def, "rewards"), rewardId) : null;
			Array received = new Array(new object[0]);
			if (rewardDef != null) {
				received = this.context.modules.player.recieveRewards(Reflect.field(rewardDef, "reward"), new DynamicObject(new int[0], new object[0], new int[0], new double[0]), ResourceChangeReason.QuestReward(Runtime.toString(Reflect.field(mission, "questId"))), false, time);
			}
			int next = Runtime.toInt(Reflect.field(mission, "stage")) + 1;
			if (next < ((Array) Reflect.field(def, "stages")).length) {
				this.offerStage(missionType, next, time);
			}
			else {
				this.setMissionField(missionType, "status", "finished");
				this.context.modules.commandEvents.events.push(evtedor.Event.FinishMission);
			}
			return received;
		}

		/// <summary>
		/// A mission whose time (its def's duration from the start of its quest) is over ends.
		/// </summary>
		public virtual void finishMissionByTime(string missionType, double time) {
			object mission = this.getMission(missionType);
			object duration = Reflect.field(this.getMissionDef(missionType), "duration");
			if (mission == null || duration == null || Runtime.toDouble(Reflect.field(mission, "startTime")) + Runtime.toDouble(duration) > time) {
				throw HaxeException.wrap("Время миссии " + missionType + " еще не вышло");
			}
			this.setMissionField(missionType, "status", "finished");
		}

		public virtual object removeFinishedMission(string missionType, double time) {
			object mission = this.getMission(missionType);
			if (mission == null || Runtime.toString(Reflect.field(mission, "status")) != "finished") {
				throw HaxeException.wrap("Миссия " + missionType + " не закончена");
			}
			this.context.storage._delete(new Array(new object[]{"self", "missions", "currentMissions", missionType}));
			return mission;
		}

		/// <summary>
		/// Whether a story cell belongs to a mission the player still plays.
		/// </summary>
		public virtual bool checkStoryMission(object storyCellDef) {
			string missionType = (storyCellDef != null) ? Runtime.toString(Reflect.field(storyCellDef, "mission")) : null;
			object mission = (missionType != null) ? this.getMission(missionType) : null;
			return mission != null && Runtime.toString(Reflect.field(mission, "status")) != "finished";
		}
	}
}
