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


} // end namespace evtedor.modules


namespace evtedor.modules {
	using haxe.lang;
	using haxe.root;

	/// <summary>
	/// Missions: each defs.missions.&lt;defId&gt; (of its type, the key of self.missions.currentMissions)
	/// is a chain of stages; a stage offers a quest for each reputation it names ("force",
	/// "loyality"), of its quests ([{questId}], picked by the weight of defs quests.&lt;questId&gt;) with
	/// one of its rewards ([{rewardId}], picked by the weight of rewards.&lt;rewardId&gt;). The player
	/// starts a stage for one reputation; its quest counts its condition (as the ConditionProcessor
	/// reads it from the command's events) up to its count, its reward is then collected and the next
	/// stage goes on; after the last the mission is finished. The state is, as the client's
	/// MissionState reads it, self.missions.currentMissions.&lt;type&gt; = {defId, currentStageIndex (-1
	/// before the first stage starts), currentStageReputationType, questStates (a stage's quests by
	/// reputation: {defId, count, requiredCount, reward: {resource: {type, amount}}, rewardId,
	/// rewardReceived}), finished, seen, endTime}; the client takes questStates whole.
	/// </summary>
	public class MissionsModule : global::haxe.lang.HxObject {
		public evtedor.Context context;
		public ConditionProcessor conditionProcessor;

		public MissionsModule(evtedor.Context context, ConditionProcessor conditionProcessor) {
			this.context = context;
			this.conditionProcessor = conditionProcessor;
		}

		object getMissionDef(string defId) {
			object def = this.context.defs._get(new Array(new object[]{"missions", defId}));
			if (def == null) {
				throw HaxeException.wrap("Value is null! (missions." + defId + ")");
			}
			return def;
		}

		object getMission(string missionType) {
			return this.context.storage._get(new Array(new object[]{"self", "missions", "currentMissions", missionType}));
		}

		/// <summary>
		/// The quest of the stage the player plays, null before a stage starts.
		/// </summary>
		object getCurrentQuest(object mission) {
			int stage = Runtime.toInt(Reflect.field(mission, "currentStageIndex"));
			object reputation = Reflect.field(mission, "currentStageReputationType");
			return (stage >= 0 && reputation != null) ? Reflect.field(((Array) Reflect.field(mission, "questStates")).__get(stage), Runtime.toString(reputation)) : null;
		}

		object getQuestDef(object mission, object quest) {
			return Reflect.field(Reflect.field(this.getMissionDef(Runtime.toString(Reflect.field(mission, "defId"))), "quests"), Runtime.toString(Reflect.field(quest, "defId")));
		}

		void setMissionField(string missionType, string field, object value) {
			this.context.storage._set(new Array(new object[]{"self", "missions", "currentMissions", missionType, field}), value);
		}

		/// <summary>
		/// Sets a field of the current quest: its stages are written whole, as the client takes them.
		/// </summary>
		void setQuestField(string missionType, string field, object value) {
			object mission = this.getMission(missionType);
			object questStates = evtedor.core.CopyObject.copyObjectDynamic(Reflect.field(mission, "questStates"));
			Reflect.setField(Reflect.field(((Array) questStates).__get(Runtime.toInt(Reflect.field(mission, "currentStageIndex"))), Runtime.toString(Reflect.field(mission, "currentStageReputationType"))), field, value);
			this.setMissionField(missionType, "questStates", questStates);
		}

		/// <summary>
		/// A quest of the offer ({quests, rewards}) picked by weight, with a reward picked by weight;
		/// the reward shows as its first resource.
		/// </summary>
		object getStageQuest(object def, object offer) {
			object quest = this.context.modules.random.weightedRandom(Reflect.field(offer, "quests"), new MissionsModule_getStageQuest_216__Fun(Reflect.field(def, "quests")));
			object reward = this.context.modules.random.weightedRandom(Reflect.field(offer, "rewards"), new MissionsModule_getStageQuest_292__Fun(Reflect.field(def, "rewards")));
			string questId = Runtime.toString(Reflect.field(quest, "questId"));
			object state = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(state, "defId", questId);
			Reflect.setField(state, "count", 0);
			Reflect.setField(state, "requiredCount", Reflect.field(Reflect.field(Reflect.field(def, "quests"), questId), "count"));
			object rewardState = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			if (reward != null) {
				string rewardId = Runtime.toString(Reflect.field(reward, "rewardId"));
				Reflect.setField(state, "rewardId", rewardId);
				object resources = Reflect.field(Reflect.field(Reflect.field(Reflect.field(def, "rewards"), rewardId), "reward"), "resources");
				Array types = (resources != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources) : new Array(new object[0]);
				if (types.length > 0) {
					object resource = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					Reflect.setField(resource, "type", types.__get(0));
					Reflect.setField(resource, "amount", Reflect.field(resources, Runtime.toString(types.__get(0))));
					Reflect.setField(rewardState, "resource", resource);
				}
			}
			Reflect.setField(state, "reward", rewardState);
			return state;
		}

		/// <summary>
		/// Offers the mission: the quests of each of its stages, for each reputation the stage names.
		/// </summary>
		void offerMission(string defId, string missionType, double time) {
			object def = this.getMissionDef(defId);
			Array stages = (Array) Reflect.field(def, "stages");
			Array questStates = new Array(new object[0]);
			for (int i = 0; i < stages.length; i++) {
				object stage = stages.__get(i);
				object quests = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
				Array reputations = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(stage);
				for (int j = 0; j < reputations.length; j++) {
					string reputation = Runtime.toString(reputations.__get(j));
					Reflect.setField(quests, reputation, this.getStageQuest(def, Reflect.field(stage, reputation)));
				}
				questStates.push(quests);
			}
			object mission = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(mission, "defId", defId);
			Reflect.setField(mission, "currentStageIndex", -1);
			Reflect.setField(mission, "questStates", questStates);
			Reflect.setField(mission, "finished", false);
			Reflect.setField(mission, "seen", false);
			object duration = Reflect.field(def, "duration");
			if (duration != null) {
				Reflect.setField(mission, "endTime", time + Runtime.toDouble(duration));
			}
			this.context.storage._set(new Array(new object[]{"self", "missions", "currentMissions", missionType}), mission);
		}

		/// <summary>
		/// Offers every mission of the defs whose type the player has none of.
		/// </summary>
		public virtual void updateMissions(double time) {
			object missions = this.context.defs._get(new Array(new object[]{"missions"}));
			if (missions == null) {
				return;
			}
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(missions);
			for (int i = 0; i < ids.length; i++) {
				string defId = Runtime.toString(ids.__get(i));
				string missionType = Runtime.toString(Reflect.field(Reflect.field(missions, defId), "type"));
				if (this.getMission(missionType) == null) {
					this.offerMission(defId, missionType, time);
				}
			}
		}

		/// <summary>
		/// Counts the events of the command into the quest each mission plays; a quest that reaches
		/// its count is completed.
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
				object quest = Runtime.toBool(Reflect.field(mission, "finished")) ? null : this.getCurrentQuest(mission);
				int needed = (quest != null) ? Runtime.toInt(Reflect.field(quest, "requiredCount")) : 0;
				if (quest == null || Runtime.toInt(Reflect.field(quest, "count")) >= needed) {
					continue;
				}
				int[] count = new int[]{Runtime.toInt(Reflect.field(quest, "count"))};
				this.conditionProcessor.processCondition(Reflect.field(this.getQuestDef(mission, quest), "condition"), new MissionsModule_processQuestsCompleteConditions_668__Fun(count));
				int reached = System.Math.Min(count[0], needed);
				if (reached != Runtime.toInt(Reflect.field(quest, "count"))) {
					this.setQuestField(missionType, "count", reached);
				}
				if (reached >= needed) {
					this.context.modules.commandEvents.events.push(evtedor.Event.CompleteMission(missionType));
				}
			}
		}

		/// <summary>
		/// The player starts the offered stage for a reputation: the first stage of a new mission, or
		/// the stage after a collected one.
		/// </summary>
		public virtual void startStageQuest(string missionType, string reputation, double time) {
			object mission = this.getMission(missionType);
			if (mission == null || Runtime.toBool(Reflect.field(mission, "finished")) || Reflect.field(mission, "currentStageReputationType") != null) {
				throw HaxeException.wrap("Нет нового задания миссии " + missionType);
			}
			int stage = System.Math.Max(Runtime.toInt(Reflect.field(mission, "currentStageIndex")), 0);
			if (Reflect.field(((Array) Reflect.field(mission, "questStates")).__get(stage), reputation) == null) {
				throw HaxeException.wrap("Нет задания " + reputation + " миссии " + missionType);
			}
			this.setMissionField(missionType, "currentStageIndex", stage);
			this.setMissionField(missionType, "currentStageReputationType", reputation);
		}

		/// <summary>
		/// The real price of completing the current quest at once: its skipCost, 0 with none.
		/// </summary>
		public virtual int calculateSkipCost(string missionType) {
			object mission = this.getMission(missionType);
			object quest = (mission != null) ? this.getCurrentQuest(mission) : null;
			object cost = (quest != null) ? Reflect.field(this.getQuestDef(mission, quest), "skipCost") : null;
			return (cost != null) ? Runtime.toInt(cost) : 0;
		}

		public virtual void skipStageQuest(string missionType) {
			object mission = this.getMission(missionType);
			object quest = (mission != null) ? this.getCurrentQuest(mission) : null;
			if (quest == null || Runtime.toInt(Reflect.field(quest, "count")) >= Runtime.toInt(Reflect.field(quest, "requiredCount"))) {
				throw HaxeException.wrap("Нет активного задания миссии " + missionType);
			}
			int cost = this.calculateSkipCost(missionType);
			if (cost > 0) {
				this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.SkipMissionQuest(Runtime.toString(Reflect.field(quest, "defId")), Runtime.toString(Reflect.field(mission, "currentStageReputationType")), Runtime.toInt(Reflect.field(quest, "count"))), false, null);
			}
			this.setQuestField(missionType, "count", Reflect.field(quest, "requiredCount"));
		}

		/// <summary>
		/// Gives the reward of the completed quest (forceCollect gives it for one still counting too);
		/// the next stage then waits to be started, or the mission is finished after its last. Returns
		/// what was received, as {reward}.
		/// </summary>
		public virtual object collectMissionQuestReward(string missionType, double time, bool forceCollect) {
			object mission = this.getMission(missionType);
			object quest = (mission != null) ? this.getCurrentQuest(mission) : null;
			if (quest == null || Runtime.toBool(Reflect.field(quest, "rewardReceived")) || (!forceCollect && Runtime.toInt(Reflect.field(quest, "count")) < Runtime.toInt(Reflect.field(quest, "requiredCount")))) {
				throw HaxeException.wrap("Задание миссии " + missionType + " не выполнено");
			}
			object def = this.getMissionDef(Runtime.toString(Reflect.field(mission, "defId")));
			object rewardId = Reflect.field(quest, "rewardId");
			Array received = new Array(new object[0]);
			if (rewardId != null) {
				received = this.context.modules.player.recieveRewards(Reflect.field(Reflect.field(Reflect.field(def, "rewards"), Runtime.toString(rewardId)), "reward"), new DynamicObject(new int[0], new object[0], new int[0], new double[0]), ResourceChangeReason.QuestReward(Runtime.toString(Reflect.field(quest, "defId"))), false, time);
			}
			this.setQuestField(missionType, "rewardReceived", true);
			int next = Runtime.toInt(Reflect.field(mission, "currentStageIndex")) + 1;
			if (next < ((Array) Reflect.field(mission, "questStates")).length) {
				this.setMissionField(missionType, "currentStageIndex", next);
				this.context.storage._delete(new Array(new object[]{"self", "missions", "currentMissions", missionType, "currentStageReputationType"}));
			}
			else {
				this.setMissionField(missionType, "finished", true);
				this.context.modules.commandEvents.events.push(evtedor.Event.FinishMission);
			}
			object result = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(result, "reward", received);
			return result;
		}

		/// <summary>
		/// A mission whose time (its endTime) is over ends.
		/// </summary>
		public virtual void finishMissionByTime(string missionType, double time) {
			object mission = this.getMission(missionType);
			object endTime = (mission != null) ? Reflect.field(mission, "endTime") : null;
			if (endTime == null || Runtime.toDouble(endTime) > time) {
				throw HaxeException.wrap("Время миссии " + missionType + " еще не вышло");
			}
			this.setMissionField(missionType, "finished", true);
		}

		public virtual object removeFinishedMission(string missionType, double time) {
			object mission = this.getMission(missionType);
			if (mission == null || !Runtime.toBool(Reflect.field(mission, "finished"))) {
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
			return mission != null && !Runtime.toBool(Reflect.field(mission, "finished"));
		}
	}
}
