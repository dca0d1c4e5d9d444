using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Contracts of the airport: slots (self.airport.slots.&lt;slotId&gt; = {data, state}) offer a contract
	/// each, picked by weight among defs.contracts.types (data = {contractType, icon, levelInfo:
	/// {cost, duration, baseReward, totalValue}}). A contract is started for its cost, runs its
	/// duration (state = {stateId: "Processing", startTime, endTime}), and its reward is collected when it
	/// is over ("Finished"); the slot is then offered a new contract. defs.contracts.slots is the
	/// number of slots; replaceSpeedUpCost prices replacing an offer and speedUpCost.time (real per
	/// second) finishing one early.
	/// </summary>
	public class ContractsModule : HxObject {
		public evtedor.Context context;
		public ConditionProcessor conditionProcessor;

		public ContractsModule(evtedor.Context context, ConditionProcessor conditionProcessor) {
			this.context = context;
			this.conditionProcessor = conditionProcessor;
		}

		object getDefs() {
			return this.context.defs._get(new Array(new object[]{"contracts"}));
		}

		object getSlot(string slotId) {
			return this.context.storage._get(new Array(new object[]{"self", "airport", "slots", slotId}));
		}

		object getExistingSlot(string slotId) {
			object slot = this.getSlot(slotId);
			if (slot == null) {
				throw HaxeException.wrap("Нет контракта в слоте " + slotId);
			}
			return slot;
		}

		string getStateId(object slot) {
			return Runtime.toString(Reflect.field(Reflect.field(slot, "state"), "stateId"));
		}

		void setState(string slotId, string stateId, double startTime, double endTime) {
			this.context.storage._set(new Array(new object[]{"self", "airport", "slots", slotId, "state"}), new DynamicObject(new int[]{912399436}, new object[]{stateId}, new int[]{99632527, 790726024}, new double[]{startTime, endTime}));
		}

		/// <summary>
		/// A new contract, picked by weight, offered in the slot.
		/// </summary>
		void offerContract(string slotId, double time) {
			object types = Reflect.field(this.getDefs(), "types");
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(types);
			Array defsList = new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				object def = evtedor.core.CopyObject.copyObjectDynamic(Reflect.field(types, Runtime.toString(ids.__get(i))));
				Reflect.setField(def, "contractType", ids.__get(i));
				defsList.push(def);
			}
			object chosen = this.context.modules.random.weightedRandom(defsList, new ContractsModule_chooseContractRewardCategory_419__Fun());
			if (chosen == null) {
				return;
			}
			object data = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(data, "contractType", Reflect.field(chosen, "contractType"));
			Reflect.setField(data, "icon", Reflect.field(chosen, "icon"));
			Reflect.setField(data, "levelInfo", Reflect.field(chosen, "levelInfo"));
			// The slot's data and state are set in place: the client's contract model keeps its slot.
			this.context.storage._set(new Array(new object[]{"self", "airport", "slots", slotId, "data"}), data);
			this.setState(slotId, "Ready", time, time);
		}

		/// <summary>
		/// Fills every empty slot with an offer and completes the contracts whose time is over.
		/// </summary>
		public virtual void updateContracts(double time) {
			object defs = this.getDefs();
			if (defs == null) {
				return;
			}
			int slots = Runtime.toInt(Reflect.field(defs, "slots"));
			for (int i = 0; i < slots; i++) {
				this.updateContract(Std.@string(i), false, false, time);
			}
		}

		public virtual void updateContract(string slotId, bool needAvailableToAddCheck, bool speedUp, double time) {
			object slot = this.getSlot(slotId);
			if (slot == null) {
				if (needAvailableToAddCheck && this.getAvailableContracts() <= 0) {
					return;
				}
				this.offerContract(slotId, time);
				return;
			}
			object state = Reflect.field(slot, "state");
			if (this.getStateId(slot) == "Processing" && (speedUp || Runtime.toDouble(Reflect.field(state, "endTime")) <= time)) {
				this.setState(slotId, "Finished", Runtime.toDouble(Reflect.field(state, "startTime")), time);
				this.context.modules.commandEvents.events.push(evtedor.Event.CompleteContract(Runtime.toInt(Reflect.field(Reflect.field(Reflect.field(slot, "data"), "levelInfo"), "totalValue"))));
			}
		}

		/// <summary>
		/// How many more contracts may run now: the slots less those running.
		/// </summary>
		public virtual int getAvailableContracts() {
			object defs = this.getDefs();
			if (defs == null) {
				return 0;
			}
			int running = 0;
			object slots = this.context.storage._get(new Array(new object[]{"self", "airport", "slots"}));
			Array ids = (slots != null) ? Reflect.fields(slots) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				if (this.getStateId(Reflect.field(slots, Runtime.toString(ids.__get(i)))) == "Processing") {
					running++;
				}
			}
			return Runtime.toInt(Reflect.field(defs, "slots")) - running;
		}

		public virtual void startContract(string slotId, bool spendReal, double time) {
			object slot = this.getExistingSlot(slotId);
			if (this.getStateId(slot) != "Ready") {
				throw HaxeException.wrap("Контракт в слоте " + slotId + " уже начат");
			}
			object levelInfo = Reflect.field(Reflect.field(slot, "data"), "levelInfo");
			object cost = Reflect.field(levelInfo, "cost");
			if (cost != null) {
				this.context.modules.player.spendResources(cost, ResourceChangeReason.StartContract(Runtime.toString(Reflect.field(Reflect.field(slot, "data"), "contractType"))), spendReal, null);
			}
			this.setState(slotId, "Processing", time, time + Runtime.toDouble(Reflect.field(levelInfo, "duration")));
		}

		/// <summary>
		/// Ends a running contract; before its time only for real (speedUp).
		/// </summary>
		public virtual void finishContract(string slotId, bool speedUp, double time) {
			object slot = this.getExistingSlot(slotId);
			if (this.getStateId(slot) != "Processing") {
				throw HaxeException.wrap("Контракт в слоте " + slotId + " не идет");
			}
			double endTime = Runtime.toDouble(Reflect.field(Reflect.field(slot, "state"), "endTime"));
			if (endTime > time) {
				if (!speedUp) {
					throw HaxeException.wrap("Контракт в слоте " + slotId + " еще не закончен");
				}
				object levelInfo = Reflect.field(Reflect.field(slot, "data"), "levelInfo");
				int cost = this.context.modules.resourceExchange.exchangeTime(endTime - time, Runtime.toDouble(Reflect.field(levelInfo, "duration")), "contracts");
				this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.ContractSpeedUp(Runtime.toString(Reflect.field(Reflect.field(slot, "data"), "contractType"))), false, null);
			}
			this.updateContract(slotId, false, true, time);
		}

		/// <summary>
		/// Gives the reward of a completed contract and offers a new one in its slot.
		/// </summary>
		public virtual object collectContractReward(string slotId, double time) {
			object slot = this.getExistingSlot(slotId);
			if (this.getStateId(slot) != "Finished") {
				throw HaxeException.wrap("Контракт в слоте " + slotId + " не выполнен");
			}
			object data = Reflect.field(slot, "data");
			object reward = Reflect.field(Reflect.field(data, "levelInfo"), "baseReward");
			Array received = this.context.modules.player.recieveRewards(reward, new DynamicObject(new int[0], new object[0], new int[0], new double[0]), ResourceChangeReason.ContractReward(Runtime.toString(Reflect.field(data, "contractType"))), true, time);
			object count = this.context.storage._get(new Array(new object[]{"self", "airport", "completedCount"}));
			this.context.storage._set(new Array(new object[]{"self", "airport", "completedCount"}), ((count != null) ? Runtime.toInt(count) : 0) + 1);
			this.context.modules.commandEvents.events.push(evtedor.Event.CollectContractReward);
			this.offerContract(slotId, time);
			return received;
		}

		/// <summary>
		/// Replaces an offered contract by another, for defs.contracts.replaceSpeedUpCost real.
		/// </summary>
		public virtual void replaceContract(string slotId, double time) {
			object slot = this.getExistingSlot(slotId);
			if (this.getStateId(slot) != "Ready") {
				throw HaxeException.wrap("Контракт в слоте " + slotId + " нельзя заменить");
			}
			object cost = Reflect.field(this.getDefs(), "replaceSpeedUpCost");
			if (cost != null && Runtime.toInt(cost) > 0) {
				this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.ContractReplaceSpeedUp, false, null);
			}
			this.offerContract(slotId, time);
		}

		public virtual void resetCompletedContractsCount(double time) {
			object cost = Reflect.field(this.getDefs(), "completedCountResetCost");
			if (cost != null) {
				this.context.modules.player.spendResources(cost, ResourceChangeReason.CompletedContractsCountReset, false, null);
			}
			this.context.storage._set(new Array(new object[]{"self", "airport", "completedCount"}), 0);
		}

		/// <summary>
		/// Resources that the dock could not hold wait at the airport (self.airport.overhead) until
		/// the player collects them.
		/// </summary>
		public virtual void collectOverheadResources(double time) {
			object overhead = this.context.storage._get(new Array(new object[]{"self", "airport", "overhead"}));
			if (overhead != null) {
				this.context.modules.player.addResources(overhead, ResourceChangeReason.DockResources);
				this.context.storage._delete(new Array(new object[]{"self", "airport", "overhead"}));
			}
			this.context.storage._set(new Array(new object[]{"self", "airport", "lastOverheadTime"}), time);
		}

		/// <summary>
		/// The share of plundered resources that contracts protect: none, the contracts keep no
		/// resources of the base.
		/// </summary>
		public virtual object applyPlundering(object resourcesReturns) {
			return new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
		}
	}
}
