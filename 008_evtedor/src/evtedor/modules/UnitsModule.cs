/*
 * Trains units for squads that sit on training-ground map items. It computes how many units fit
 * and what recruiting costs, starts training by writing the ground's state and the squad's units,
 * and credits trained units as time passes. The recruit data built by
 * calculatePlayerSquadsUnitRecruit is passed to startTraining, and a PlayerRecruitingTransaction
 * collects it until submit charges the player. Squad units live under self.squads.<groundId>.units
 * as defId, count and an optional trainingCount, while the ground state holds stateId, startTime
 * and endTime. A ground goes from idle to training through startTraining, and back to idle through
 * finishTraining, updateTraining or abortTraining.
 */
using evtedor.core;
using evtedor.modules.perks;
using evtedor.modules.research;
using evtedor.modules._UnitsModule;
using evtedor._ReservedPerkEffectId;

namespace evtedor.modules
{
	public class UnitsModule
	{
		/// <summary>
		/// Stores the services used by the calculations and registers two change listeners on the
		/// map storage. The training-ground listener receives this module, and by that point every
		/// field is already assigned.
		/// </summary>
		public UnitsModule(DataStorage storage, DefStorage defs, StateMapStorage mapStorage, PlayerModule player, PerksQueries perks, ResearchQueries research, ResourceExchangeModule resourceExchange)
		{
			this.storage = storage;
			this.defs = defs;
			this.mapStorage = mapStorage;
			this.player = player;
			this.perks = perks;
			this.research = research;
			this.resourceExchange = resourceExchange;
			// For MapModule changes
			mapStorage.changeHandler.addListener(new TrainingGroundListener(this, storage, defs));
			mapStorage.changeHandler.addListener(new UnitMutatorListener(mapStorage, storage, defs));
		}

		/**
		 * Расчитывает максимальное количество места отряда
		 * @param	groundLevel Уровень плаца
		 * @param	unitDef Определение юнита
		 */
		public virtual int calculateUnitCapacity(int groundLevel, object unitDef)
		{
			// Capacity comes from the trainingGround definition whatever the ground's own defId
			// is, and groundLevel indexes its levels array directly.
			var mapItemDef = CastTools.to_TrainingGroundDef(NotNull(defs._get(Path("mapItems", "trainingGround"))));
			var bonusCapacity = ToInt(Field(Level(mapItemDef, groundLevel), "capacity"));
			var capacity = bonusCapacity + (int)new SelfPerkProvider(perks.storage, perks.defs, perks.idsProvider).getValue(ReservedPerkEffectId_Impl_.toPerkEffectId("TrainingGroundCapacity"));
			// The perk bonus adds to the level capacity, and the sum is divided by requiredSpace
			// with truncation. For example, capacity 20 plus perk 5 with requiredSpace 2 gives 12
			// units.
			return (int)((double)capacity / (double)ToInt(Field(unitDef, "requiredSpace")));
		}

		/**
		 * Расчитывает данные объекта подготовки юнита
		 * @param	ground Объект
		 * <pre>
		 * {
		 * 	itemId : Int,
		 * 	level : Int,
		 * }
		 * </pre>
		 * @param	unitDefId Определение юнита
		 * @param	instant Ускорить результат?
		 * @return
		 * <pre>
		 * {
		 * 	cost : {gold : Int, [elixir :Int]},
		 * 	duration : Float,
		 * 	count : Int,
		 * 	type : RecruitType,
		 * 	instantCost : Int,
		 * 	refund : {gold : Int, [elixir : Int]}
		 * }
		 * </pre>
		 */
		public virtual object calculatePlayerSquadsUnitRecruit(object ground, string unitDefId, bool instant)
		{
			// currentUnits is null when the squad has no units record, which makes the recruit
			// type New.
			var currentUnits = GetSquadUnits(ToInt(Field(ground, "itemId")));
			var recruitData = calculateUnitRecruit(unitDefId, currentUnits, ToInt(Field(ground, "level")));
			var unitDef = NotNull(defs._get(Path("units", unitDefId)));
			// Duration is the per-unit trainDuration at the researched level times the recruited
			// count, so 30 per unit and 4 units give 120.
			var duration = ToDouble(Field(Level(unitDef, research.getUnitLevel(unitDefId)), "trainDuration")) * ToInt(Field(recruitData, "count"));
			// Unless instant is set, instantCost stays 0. When it is set, the resources and the
			// whole duration are both priced through the exchange.
			var instantCost = instant ? calculateInstantCost(Field(recruitData, "cost"), duration) : 0;

			return MakeObject("cost", Field(recruitData, "cost"), "duration", duration, "count", ToInt(Field(recruitData, "count")), "type", Field(recruitData, "type"), "instantCost", instantCost, "refund", Field(recruitData, "refund"));
		}

		/// <summary>
		/// Sums the price of recruiting a whole troop buffer. Each squad adds its resource cost, or
		/// its instantCost under the real key when instant, and the refunds of squads whose unit
		/// type changes are subtracted at the end.
		/// </summary>
		public virtual object calculateSquadsTroopRecruitCost(TroopBuffer hireBuffer, bool instant)
		{
			var cost = MakeObject();
			var refund = MakeObject();

			var it = hireBuffer.iterator();
			while (ToBool(CallMethod(it, "hasNext")))
			{
				var squasBuffer = (SquadBuffer)CallMethod(it, "next");
				// Squads with no buffered units, or that canStrengthenSquad rejects, add nothing
				// to cost or refund.
				if (!squasBuffer.get_hasUnits() || !canStrengthenSquad(squasBuffer.squadId, squasBuffer.unitDefId))
				{
					continue;
				}
				var ground = NotNull(GetMapItem(squasBuffer.squadId));
				var recruit = calculatePlayerSquadsUnitRecruit(CastTools.to_TrainingGround(ground), squasBuffer.unitDefId, instant);
				if (instant)
				{
					cost = ResourceTools.add(cost, MakeObject("real", ToInt(Field(recruit, "instantCost"))));
				}
				else
				{
					cost = ResourceTools.add(cost, Field(recruit, "cost"));
				}

				// Refund is null unless the recruit type is Change.
				var r = Field(recruit, "refund");
				if (r != null)
				{
					refund = ResourceTools.add(refund, r);
				}
			}

			return ResourceTools.sub(cost, refund);
		}

		/**
		 * Расчитывает данные о покупке юнитов
		 * @param	unitDefId
		 * @param	currentUnits
		 * <pre>
		 * {
		 * 	count : Int,
		 * 	defId : String,
		 * 	trainingCount : Int
		 * }
		 * </pre>
		 * @param	groundLevel
		 * @return
		 * <pre>
		 * {
		 * 	cost : {gold : Int, [elixir : Int]},
		 * 	count : Int,
		 * 	type : RecruitType,
		 * 	refund :  {gold : Int, [elixir : Int]}
		 * }
		 * </pre>
		 */
		public virtual object calculateUnitRecruit(string unitDefId, object currentUnits, int groundLevel)
		{
			// The recruit type decides both the refund and the count. A Change refunds the old
			// squad and fills full capacity, and a Refill only tops up the free space.
			var recruitType = getUnitRecruitType(currentUnits, unitDefId);
			var refund = calculateRefund(recruitType, currentUnits);
			var count = calculateUnitRecruitCountByRecruitType(currentUnits, unitDefId, groundLevel, recruitType);
			var unitDef = NotNull(defs._get(Path("units", unitDefId)));
			// Cost is buyCost at the researched level times count, so 50 gold for 4 units gives
			// 200 gold.
			var cost = ResourceTools.mul(Field(Level(unitDef, research.getUnitLevel(unitDefId)), "buyCost"), count);

			return MakeObject("cost", cost, "type", recruitType, "count", count, "refund", refund);
		}

		/// <summary>
		/// A null units record means New, the same defId means Refill, and any other defId means
		/// Change.
		/// </summary>
		public virtual RecruitType getUnitRecruitType(object currentUnits, string unitDefId)
		{
			if (currentUnits == null)
			{
				return RecruitType.New;
			}
			if (ToStr(Field(currentUnits, "defId")) == unitDefId)
			{
				return RecruitType.Refill;
			}
			return RecruitType.Change;
		}

		public virtual object calculateRefund(RecruitType recruitType, object currentUnits)
		{
			// A Change refunds every unit of the replaced type, trained or still training, at that
			// type's researched buyCost. For example, count 5 plus trainingCount 3 at 50 gold
			// refunds 400 gold.
			if (recruitType == RecruitType.Change)
			{
				var currUnitDef = NotNull(defs._get(Path("units", ToStr(Field(currentUnits, "defId")))));
				var trainingCount = Field(currentUnits, "trainingCount");
				var count = ToInt(Field(currentUnits, "count")) + (trainingCount == null ? 0 : ToInt(trainingCount));
				return ResourceTools.mul(Field(Level(currUnitDef, research.getUnitLevel(ToStr(Field(currentUnits, "defId")))), "buyCost"), count);
			}
			// New and Refill return null, which calculateSquadsTroopRecruitCost skips.
			return null;
		}

		public ResearchQueries research;
		public PerksQueries perks;
		public PlayerModule player;
		public StateMapStorage mapStorage;
		public DefStorage defs;
		public DataStorage storage;
		public ResourceExchangeModule resourceExchange;

		/**
		 * Возвращает максимальное количество юнитов, которые можно купить
		 * @param	ground Тренировочная площадка (геттер из библиотеки)
		 * @param	unitDefId Определение юнита
		 */
		public virtual int calculateUnitRecruitCount(object ground, string unitDefId)
		{
			// Gives the same count that calculatePlayerSquadsUnitRecruit would, without computing
			// cost or duration.
			var currentUnits = GetSquadUnits(ToInt(Field(ground, "itemId")));
			return calculateUnitRecruitCountByRecruitType(currentUnits, unitDefId, ToInt(Field(ground, "level")), getUnitRecruitType(currentUnits, unitDefId));
		}

		public virtual int calculateUnitRecruitCountByRecruitType(object currentUnits, string unitDefId, int groundLevel, RecruitType recruitType)
		{
			var unitDef = NotNull(defs._get(Path("units", unitDefId)));
			// This capacity is already in units, after division by requiredSpace.
			var capacity = calculateUnitCapacity(groundLevel, unitDef);

			if (recruitType == RecruitType.New)
			{
				// New gets the full capacity because the squad starts empty.
				return capacity;
			}
			if (recruitType == RecruitType.Refill)
			{
				var trainingCount = Field(currentUnits, "trainingCount");
				// Refill gets only the free space, and units still in training count as occupied.
				// With capacity 12, count 5 and trainingCount 3 the result is 4, and a full squad
				// gives 0 or less, which canApplyRecruitData rejects.
				return capacity - (ToInt(Field(currentUnits, "count")) + (trainingCount == null ? 0 : ToInt(trainingCount)));
			}
			if (recruitType == RecruitType.Change)
			{
				// Change also gets the full capacity, because startTraining replaces the old units
				// record.
				return capacity;
			}
			return 0;
		}

		public virtual int calculateInstantCost(object cost, double duration)
		{
			// The instant price is the exchange value of the resource total plus the exchanged
			// value of the full duration, both with recruiting as the context argument.
			return ToInt(Field(resourceExchange.getResourcesCost(cost, "recruiting"), "total")) + resourceExchange.exchangeTime(duration, duration, "recruiting");
		}

		/**
		 * Игрок покупает дополнительных юнитов в отряд
		 * @param	groundId
		 * @param	unitDefId
		 * @param	spendReal Совершить платеж
		 * @param	instant Завершить немедленно
		 * @param	time
		 */
		public virtual void recruitUnits(int groundId, string unitDefId, bool spendReal, InstantType instant, double time)
		{
			// NotNull throws when no map item has this id.
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));

			// Only ForReal makes the calculation include an instantCost. Ad and free instants
			// still finish at once in startTraining.
			var recruitData = calculatePlayerSquadsUnitRecruit(ground, unitDefId, instant == InstantType.ForReal);

			applyRecruitData(recruitData, ground, groundId, unitDefId, spendReal, instant, time);
		}

		public virtual void applyRecruitData(object recruitData, object ground, int groundId, string unitDefId, bool spendReal, InstantType instant, double time)
		{
			// The transaction collects the recruit data during startTraining and charges the
			// player only on submit, after the state has changed.
			var transaction = new PlayerRecruitingTransaction(instant == InstantType.ForReal, spendReal);
			startTraining(recruitData, ground, groundId, unitDefId, instant, transaction, time);
			// The reason distinguishes a real-currency instant purchase from a normal start.
			transaction.submit(player, instant == InstantType.ForReal ? ResourceChangeReason.UnitRecruitInstant(unitDefId) : ResourceChangeReason.UnitRecruitStart(unitDefId));
		}

		public virtual void startTraining(object recruitData, object ground, int groundId, string unitDefId, InstantType instant, PlayerRecruitingTransaction transaction, double time)
		{
			// A ground in any state other than idle or training raises an exception.
			if (!isGroundAvailableForTraining(ground))
			{
				throw haxe.lang.HaxeException.wrap("TrainingGround " + ToInt(Field(ground, "itemId")) + " is not available for training (stateId: " + GetStateId(ground) + ")");
			}
			// A count of zero or less means the squad is already full, so nothing is written.
			if (!canApplyRecruitData(recruitData))
			{
				var squads = GetSquadUnits(ToInt(Field(ground, "itemId")));
				throw haxe.lang.HaxeException.wrap("Плац заполнен! stateId = " + GetStateId(ground) + " | level = " + ToInt(Field(ground, "level"))
					+ (squads == null ? "" : " | count = " + ToInt(Field(squads, "count")) + " | trainingCount = " + (Field(squads, "trainingCount") == null ? 0 : ToInt(Field(squads, "trainingCount")))));
			}
			// А теперь к делу
			object state = null;
			// Runs from the given time; a refill on a ground that is still training extends the running span instead.
			var extendTraining = (RecruitType)Field(recruitData, "type") == RecruitType.Refill && GetStateId(ground) == "training";
			// When extending, the existing startTime is kept. For example, a ground training from
			// 100 to 160 that gets a refill at time 130 keeps its start of 100.
			var startTime = extendTraining ? ToDouble(StateField(ground, "startTime")) : time;
			// The new span is appended after the later of the old end and the current time. In the
			// example, duration 40 ends at 200, while an old end of 120 would give 170.
			var endTime = (extendTraining ? System.Math.Max(ToDouble(StateField(ground, "endTime")), time) : time) + ToDouble(Field(recruitData, "duration"));
			state = MakeObject("stateId", "training", "startTime", startTime, "endTime", endTime);
			// Начинаем тренировку
			mapStorage.setMapItemState(ground, state);
			var recruitType = (RecruitType)Field(recruitData, "type");
			if (recruitType == RecruitType.New)
			{
				// New writes a fresh record with count 0, and the trained units arrive later
				// through updateTraining or finishTraining.
				storage._set(Path("self", "squads", Key(groundId), "units"), MakeObject("defId", unitDefId, "count", 0, "trainingCount", ToInt(Field(recruitData, "count"))));
			}
			else if (recruitType == RecruitType.Refill)
			{
				// A refill keeps the existing defId and count. It adds to trainingCount, because
				// the recruit count was already reduced by units in training.
				var prevTraining = Field(GetSquadUnits(groundId), "trainingCount");
				// A missing trainingCount counts as 0, so refilling an idle ground simply sets it
				// to the recruited count.
				storage._set(Path("self", "squads", Key(groundId), "units", "trainingCount"), ToInt(Field(recruitData, "count")) + (prevTraining == null ? 0 : ToInt(prevTraining)));
			}
			else if (recruitType == RecruitType.Change)
			{
				// Change overwrites the record and drops both trained and in-training old units,
				// whose value travels as the refund in recruitData.
				storage._set(Path("self", "squads", Key(groundId), "units"), MakeObject("defId", unitDefId, "count", 0, "trainingCount", ToInt(Field(recruitData, "count"))));
			}
			// Если это игровое покупка, то мы сразу завершаем тренировку
			if (instant == InstantType.ForReal || instant == InstantType.ForAd || instant == InstantType.Free)
			{
				// ForAd and Free finish immediately as well, even though only ForReal was priced
				// as instant.
				finishTraining(groundId, time);
			}

			// The data is added only after every check and state change, so an exception above
			// leaves this squad out of the transaction.
			transaction.add(recruitData);
		}

		public virtual void recruitTroop(TroopBuffer buffer, bool spendReal, InstantType instantType, double time)
		{
			// The bool drives pricing only, while instantType still reaches startTraining so that
			// ad and free instants finish each squad.
			var instant = instantType == InstantType.ForReal;
			// One transaction covers every squad in the buffer and is submitted once, after the
			// loop.
			var transaction = new PlayerRecruitingTransaction(instant, spendReal);

			var it = buffer.iterator();
			while (ToBool(CallMethod(it, "hasNext")))
			{
				var squasBuffer = (SquadBuffer)CallMethod(it, "next");
				// Squads rejected by canStrengthenSquad are skipped silently, so startTraining's
				// exceptions are not reached for them.
				if (!canStrengthenSquad(squasBuffer.squadId, squasBuffer.unitDefId))
				{
					continue;
				}
				var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(squasBuffer.squadId)));
				var recruitData = calculatePlayerSquadsUnitRecruit(ground, squasBuffer.unitDefId, instant);
				startTraining(recruitData, ground, squasBuffer.squadId, squasBuffer.unitDefId, instantType, transaction, time);
			}
			transaction.submit(player, ResourceChangeReason.PlayerTroopsRecruit);
		}

		/**
		 * Покупает юнита во все свободные отряды
		 */
		public virtual void recruitUnitsToAllSquads(bool spendReal, InstantType instant, double time)
		{
			// NotNull throws when the player has no squads record at all.
			var squads = NotNull(Field(Field(storage.data, "self"), "squads"));
			var squadIds = Keys(squads);
			for (int index = 0; index < squadIds.length; index++)
			{
				var squadId = ToStr(squadIds.__get(index));
				var mItem = NotNull(GetMapItem(squadId));
				var ground = CastTools.to_TrainingGround(mItem);
				// Only idle grounds are refilled here, and training grounds are left alone.
				if (GetStateId(ground) != "idle")
				{
					continue;
				}

				// Capacity here uses the definition named by the ground's own defId, plus the same
				// perk bonus and division by requiredSpace.
				var mDef = CastTools.to_TrainingGroundDef(NotNull(defs._get(Path("mapItems", ToStr(Field(ground, "defId"))))));

				var currUnit = NotNull(Field(Field(squads, squadId), "units"));
				var unitDef = NotNull(defs._get(Path("units", ToStr(Field(currUnit, "defId")))));
				var unitCount = ToInt(Field(Level(mDef, ToInt(Field(ground, "level"))), "capacity")) + (int)new SelfPerkProvider(perks.storage, perks.defs, perks.idsProvider).getValue(ReservedPerkEffectId_Impl_.toPerkEffectId("TrainingGroundCapacity"));
				// Recruits only when the trained count is below capacity. Capacity 25 with
				// requiredSpace 2 allows 12 units, so a squad of 12 is skipped.
				if (ToInt(Field(currUnit, "count")) < (int)((double)unitCount / (double)ToInt(Field(unitDef, "requiredSpace"))))
				{
					// On an idle ground with the same defId, recruitUnits takes the Refill path.
					recruitUnits(ToInt(haxe.root.Std.parseInt(squadId)), ToStr(Field(currUnit, "defId")), spendReal, instant, time);
				}
			}
		}

		public virtual void updateUnits(int groundId, double time)
		{
			// Updates are allowed only on the player's own primary map.
			if (!mapStorage.queries.isPrimaryOwnedMap())
			{
				throw haxe.lang.HaxeException.wrap("Нельзя обновлять отряды на несвоей карте");
			}
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));
			if (GetStateId(ground) != "training")
			{
				throw haxe.lang.HaxeException.wrap("updateUnits Плац должен быть в состоянии тренировки");
			}
			var units = NotNull(GetSquadUnits(groundId));
			// A null abort leaves any unfinished units in training.
			updateTraining(ground, units, time, null);
		}

		public virtual void removeExpiredUnitMutators(double time)
		{
			// unitMutators maps a unit defId to an expiry time. Entries strictly earlier than time
			// are deleted, and an entry equal to time stays.
			var m = Field(Field(storage.data, "self"), "unitMutators");
			if (m != null)
			{
				var defIds = Keys(m);
				for (int index = 0; index < defIds.length; index++)
				{
					var defId = ToStr(defIds.__get(index));
					if (ToDouble(Field(m, defId)) < time)
					{
						storage._delete(Path("self", "unitMutators", defId));
					}
				}
			}
		}

		/**
		 * Ускоряет тренировку
		 * Если ускорение прошло удачно, тренировка останавливается
		 * @param	groundId Тренировочная площадка
		 * @param	time Текущее время (нужно для расчетов)
		 * @param	speedupType Тип ускорения
		 */
		public virtual void speedUpTraining(int groundId, double time, InstantType speedupType)
		{
			// None does nothing, and a ground that is not training is left untouched without an
			// error.
			if (speedupType == InstantType.None)
			{
				return;
			}
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));
			if (GetStateId(ground) != "training")
			{
				return;
			}
			var units = NotNull(GetSquadUnits(groundId));
			var unitDef = NotNull(defs._get(Path("units", ToStr(Field(units, "defId")))));

			var level = 0;
			// The level comes from self.units.<defId>.level and defaults to 0 when the unit has no
			// record.
			var ndUnits = Field(Field(storage.data, "self"), "units");
			var unit = Field(ndUnits, ToStr(Field(units, "defId")));
			if (unit != null)
			{
				level = ToInt(Field(unit, "level"));
			}

			// Credits the units already finished and returns how many are still training. Passing
			// false keeps those units in training.
			var finished = updateTraining(ground, units, time, false);

			// Nothing is charged when training was already complete, meaning the ground went idle
			// or no units remain.
			if (GetStateId(ground) != "training" || finished < 1)
			{
				return;
			}

			if (speedupType == InstantType.ForReal)
			{
				// The real cost exchanges the time left until endTime, with trainDuration times
				// the remaining units as the second argument, and it is spent before finishing.
				var instantCost = resourceExchange.exchangeTime(ToDouble(StateField(ground, "endTime")) - time, ToDouble(Field(Level(unitDef, level), "trainDuration")) * finished, "recruiting");
				var reason = ResourceChangeReason.UnitRecruitSpeedup(ToStr(Field(units, "defId")));
				this.player.spendResources(MakeObject("real", instantCost), reason, false, null);
			}

			if (GetStateId(ground) == "training")
			{
				// Moves the remaining units into the squad and sets the ground to idle.
				finishTraining(groundId, time);
			}
		}

		/**
		 * Заканчивает тренировку юнита и переносит его в отряд
		 * @param	groundId
		 * @param	time
		 */
		public virtual void finishTraining(int groundId, double time)
		{
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));
			if (GetStateId(ground) != "training")
			{
				throw haxe.lang.HaxeException.wrap("finishTraining Плац должен быть в состоянии тренировки");
			}
			var units = NotNull(GetSquadUnits(groundId));
			int count = ToInt(Field(units, "count"));
			int trainingCount = ToInt(NotNull(Field(units, "trainingCount")));
			// Every unit in training is added at once regardless of time. For example, count 5
			// plus trainingCount 3 becomes 8 and trainingCount is removed; a missing trainingCount
			// throws through NotNull.
			storage._set(Path("self", "squads", Key(groundId), "units", "count"), count + trainingCount);
			storage._delete(Path("self", "squads", Key(groundId), "units", "trainingCount"));

			// Idle with endTime 0 is the same resting state that updateTraining writes.
			mapStorage.setMapItemState(ground, MakeObject("stateId", "idle", "startTime", time, "endTime", 0.0));
		}

		public virtual void abortTraining(int groundId, double time)
		{
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));
			if (GetStateId(ground) != "training")
			{
				throw haxe.lang.HaxeException.wrap("abortTraining Плац должен быть в состоянии тренировки");
			}
			var units = NotNull(GetSquadUnits(groundId));
			// With abort set to true, units trained so far are credited, the ground goes idle, and
			// the untrained count is returned.
			var training = updateTraining(ground, units, time, true);

			if (training > 0)
			{
				var unitDef = NotNull(defs._get(Path("units", ToStr(Field(units, "defId")))));
				// Only untrained units are refunded, at the current researched buyCost, so 7 units
				// at 50 gold return 350 gold.
				var recruitCost = ResourceTools.mul(Field(Level(unitDef, research.getUnitLevel(ToStr(Field(units, "defId")))), "buyCost"), training);
				player.addResources(recruitCost, ResourceChangeReason.UnitRecruitAbort(ToStr(Field(units, "defId"))));
			}
		}

		/// <summary>
		/// Credits the units finished by time in proportion to the elapsed share of the span. It
		/// returns how many stay in training, which is 0 once the ground has gone idle from
		/// completion.
		/// </summary>
		public virtual int updateTraining(object ground, object units, double time, object abort)
		{
			var timeDiff = time - ToDouble(StateField(ground, "startTime"));
			var fullTime = ToDouble(StateField(ground, "endTime")) - ToDouble(StateField(ground, "startTime"));
			int trainingCount = ToInt(NotNull(Field(units, "trainingCount")));
			var result = trainingCount;
			if (timeDiff < fullTime)
			{
				// Before endTime, the finished count is the truncated share of elapsed time. With
				// start 100, end 200, trainingCount 10 and time 135, the share is 3.5, truncated
				// to 3.
				result = (int)(trainingCount * (timeDiff / fullTime));
			}
			// Per-unit time is taken before trainingCount is reduced, and it is 10 in the example.
			double durationPerOne = fullTime / trainingCount;
			trainingCount -= result;

			// Finished units are credited even when aborting.
			storage._set(Path("self", "squads", Key(ToInt(Field(ground, "itemId"))), "units", "count"), ToInt(Field(units, "count")) + result);

			if (!(abort != null && ToBool(abort)) && trainingCount > 0)
			{
				storage._set(Path("self", "squads", Key(ToInt(Field(ground, "itemId"))), "units", "trainingCount"), trainingCount);
				// startTime moves forward so the remaining units still end at endTime: 200 − 7×10
				// = 130. The 5 already spent toward the next unit are kept, and the product is
				// truncated.
				var endTime = ToDouble(StateField(ground, "endTime")) - (int)(trainingCount * durationPerOne);
				// Only startTime is written straight into storage, while stateId and endTime keep
				// their values.
				storage._set(Path("map", "items", Key(ToInt(Field(ground, "itemId"))), "state", "startTime"), endTime);
			}
			else
			{
				// On abort or full completion the ground goes idle and trainingCount is removed.
				mapStorage.setMapItemState(ground, MakeObject("stateId", "idle", "startTime", time, "endTime", 0.0));
				storage._delete(Path("self", "squads", Key(ToInt(Field(ground, "itemId"))), "units", "trainingCount"));
			}
			return trainingCount;
		}

		/**
		 * Обновляем все отряды
		 * @param	time
		 */
		public virtual void updateAllSquads(double time)
		{
			// The same owned-map rule applies as in updateUnits.
			if (!mapStorage.queries.isPrimaryOwnedMap())
			{
				throw haxe.lang.HaxeException.wrap("Нельзя обновлять отряды на несвоей карте");
			}
			var squads = Field(Field(storage.data, "self"), "squads");
			if (squads != null)
			{
				var squadIds = Keys(squads);
				for (int index = 0; index < squadIds.length; index++)
				{
					var squadId = ToStr(squadIds.__get(index));
					var mItem = NotNull(GetMapItem(squadId));
					var ground = CastTools.to_TrainingGround(mItem);
					// Only training grounds are updated, and the others are skipped without an
					// error.
					if (GetStateId(ground) == "training")
					{
						var units = NotNull(Field(Field(squads, squadId), "units"));
						updateTraining(ground, units, time, null);
					}
				}
			}
		}

		/// <summary>
		/// Returns the defId of the visible unit with the smallest requiredSpace. On a tie the
		/// first in key order wins, and null is returned when every unit is hidden.
		/// </summary>
		public virtual string getUnitDefIdWithMinRequiredSpace()
		{
			var units = defs._get(Path("units"));
			int? minRequiredSpace = null;
			string resultUnitDefId = null;
			var unitDefIds = Keys(units);
			for (int index = 0; index < unitDefIds.length; index++)
			{
				var unitDefId = ToStr(unitDefIds.__get(index));
				var hidden = Field(Field(units, unitDefId), "hidden");
				// A missing hidden flag counts as visible.
				if (hidden == null ? false : ToBool(hidden))
				{
					continue;
				}
				var requiredSpace = ToInt(Field(Field(units, unitDefId), "requiredSpace"));
				if (minRequiredSpace == null || requiredSpace < minRequiredSpace)
				{
					minRequiredSpace = requiredSpace;
					resultUnitDefId = unitDefId;
				}
			}
			return resultUnitDefId;
		}

		/**
		 * Проверяет, является ли тренировочная площадка свободной для тренировKи
		 * @param	squadId
		 */
		public virtual bool canRecruitUnit(int squadId, string unitDefId)
		{
			// A ground can recruit when it is idle or training and the non-instant recruit count
			// is positive.
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(squadId)));
			if (!isGroundAvailableForTraining(ground))
			{
				return false;
			}
			return canApplyRecruitData(calculatePlayerSquadsUnitRecruit(ground, unitDefId, false));
		}

		public virtual bool canApplyRecruitData(object recruitData)
		{
			// A full Refill squad gives 0 or a negative count, so this is the capacity check.
			return ToInt(Field(recruitData, "count")) > 0;
		}

		public virtual bool isGroundIdAvailableForTraining(int groundId)
		{
			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(groundId)));
			return isGroundAvailableForTraining(ground);
		}

		public virtual bool isGroundAvailableForTraining(object ground)
		{
			// Any other stateId blocks training.
			return GetStateId(ground) == "idle" || GetStateId(ground) == "training";
		}

		public virtual bool canStrengthenSquad(int squadId, string unitDefId)
		{
			var squad = GetSquadUnits(squadId);
			// hasOtherType is true both for an empty squad and for a different unit type.
			var hasOtherType = squad == null || ToStr(Field(squad, "defId")) != unitDefId;

			var ground = CastTools.to_TrainingGround(NotNull(GetMapItem(squadId)));
			var isIdleGround = GetStateId(ground) == "idle";
			// The same type on a non-idle ground is refused here. An empty or different squad, or
			// an idle ground, defers to canRecruitUnit.
			if (hasOtherType || isIdleGround)
			{
				return canRecruitUnit(squadId, unitDefId);
			}
			else
			{
				return false;
			}
		}

		private object GetMapItem(int itemId)
		{
			// Map items and squads are keyed by the string form of the id.
			return GetMapItem(Key(itemId));
		}

		private object GetMapItem(string itemId)
		{
			// Returns null when map or items is missing, because Field tolerates a null parent.
			return Field(Field(Field(storage.data, "map"), "items"), itemId);
		}

		private object GetSquadUnits(int squadId)
		{
			return Field(Field(Field(Field(storage.data, "self"), "squads"), Key(squadId)), "units");
		}

		private static string GetStateId(object ground)
		{
			return ToStr(StateField(ground, "stateId"));
		}

		private static object StateField(object ground, string name)
		{
			return Field(Field(ground, "state"), name);
		}

		private static object Level(object definition, int level)
		{
			// The level indexes the levels array directly, so level 0 reads the first entry.
			return ((haxe.root.Array)Field(definition, "levels")).__get(level);
		}

		private static object Field(object obj, string name)
		{
			// A null parent yields null, which lets the lookup chains above end quietly instead of
			// throwing.
			return obj == null ? null : haxe.root.Reflect.field(obj, name);
		}

		private static object CallMethod(object obj, string name)
		{
			// Calls the named method with an empty argument array.
			return haxe.root.Reflect.callMethod(obj, haxe.root.Reflect.field(obj, name), Path());
		}

		private static haxe.root.Array Keys(object obj)
		{
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(obj);
		}

		private static haxe.root.Array Path(params object[] parts)
		{
			return new haxe.root.Array(parts);
		}

		private static object MakeObject(params object[] keyValues)
		{
			// Key-value pairs are read two at a time, and a trailing key without a value is
			// ignored, so (a, 1, b) sets only a.
			object result = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			for (int i = 0; i + 1 < keyValues.Length; i += 2)
			{
				haxe.root.Reflect.setField(result, (string)keyValues[i], keyValues[i + 1]);
			}
			return result;
		}

		private static object NotNull(object value)
		{
			if (value == null)
			{
				// Turns a missing value into an exception with a generic message.
				throw haxe.lang.HaxeException.wrap("Value is null!");
			}
			return value;
		}

		private static string Key(int id)
		{
			return haxe.root.Std.@string(id);
		}

		private static int ToInt(object value)
		{
			return haxe.lang.Runtime.toInt(value);
		}

		private static double ToDouble(object value)
		{
			return haxe.lang.Runtime.toDouble(value);
		}

		private static bool ToBool(object value)
		{
			return haxe.lang.Runtime.toBool(value);
		}

		private static string ToStr(object value)
		{
			return haxe.lang.Runtime.toString(value);
		}
	}
}
