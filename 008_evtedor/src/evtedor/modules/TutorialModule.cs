using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The tutorial: one stage at a time (self.tutorialStage), the stages waiting for it
	/// (self.tutorialStageQueue) and those done (self.tutorialStagesDone). A stage is defs.tutorial.&lt;id&gt;:
	/// its actions are the commands it waits for (an action with "execute" runs that override in
	/// place of the command), nextStage follows it, restriction must be met for it to start, and a
	/// mainTutor stage ends the main tutorial when it has no next stage. Stages the defs lack are never
	/// started.
	/// </summary>
	public class TutorialModule : HxObject {
		public evtedor.Context context;
		public evtedor.modules.tutorial.CommandsOverride commandsOverride;
		public evtedor.modules.tutorial.CommandsOverride resourcesHelper;
		public evtedor.modules.tutorial.CheatTutorialHelper cheats;
		public evtedor.modules.tutorial.TutorialListener listener;
		public evtedor.modules.tutorial.PlayerLevelTutorialListener levelListener;

		public TutorialModule(evtedor.Context context) {
			this.context = context;
			this.commandsOverride = new evtedor.modules.tutorial.CommandsOverride(context);
			this.resourcesHelper = this.commandsOverride;
			this.cheats = new evtedor.modules.tutorial.CheatTutorialHelper(context, this.commandsOverride);
			this.listener = new evtedor.modules.tutorial.TutorialListener(context);
			context.modules.mapStorage.changeHandler.addListener(this.listener);
			this.levelListener = new evtedor.modules.tutorial.PlayerLevelTutorialListener(context);
			context.modules.player.levelChanged.push(new Closure(this.levelListener, "levelChanged", 729430992));
		}

		object self() {
			return Runtime.getField(this.context.storage.data, "self", 1280347020, true);
		}

		object selfField(string name) {
			object self = this.self();
			return (self != null) ? Reflect.field(self, name) : null;
		}

		public virtual string getCurrentStage() {
			return Runtime.toString(this.selfField("tutorialStage"));
		}

		public virtual bool isStageDone(string stageId) {
			object done = this.selfField("tutorialStagesDone");
			object stage = (done != null) ? Reflect.field(done, stageId) : null;
			return stage != null && Runtime.toBool(stage);
		}

		Array getQueue() {
			Array queue = (Array) this.selfField("tutorialStageQueue");
			return (queue != null) ? (Array) evtedor.core.CopyObject.copyObjectDynamic(queue) : new Array(new object[0]);
		}

		object getStageDef(string stageId) {
			object tutorial = this.context.defs._get(new Array(new object[]{"tutorial"}));
			return (tutorial != null) ? Reflect.field(tutorial, stageId) : null;
		}

		bool canStart(string stageId, object def) {
			if (def == null || this.isStageDone(stageId)) {
				return false;
			}
			object restriction = Reflect.field(def, "restriction");
			return restriction == null || this.context.modules.restrictions.areRestrictionsMet(restriction);
		}

		/// <summary>
		/// What the current stage makes of a command: it overrides it, it waits for it, or it has no
		/// part in it.
		/// </summary>
		public virtual TutorialStateOfCommand getCommandState(string name, Array args) {
			string stage = this.getCurrentStage();
			object def = (stage != null) ? this.getStageDef(stage) : null;
			Array actions = (def != null) ? (Array) Reflect.field(def, "actions") : null;
			if (actions == null) {
				return TutorialStateOfCommand.none;
			}
			for (int i = 0; i < actions.length; i++) {
				object action = actions.__get(i);
				if (Runtime.toString(Reflect.field(action, "name")) != name) {
					continue;
				}
				object execute = Reflect.field(action, "execute");
				if (execute != null) {
					object overrideArgs = Reflect.field(action, "args");
					return TutorialStateOfCommand.commandWithOverride(execute, (overrideArgs != null) ? (Array) overrideArgs : args, stage, def);
				}
				return TutorialStateOfCommand.commandWithoutOverride(name, stage, def);
			}
			return TutorialStateOfCommand.none;
		}

		public virtual object execute(double time, TutorialStateOfCommand state) {
			TutorialStateOfCommand_commandWithOverride command = (TutorialStateOfCommand_commandWithOverride) state;
			return this.commandsOverride.run(Runtime.toString(command.overridedMethodField), command.args, time);
		}

		/// <summary>
		/// Marks the stage done and moves on: to its nextStage, else to the first stage waiting.
		/// </summary>
		public virtual void completeStage(string stageId, object def) {
			this.context.storage._set(new Array(new object[]{"self", "tutorialStagesDone", stageId}), true);
			if (this.getCurrentStage() == stageId) {
				this.context.storage._delete(new Array(new object[]{"self", "tutorialStage"}));
			}
			string next = Runtime.toString(Reflect.field(def, "nextStage"));
			if (next != null) {
				this.setTutorStage(next, TutorialPriority.dropCurrent);
			}
			else if (Reflect.hasField(def, "mainTutor") && Runtime.toBool(Reflect.field(def, "mainTutor"))) {
				this.context.storage._set(new Array(new object[]{"self", "tutorDoneSessionNumber"}), this.selfField("sessionNumber"));
			}
			this.releaseTutorStage();
		}

		public virtual void setTutorStage(string stageId) {
			this.setTutorStage(stageId, TutorialPriority.atBottomOfQueue);
		}

		/// <summary>
		/// Starts a stage or queues it: dropCurrent replaces the current stage, atTopOfQueue starts it
		/// now and puts the current one first in the queue, atBottomOfQueue starts it only when no
		/// stage runs and else queues it last. A stage done, already waiting, or whose restriction is
		/// not met is left alone.
		/// </summary>
		public virtual void setTutorStage(string stageId, TutorialPriority priority) {
			object def = this.getStageDef(stageId);
			string current = this.getCurrentStage();
			Array queue = this.getQueue();
			if (current == stageId || queue.indexOf(stageId, null) > -1 || !this.canStart(stageId, def)) {
				return;
			}
			if (current == null || priority._hx_index == TutorialPriority.dropCurrent._hx_index) {
				this.context.storage._set(new Array(new object[]{"self", "tutorialStage"}), stageId);
				return;
			}
			if (priority._hx_index == TutorialPriority.atTopOfQueue._hx_index) {
				queue.unshift(current);
				this.context.storage._set(new Array(new object[]{"self", "tutorialStage"}), stageId);
			}
			else {
				queue.push(stageId);
			}
			this.context.storage._set(new Array(new object[]{"self", "tutorialStageQueue"}), queue);
		}

		/// <summary>
		/// With no stage running, starts the first waiting stage that can start; the others before it
		/// leave the queue.
		/// </summary>
		public virtual void releaseTutorStage() {
			if (this.getCurrentStage() != null) {
				return;
			}
			Array queue = this.getQueue();
			if (queue.length == 0) {
				return;
			}
			string next = null;
			while (queue.length > 0 && next == null) {
				string stageId = Runtime.toString(queue.shift());
				if (this.canStart(stageId, this.getStageDef(stageId))) {
					next = stageId;
				}
			}
			this.context.storage._set(new Array(new object[]{"self", "tutorialStageQueue"}), queue);
			if (next != null) {
				this.context.storage._set(new Array(new object[]{"self", "tutorialStage"}), next);
			}
		}

		/// <summary>
		/// Stages that asked to be offered in a later session (self.tutorialSessionListeners).
		/// </summary>
		public virtual void addSessionListener(string stageId) {
			this.context.storage._set(new Array(new object[]{"self", "tutorialSessionListeners", stageId}), true);
		}

		/// <summary>
		/// A new session offers the stages that waited for it and starts the first one waiting.
		/// </summary>
		public virtual void sessionStart() {
			object listeners = this.selfField("tutorialSessionListeners");
			if (listeners != null) {
				Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(listeners);
				for (int i = 0; i < ids.length; i++) {
					string stageId = Runtime.toString(ids.__get(i));
					this.context.storage._delete(new Array(new object[]{"self", "tutorialSessionListeners", stageId}));
					this.setTutorStage(stageId, TutorialPriority.atBottomOfQueue);
				}
			}
			this.releaseTutorStage();
		}

		public virtual bool checkMainTutorialDone() {
			return this.selfField("tutorDoneSessionNumber") != null || this.isStageDone(ReservedTutorId.FinalStage);
		}

		public virtual void battleStart() {
			object count = this.selfField("tutorialBattleCnt");
			this.context.storage._set(new Array(new object[]{"self", "tutorialBattleCnt"}), ((count != null) ? Runtime.toInt(count) : 0) + 1);
		}

		public virtual void battleRetreat() {
			this.releaseTutorStage();
		}

		/// <summary>
		/// A battle ended: the stage waiting for "battleEnd" completes (the battle's actions and
		/// duration are the command's arguments).
		/// </summary>
		public virtual void battleEndListener(Array actions, double duration) {
			TutorialStateOfCommand state = this.getCommandState("battleEnd", new Array(new object[]{actions, duration}));
			TutorialStateOfCommand_commandWithoutOverride waiting = state as TutorialStateOfCommand_commandWithoutOverride;
			if (waiting != null) {
				this.completeStage(waiting.currentStage, waiting.def);
			}
		}

		/// <summary>
		/// A cell opened: the stage its def names (captureTutorialStage) starts, and the cell is
		/// kept as the one the tutorial captured.
		/// </summary>
		public virtual void cellOpened(string cellId) {
			object cellDef = this.context.defs._get(new Array(new object[]{"globalMap", "cells", cellId}));
			string stageId = (cellDef != null) ? Runtime.toString(Reflect.field(cellDef, "captureTutorialStage")) : null;
			if (stageId != null) {
				this.context.storage._set(new Array(new object[]{"self", "tutorialCapturedCellId"}), cellId);
				this.setTutorStage(stageId, TutorialPriority.atTopOfQueue);
			}
		}

		public virtual void mineLost(string cellId) {
			this.setTutorStage(ReservedTutorId.MineLost, TutorialPriority.atBottomOfQueue);
		}

		/// <summary>
		/// Out of the clan, the clan chat stage can no longer be done: it stops.
		/// </summary>
		public virtual void leaveClan() {
			if (this.getCurrentStage() == ReservedTutorId.Clan3Chat) {
				this.context.storage._delete(new Array(new object[]{"self", "tutorialStage"}));
				this.releaseTutorStage();
			}
		}

		public virtual void setStrengthenTutorComplete() {
			this.context.storage._set(new Array(new object[]{"self", "tutorialStagesDone", ReservedTutorId.Strengthen}), true);
		}

		public virtual void tryStartLockHeroTutor() {
			this.setTutorStage(ReservedTutorId.LockHero, TutorialPriority.atBottomOfQueue);
		}

		public virtual void tryStartHeroFuseTutor(int heroId) {
			this.setTutorStage(ReservedTutorId.HeroFuse, TutorialPriority.atBottomOfQueue);
		}

		public virtual void tryStartExpCardTutorial() {
			this.setTutorStage(ReservedTutorId.ExpCard, TutorialPriority.atBottomOfQueue);
		}

		public virtual void tryRegisterHeroFiltersTutor() {
			if (!this.isStageDone(ReservedTutorId.HeroFilters)) {
				this.addSessionListener(ReservedTutorId.HeroFilters);
			}
		}

		public virtual void RealPlayerOnGlobalMap() {
			this.setTutorStage(ReservedTutorId.RealPlayerOnGlobalMap, TutorialPriority.atBottomOfQueue);
		}
	}
}
