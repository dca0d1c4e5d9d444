/*
 * Answers read-only questions about a player's NPC chain events by combining the player's saved
 * state in `DataStorage` (reached through `data.self`) with the static definitions in
 * `DefStorage`. Most queries start from `getChainEvent`, which fetches the stored record for a
 * chain id and throws when it is absent. Many then go through `getCurrentStage`, which picks a
 * stage from the player level recorded at spawn, so the chain layout, difficulty, battle
 * restrictions and nightmare data all depend on that level. Timing queries resolve an `Event`
 * through `EventsModule` and then its `Activity` through `ActivitiesModule`, creating and caching
 * either one on first use, and read stage times from the activity record. Apart from those cache
 * inserts and one trace log, the methods assign to no stored field; the overrides at the end let
 * callers read, set and invoke members by name.
 */
using evtedor.modules.npcChains.heroRestrictions;
using evtedor.modules.player;
using System;

namespace evtedor.modules.npcChains
{
	public class NpcChainQueries : haxe.lang.HxObject 
	{
		/// <summary>
		/// Player state root. Every read goes through `data.self`, and chain records live under
		/// `self.npcChains` keyed by chain definition id.
		/// </summary>
		public evtedor.core.DataStorage storage;
		/// <summary>
		/// Static definitions, looked up with key paths such as `["npcChains","events",id]` or
		/// `["units"]`. A `_get` that finds nothing returns null, and the callers here usually turn
		/// that into a thrown "Value is null!" error.
		/// </summary>
		public evtedor.core.DefStorage defStorage;
		/// <summary>
		/// Supplies the live player level. `canEnterEvent` compares against it, and
		/// `tryGetStageIndexFromLevels` falls back to it when no spawn level was stored.
		/// </summary>
		public CurrentLevelProvider playerLevelProvider;
		/// <summary>
		/// Only its storage is read, for the `tzOffset` used by `getNextDayStart` to align day
		/// boundaries.
		/// </summary>
		public TimeZoneModule timeZone;
		/// <summary>
		/// Its `events` map caches `Event` objects by event id. `getEvent` reuses entries from it
		/// and inserts new ones.
		/// </summary>
		public EventsModule events;

        /// <summary>
        /// Leaves all five dependencies null, so any query run before they are assigned (for
        /// example through `__hx_setField`) throws on the first storage access.
        /// </summary>
        public NpcChainQueries(haxe.lang.EmptyObject empty)
		{
		}

        public NpcChainQueries(evtedor.core.DataStorage storage, evtedor.core.DefStorage defStorage, CurrentLevelProvider playerLevelProvider, TimeZoneModule timeZone, EventsModule events)
		{ 
			// Delegates to the static initializer so that construction and the by-name path share
			// one assignment routine.
			__hx_ctor_evtedor_modules_npcChains_NpcChainQueries(this, storage, defStorage, playerLevelProvider, timeZone, events);
		}

        /// <summary>
        /// Stores the five collaborators as given, with no null checks; every later query relies on
        /// all of them being non-null.
        /// </summary>
        protected static void __hx_ctor_evtedor_modules_npcChains_NpcChainQueries(NpcChainQueries __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defStorage, CurrentLevelProvider playerLevelProvider, TimeZoneModule timeZone, EventsModule events)
		{
			__hx_this.storage = storage;
			__hx_this.defStorage = defStorage;
			__hx_this.playerLevelProvider = playerLevelProvider;
			__hx_this.timeZone = timeZone;
			__hx_this.events = events;
		}

		/// <summary>
		/// Returns the cell the player should play next, or null. With no completed cells it picks
		/// the first startpoint in chain key order. Otherwise it takes the first entry in the
		/// `unlocks` list of the most recently completed cell. For example, if `completedCells` is
		/// `["a","b"]` and cell `b` unlocks `["c","d"]`, the result is `"c"`. If the last completed
		/// cell unlocks nothing, or no startpoint exists, the result is null.
		/// </summary>
		public virtual string getCurrentCellId(string defId)
		{
			// While nightmare mode is running (the stored record has `nightmareCells`), there is
			// no current cell in the normal chain, so callers get null.
			if (this.isNightmareStarted(defId))
			{
				return null;
			}

			object @event = this.getChainEvent(defId);
			object chain = this.getChainDefFromEvent(@event);
			string value = default(string);
			// The order of `completedCells` matters: only its last element decides the next cell,
			// so appending out of order changes the answer.
			if (((haxe.root.Array) haxe.lang.Runtime.getField(@event, "completedCells", 1701356294, true)).length > 0)
			{
				// Looks up the last completed id as a key in the chain definition. If that id is
				// not a cell of the current stage's chain, the `unlocks` read is made on a missing
				// value.
				haxe.root.Array unlocks = ((haxe.root.Array) haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chain, haxe.lang.Runtime.toString(((haxe.root.Array) haxe.lang.Runtime.getField(@event, "completedCells", 1701356294, true)).__get(((haxe.root.Array) haxe.lang.Runtime.getField(@event, "completedCells", 1701356294, true)).length - 1))), "unlocks", 1971439919, true));
				if (unlocks.length > 0)
				{
					// Only the first unlock is followed. Branching unlocks beyond index 0 never
					// become the current cell through this method.
					value = haxe.lang.Runtime.toString(unlocks.__get(0));
				}
			}
			else
			{
				{
					int i = 0;
					// Key order of the chain definition decides which startpoint wins when several
					// exist, so reordering cells in the data changes the first cell shown.
					haxe.root.Array orderedKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chain);
					while (i < orderedKeys.length)
					{
						string cellId = haxe.lang.Runtime.toString(orderedKeys.__get(i));
						++i;

						// Each candidate triggers a full scan in `isCellAStartpoint`, so this loop
						// costs roughly cells squared lookups.
						if (!this.isCellAStartpoint(defId, cellId))
						{
							continue;
						}

						value = cellId;
						break;
					}

				}

			}

			return value;
		}
		
		/// <summary>
		/// A cell counts as a startpoint when no cell of the current chain lists it in `unlocks`.
		/// Any cell id that appears in no `unlocks` list returns true, including an id that is not
		/// in the chain at all.
		/// </summary>
		public virtual bool isCellAStartpoint(string defId, string targetCellId)
		{
			object chain = this.getChainDefFromEvent(this.getChainEvent(defId));
			int i = 0;
			haxe.root.Array orderedKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chain);
			while (i < orderedKeys.length)
			{
				// `indexOf` greater than -1 means some cell unlocks the target, so the target is
				// reachable only through that cell and is not a start.
				if (((haxe.root.Array) haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chain, haxe.lang.Runtime.toString(orderedKeys.__get(i++))), "unlocks", 1971439919, true)).indexOf(targetCellId, null) > - 1)
				{
					return false;
				}
			}

			return true;
		}

        /// <summary>
        /// Finds which stored chain and squad hold the given hero, scanning chains in storage field
        /// order and squads in field order, and stopping at the first match. The result object
        /// starts with two flags set to false and two values unset. On a match it receives
        /// `chainDefId`, `squadId` (parsed to an integer), `eventStarted` and `eventCompleted`;
        /// with no match the defaults come back unchanged.
        /// </summary>
        public virtual object getHeroStatus(int heroId)
		{
			NpcChainQueries __hx_this_local = this;
			object ret = new haxe.lang.DynamicObject(new int[]{786123839, 1164976199, 1476257297, 2059653429}, new object[]{default(object), false, false, default(object)}, new int[0], new double[]{});
			// With no `self` or no `npcChains` record, the loop is skipped and the default status
			// is returned.
			object chainsMap = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true) != null ? haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true), "npcChains", 714946835, true) : null;
			if (chainsMap != null)
			{
				int i = 0;
				haxe.root.Array chainsDefIds = haxe.root.Reflect.fields(chainsMap);
				while (i < chainsDefIds.length)
				{
					string defId = haxe.lang.Runtime.toString(chainsDefIds.__get(i));
					++i;
					// The ids come from the same `npcChains` map, so `getChainEvent` finds each
					// record here; a chain without a `squads` field still goes through
					// `Reflect.fields`.
					object squads = haxe.lang.Runtime.getField(__hx_this_local.getChainEvent(defId), "squads", 1492251769, true);
					int j = 0;
					haxe.root.Array squadsKeys = haxe.root.Reflect.fields(squads);

					while (j < squadsKeys.length)
					{
						string squadId = haxe.lang.Runtime.toString(squadsKeys.__get(j));
						++j;
						object squadHeroId = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "heroId", 138734197, true);
						// A squad with no `heroId` is compared as -1, so only a hero id of -1
						// could match an empty squad.
						if ((squadHeroId != null ? haxe.lang.Runtime.toInt(squadHeroId) : -1) == heroId)
						{
							haxe.lang.Runtime.setField(ret, "chainDefId", 786123839, (object) (defId));
							haxe.lang.Runtime.setField(ret, "squadId", 2059653429, haxe.root.Std.parseInt(squadId));
							haxe.lang.Runtime.setField(ret, "eventStarted", 1164976199, (object) (__hx_this_local.isEventStarted(defId)));
							haxe.lang.Runtime.setField(ret, "eventCompleted", 1476257297, (object) (__hx_this_local.allCellsCompleted(defId)));
							// The `break` leaves only the squad loop. The `squadId` check below
							// then stops the chain loop, so the first matching chain is kept.
							break;
						}

					}

					// Uses `squadId` as the "found" marker because it stays null until a match
					// writes it.
					if (haxe.lang.Runtime.getField(ret, "squadId", 2059653429, true) != null)
					{
						break;
					}
				}
			}

			return ret;
		}

        /// <summary>
        /// Reads `endTime` from the stored chain record. Unlike `getEventEndTime`, it throws when
        /// the record is missing instead of returning -1.
        /// </summary>
        public virtual double getChainEndTime(string eventId)
		{
			return haxe.lang.Runtime.getField_f(this.getChainEvent(eventId), "endTime", 790726024, true);
		}
		
		/// <summary>
		/// Returns the start time of the second-to-last stage of the event's activity, taken as the
		/// event's finish. For example, an activity with four stage durations yields the start of
		/// stage index 2. The activity is resolved twice in the same way: once to count the stages
		/// and once to read the start time. Both resolutions give the same cached `Activity`.
		/// </summary>
		public virtual double getEventFinishTime(string defId)
		{
			// `getEvent` returns null when `defStorage` has no `npcChains` event definition for
			// `defId`; the member reads that follow assume an `Event` was found.
			Event @event = this.getEvent(defId);

			// The activity id comes from the stored start parameters when the event has been
			// started; otherwise it comes from the event's own definition.
			ActivitiesModule activities1 = @event.activities;
			object storageData1 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
			object events1 = storageData1 != null ? haxe.lang.Runtime.getField(storageData1, "events", 376065817, true) : null;
			object eventData1 = events1 != null ? haxe.root.Reflect.@field(events1, @event.eventId) : null;
			object startData1 = eventData1 != null ? haxe.lang.Runtime.getField(eventData1, "startData", 2069286828, true) : null;
			object eventDef1 = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
			if (eventDef1 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			string activityId1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData1 != null) ? haxe.lang.Runtime.getField(startData1, "parameters", 1367260842, true) : eventDef1, "activityId", 1492434826, true));
			Activity activity1 = null;
			// Reuses a cached `Activity`; otherwise one is built only when its id exists under
			// `activities` in the definitions, and it is then cached so later lookups share it.
			if (activities1.activities.exists(activityId1))
			{
				activity1 = (Activity) activities1.activities.@get(activityId1);
			}
			else
			{
				haxe.IMap cache1 = activities1.activities;
				if (!haxe.root.Reflect.hasField(activities1.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId1))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId1), "\""));
				}

				Activity created1 = new Activity(activities1, activityId1, activities1.defs, activities1.storage, activities1.scheduler);
				cache1.@set(activityId1, created1);
				activity1 = created1;
			}

			ActivitiesModule activities2 = @event.activities;
			object storageData2 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
			object events2 = storageData2 != null ? haxe.lang.Runtime.getField(storageData2, "events", 376065817, true) : null;
			object eventData2 = events2 != null ? haxe.root.Reflect.@field(events2, @event.eventId) : null;
			object startData2 = eventData2 != null ? haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true) : null;
			object eventDef2 = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
			if (eventDef2 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			string activityId2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData2 != null) ? haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2, "activityId", 1492434826, true));
			Activity activity2 = null;
			if (activities2.activities.exists(activityId2))
			{
				activity2 = (Activity) activities2.activities.@get(activityId2);
			}
			else
			{
				haxe.IMap cache2 = activities2.activities;
				if (!haxe.root.Reflect.hasField(activities2.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId2))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId2), "\""));
				}

				Activity created2 = new Activity(activities2, activityId2, activities2.defs, activities2.storage, activities2.scheduler);
				cache2.@set(activityId2, created2);
				activity2 = created2;
			}

			// Prefers the activity's saved record. Without one, it builds an equivalent record
			// from the definition, so the stage math works before the activity was ever stored.
			object activitySelf2 = haxe.lang.Runtime.getField(activity2.storage.data, "self", 1280347020, true);
			object activitiesData2 = activitySelf2 != null ? haxe.lang.Runtime.getField(activitySelf2, "activities", 1491645421, true) : null;
			object activityData2 = activitiesData2 != null ? haxe.root.Reflect.@field(activitiesData2, activity2.activityId) : null;
			object activityRec2 = null;
			if (activityData2 != null)
			{
				activityRec2 = activityData2;
			}
			else
			{
				object activityDef2 = activity2.defs._get(new haxe.root.Array(new object[]{"activities", activity2.activityId}));
				if (activityDef2 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}

				object startType2 = haxe.lang.Runtime.getField(activityDef2, "startType", 100428860, true);
				double startTime2 = 0;
				// The start type is keyed by its single field name. `"scheduled"` asks the
				// scheduler for the start time, `"single"` reads a fixed `startTime`, and any
				// other key throws.
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType2).__get(0)))
				{
					case "scheduled":
					{
						startTime2 = activity2.scheduler.getActivityStartTime(activity2.activityId);
						break;
					}

					case "single":
					{
						startTime2 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType2, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}

					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}

				haxe.root.Array stageDurations2 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef2, "stageDurations", 957253633, true);
				// The built record carries only `stageDurations` and `startTime`, which is all
				// `ActivityTools` needs here.
				activityRec2 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations2}, new int[]{99632527}, new double[]{startTime2});
			}

			// Length minus 2 addresses the stage before the final one. With fewer than two
			// durations this index is zero or negative.
			int last = ((haxe.root.Array) haxe.lang.Runtime.getField(activityRec2, "stageDurations", 957253633, true)).length - 2;

			object activitySelf1 = haxe.lang.Runtime.getField(activity1.storage.data, "self", 1280347020, true);
			object activitiesData1 = activitySelf1 != null ? haxe.lang.Runtime.getField(activitySelf1, "activities", 1491645421, true) : null;
			object activityData1 = activitiesData1 != null ? haxe.root.Reflect.@field(activitiesData1, activity1.activityId) : null;
			object activityRec1 = null;
			if (activityData1 != null)
			{
				activityRec1 = activityData1;
			}
			else
			{
				object activityDef1 = activity1.defs._get(new haxe.root.Array(new object[]{"activities", activity1.activityId}));
				if (activityDef1 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}

				object startType1 = haxe.lang.Runtime.getField(activityDef1, "startType", 100428860, true);
				double startTime1 = 0;
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType1).__get(0)))
				{
					case "scheduled":
					{
						startTime1 = activity1.scheduler.getActivityStartTime(activity1.activityId);
						break;
					}

					case "single":
					{
						startTime1 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType1, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}

					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}

				haxe.root.Array stageDurations1 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef1, "stageDurations", 957253633, true);
				activityRec1 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations1}, new int[]{99632527}, new double[]{startTime1});
			}

			// `getStageStartTime` takes the record and index; the first activity copy supplies the
			// record, and the second only supplied the stage count.
			return ActivityTools.getStageStartTime(activityRec1, last);
		}
		
		/// <summary>
		/// Counts the cells of the chain chosen by the current stage: the number of fields in that
		/// chain definition.
		/// </summary>
		public virtual int getTotalCellsCountInNpcChain(string defId)
		{
			return haxe.root.Reflect.fields(this.getChainDefFromEvent(this.getChainEvent(defId))).length;
		}

        /// <summary>
        /// Scans stored chain ids in key order and returns the first whose chain contains a
        /// nightmare cell, or null when none does or no chains are stored.
        /// </summary>
        public virtual string getFirstNightmareEvent()
		{
			int i = 0;
			haxe.root.Array chainEventIds = this.getEventKeys();
			while (i < chainEventIds.length)
			{
				string chainEventId = haxe.lang.Runtime.toString(chainEventIds.__get(i));
				++i;
				if (this.isNightmareEvent(chainEventId))
				{
					return chainEventId;
				}
			}
			return null;
		}

        /// <summary>
        /// True when at least one stored chain is a nightmare event, as found by
        /// `getFirstNightmareEvent`.
        /// </summary>
        public virtual bool canCraftNightmareConsumable()
		{
			return !(this.getFirstNightmareEvent() == null);
		}

        /// <summary>
        /// A cell is a nightmare cell only once the stored record has a `nightmareCells` map
        /// containing that cell id. Before nightmare mode starts, every cell answers false.
        /// </summary>
        public virtual bool isNightmareCell(string defId, string cellId)
		{
			object nightmareLevels = haxe.lang.Runtime.getField(this.getChainEvent(defId), "nightmareCells", 1828408882, true);
			return nightmareLevels != null ? haxe.root.Reflect.hasField(nightmareLevels, cellId) : false;
		}

        /// <summary>
        /// Returns the stored nightmare `level` for the cell, truncated to int. It is 0 when
        /// nightmare mode has not started or the cell has no entry.
        /// </summary>
        public virtual int getNightmareLevel(string defId, string cellId)
		{
			object nightmareLevels = haxe.lang.Runtime.getField(this.getChainEvent(defId), "nightmareCells", 1828408882, true);
			if (nightmareLevels != null)
			{
				if (haxe.root.Reflect.hasField(nightmareLevels, cellId))
				{
					return (int) haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(nightmareLevels, cellId), "level", 1919096196, true);
				}

				return 0;
			}

			return 0;
		}
		
		/// <summary>
		/// Sums the stored levels over all nightmare cells. For example, cells at levels 2 and 3
		/// give 5; with no `nightmareCells` map the result is 0.
		/// </summary>
		public virtual int getNightmareProgress(string defId)
		{
			object nightmareLevels = haxe.lang.Runtime.getField(this.getChainEvent(defId), "nightmareCells", 1828408882, true);
			if (nightmareLevels != null)
			{
				int sum = 0;
				int i = 0;
				haxe.root.Array cells = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(nightmareLevels);
				while (i < cells.length)
				{
					// Each `level` is read as a double and truncated before adding, so a stored
					// 2.7 counts as 2.
					sum += (int) haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(nightmareLevels, haxe.lang.Runtime.toString(cells.__get(i++))), "level", 1919096196, true);
				}
				return sum;
			}

			return 0;
		}

        /// <summary>
        /// Reads the `upgraded` flag of a nightmare cell, defaulting to false when nightmare mode
        /// is off or the cell has no entry.
        /// </summary>
        public virtual bool isUpgraded(string defId, string cellId)
		{
			object nightmareLevels = haxe.lang.Runtime.getField(this.getChainEvent(defId), "nightmareCells", 1828408882, true);
			if (nightmareLevels != null)
			{
				if (haxe.root.Reflect.hasField(nightmareLevels, cellId))
				{
					return haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(nightmareLevels, cellId), "upgraded", 1749832776, true));
				}

				return false;
			}

			return false;
		}

        /// <summary>
        /// Builds the damage and health bonuses for a nightmare cell. The result starts at zero for
        /// both, so a non-nightmare cell, or a stage without `nightmareLevels`, gets zero gains.
        /// </summary>
        public virtual object getNightmareGains(string defId, string cellId)
		{
			object ret = new haxe.lang.DynamicObject(new int[0], new object[]{}, new int[]{501518447, 2097555612}, new double[]{(double) (0), (double) (0)});
			if (!this.isNightmareCell(defId, cellId))
			{
				return ret;
			}

			int level = this.getNightmareLevel(defId, cellId);
			// The level table comes from the current stage definition, not from the stored cell,
			// so a stage change alters the gains for the same stored level.
			object nightmareLevels = haxe.lang.Runtime.getField(this.getCurrentStage(defId), "nightmareLevels", 246819246, true);
			if (nightmareLevels != null)
			{
				// Iterates a copy of the level table so the definition stays untouched. The count
				// `level + 1` and the result object are handed to the callback, so levels 0
				// through the cell's level feed `ret`. For example, level 2 passes 3.
				haxe.root.Iterators.getFilledIterator(evtedor.core.CopyObject.copyObjectDynamic(nightmareLevels)).forEach(level + 1, new NpcChainQueries_getNightmareGains_140__Fun(ret));
			}

			// Writes a trace line with the level and the resulting object on every call; it does
			// not affect the return value.
			haxe.Log.trace.__hx_invoke2_o((double) (0), haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("nightmare gains for level ", haxe.lang.Runtime.toString(level)), " = "), haxe.root.Std.@string(ret)), (double) (0), new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getNightmareGains", "evtedor.modules.npcChains.NpcChainQueries", "NpcChainQueries.hx"}, new int[]{1981972957}, new double[]{(double) (146)}));
			return ret;
		}

        /// <summary>
        /// Scales the current difficulty's building modifiers by the nightmare gains. A missing
        /// modifier counts as 1. For example, `buildingHealthModifier` 2 with a health gain of 0.5
        /// gives hp = 2 × 1.5 = 3, and no damage modifier with a damage gain of 0 gives damage 1.
        /// </summary>
        public virtual object getNightmareBattleModifier(string defId, string cellId)
		{
			// `getCurrentDifficulty` can return null when the stored difficulty id has no entry in
			// the stage, and the field reads below then operate on null.
			object difficulty = this.getCurrentDifficulty(defId);
			object gains = this.getNightmareGains(defId, cellId);

			object buildingHealthModifier = haxe.lang.Runtime.getField(difficulty, "buildingHealthModifier", 946673063, true);
            double hp = (buildingHealthModifier != null ? haxe.lang.Runtime.toDouble(buildingHealthModifier) : 1) * (1 + haxe.lang.Runtime.getField_f(gains, "health", 2097555612, true));
			object buildingDamageModifier = haxe.lang.Runtime.getField(difficulty, "buildingDamageModifier", 1703151738, true);

            double damage = (buildingDamageModifier != null ? haxe.lang.Runtime.toDouble(buildingDamageModifier) : 1) * (1 + haxe.lang.Runtime.getField_f(gains, "damage", 501518447, true));

            return new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{501518447, 2097555612}, new double[]{damage, hp});
		}

        /// <summary>
        /// Returns the current stage's nightmare level entry matching the cell's stored level, or
        /// null for non-nightmare cells and stages without `nightmareLevels`.
        /// </summary>
        public virtual object getNightmareLevelDef(string defId, string cellId)
		{
			if (!this.isNightmareCell(defId, cellId))
			{
				return null;
			}

			object nightmareLevels = haxe.lang.Runtime.getField(this.getCurrentStage(defId), "nightmareLevels", 246819246, true);
			if (nightmareLevels != null)
			{
				// The lookup key is the level converted to text; for example, level 2 reads the
				// entry for `"2"`. It works on a copy of the table.
				return haxe.root.Iterators.getFilledIterator(evtedor.core.CopyObject.copyObjectDynamic(nightmareLevels)).getValue(Convert.ToString(this.getNightmareLevel(defId, cellId)));
			}

			return null;
		}

        /// <summary>
        /// Returns the nightmare level's `basePrefabId`, or null when there is no level definition
        /// or it lacks that field.
        /// </summary>
        public virtual string getNightmareBasePrefab(string defId, string cellId)
		{
			object nightmareLevel = this.getNightmareLevelDef(defId, cellId);
			if (nightmareLevel != null)
			{
				string nightmareBasePrefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(nightmareLevel, "basePrefabId", 1541822640, true));
				if (nightmareBasePrefab != null)
				{
					return nightmareBasePrefab;
				}

				return null;
			}

			return null;
		}

        /// <summary>
        /// Same lookup as `getNightmareBasePrefab`, but reads `ambientPrefabId`.
        /// </summary>
        public virtual string getNightmareAmbientPrefab(string defId, string cellId)
		{
			object nightmareLevel = this.getNightmareLevelDef(defId, cellId);
			if (nightmareLevel != null)
			{
				string nightmareBasePrefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(nightmareLevel, "ambientPrefabId", 1361110967, true));
				if (nightmareBasePrefab != null)
				{
					return nightmareBasePrefab;
				}

				return null;
			}

			return null;
		}

		/// <summary>
		/// Nightmare prefabs take precedence. Otherwise the base prefab comes from the chain cell's
		/// `npc.basePrefabId`, and a cell id absent from the current chain yields null.
		/// </summary>
		public virtual string getBasePrefab(string defId, string cellId)
		{
			// The inner null check repeats the outer one and cannot reach its throw, since the
			// outer branch already guarantees a value.
			string npcBasePrefab = this.getNightmareBasePrefab(defId, cellId);
			if (npcBasePrefab != null)
			{
				string nightmareBasePrefab = default(string);
				if (npcBasePrefab != null)
				{
					nightmareBasePrefab = npcBasePrefab;
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:183: characters 20-42)");
				}

				return nightmareBasePrefab;
			}

			// The chain definition depends on the current stage, so the same cell id can resolve
			// to different prefabs as the stage changes.
			object chainDef = this.getChainDef(defId);
			if (!haxe.root.Reflect.hasField(chainDef, cellId))
			{
				return null;
			}

			string basePrefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chainDef, cellId), "npc", 5495265, true), "basePrefabId", 1541822640, true));
			if (basePrefab != null)
			{
				return basePrefab;
			}

			return null;
		}

		/// <summary>
		/// Nightmare ambient prefab first. Otherwise the cell's `npc.location` names a location
		/// definition, whose `ambientPrefabId` is returned. A cell missing from the chain gives
		/// null, while a location id missing from the definitions throws.
		/// </summary>
		public virtual string getAmbientPrefab(string defId, string cellId)
		{
			string npcAmbientPrefab = this.getNightmareAmbientPrefab(defId, cellId);
			if (npcAmbientPrefab != null)
			{
				string nightmareAmbientPrefab = default(string);
				if (npcAmbientPrefab != null)
				{
					nightmareAmbientPrefab = npcAmbientPrefab;
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:194: characters 20-42)");
				}

				return nightmareAmbientPrefab;
			}

			object chainDef = this.getChainDef(defId);
			if (!haxe.root.Reflect.hasField(chainDef, cellId))
			{
				return null;
			}

			string ambientPrefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chainDef, cellId), "npc", 5495265, true), "location", 1699114549, true));
			// The `location` value is used as a key under `locations`; a null location id builds a
			// key path containing null.
			object loc = this.defStorage._get(new haxe.root.Array(new object[]{"locations",ambientPrefab}));
			if (loc == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:201: characters 16-60)");
			}

			return haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(loc, "ambientPrefabId", 1361110967, true));
		}
		
        /// <summary>
        /// Reads `nightmareChest` from the current stage definition, or null when the stage has
        /// none.
        /// </summary>
        public virtual string getNightmareChest(string defId)
		{
			string nightmareChest = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(this.getCurrentStage(defId), "nightmareChest", 1861331042, true));
			if (nightmareChest != null)
			{
				return nightmareChest;
			}

			return null;
		}

        /// <summary>
        /// Counts the player's nightmare consumables from
        /// `self.heroBoostConsumables.nightmareConsumable`. Any missing level of that path gives 0.
        /// </summary>
        public virtual int getNightmareConsumablesCount()
		{
			object storageData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object consumables = storageData != null ? haxe.lang.Runtime.getField(storageData, "heroBoostConsumables", 758636583, true) : null;
			object nightmareConsumablesCount = consumables != null ? haxe.root.Reflect.@field(consumables, "nightmareConsumable") : null;
			if (nightmareConsumablesCount != null)
			{
				return haxe.lang.Runtime.toInt(nightmareConsumablesCount);
			}

			return 0;
		}

		/// <summary>
		/// True when the count is 0 or negative.
		/// </summary>
		public virtual bool isNightmareConsumablesAbsent()
		{
			return this.getNightmareConsumablesCount() < 1;
		}

        /// <summary>
        /// A nightmare cell is always reported as not complete, even if its id sits in
        /// `completedCells`. For other cells, membership in `completedCells` decides.
        /// </summary>
        public virtual bool isCellComplete(string defId, string cellId)
		{
			object event_ = this.getChainEvent(defId);
			if (!this.isNightmareCell(defId, cellId))
			{
				return ((haxe.root.Array) haxe.lang.Runtime.getField(event_, "completedCells", 1701356294, true)).indexOf(cellId, null) > - 1;
			}

			return false;
		}

        /// <summary>
        /// A cell is available when some completed cell lists it in `unlocks`, or, failing that,
        /// when no cell unlocks it at all (a startpoint). Completion of the cell itself is not
        /// checked here.
        /// </summary>
        public virtual bool isCellAvailable(string defId, string cellId)
		{
			object @event = this.getChainEvent(defId);
			object chain = this.getChainDefFromEvent(@event);
			{
				int i = 0;
				haxe.root.Array completedCells = (haxe.root.Array) haxe.lang.Runtime.getField(@event, "completedCells", 1701356294, true);
				while (i < completedCells.length)
				{
					// Each completed id is looked up in the current chain definition; an id that
					// is not a cell of this chain has no `unlocks` to read.
					if (((haxe.root.Array) haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chain, haxe.lang.Runtime.toString(completedCells.__get(i++))), "unlocks", 1971439919, true)).indexOf(cellId, null) > - 1)
					{
						return true;
					}
				}
			}

			// Reached only when no completed cell unlocks the target. Startpoints stay available
			// even after being completed.
			return this.isCellAStartpoint(defId, cellId);
		}

        /// <summary>
        /// Any stored `state` other than 0 counts as started.
        /// </summary>
        public virtual bool isEventStarted(string defId)
		{
			return !(haxe.lang.Runtime.getField_f(this.getChainEvent(defId), "state", 67859985, true) == 0);
		}

        /// <summary>
        /// Only `state` 3 counts as locked. `canStartEvent` separately treats `state` 4 as its own
        /// refusal.
        /// </summary>
        public virtual bool isEventLocked(string defId)
		{
			return haxe.lang.Runtime.getField_f(this.getChainEvent(defId), "state", 67859985, true) == 3;
		}

        /// <summary>
        /// Squads may be edited before the event starts, and once started only in `state` 3. For
        /// example, `state` 0 gives true, 3 gives true, and 1 gives false.
        /// </summary>
        public virtual bool canChangeSquads(string defId)
		{
			return this.isEventStarted(defId) ? this.isEventLocked(defId) : true;
		}

        /// <summary>
        /// Counts the event's squads that `SquadTools.isStaffed` accepts and compares the count
        /// with the number of squad slots in the player-wide `self.squads`. It throws when
        /// `self.squads` is missing.
        /// </summary>
        public virtual bool allSquadsStaffed(string defId)
		{
			object squads = haxe.lang.Runtime.getField(this.getChainEvent(defId), "squads", 1492251769, true);
			int staffed = 0;
			{
				int i = 0;
				haxe.root.Array squadsKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				while (i < squadsKeys.length)
				{
					// `isStaffed` receives the main storage as well as the squad, so staffing is
					// judged against player data, not only the squad record.
					if (SquadTools.isStaffed(haxe.root.Reflect.@field(squads, haxe.lang.Runtime.toString(squadsKeys.__get(i++))), this.storage))
					{
						++staffed;
					}
				}
			}

			object allow = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object allowSquads1 = allow != null ? haxe.lang.Runtime.getField(allow, "squads", 1492251769, true) : null;
			object allowSquads;
			if (allowSquads1 != null)
			{
                allowSquads = allowSquads1;
            }
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:253: characters 28-59)");
			}

			// Uses `>=`, so extra event squads beyond the player's squad slots still satisfy the
			// check. For example, 3 staffed against 2 slots is true.
			return staffed >= haxe.root.Reflect.fields(allowSquads).length;
		}

        /// <summary>
        /// True when every squad passes `SquadTools.isEmpty`, including when the event has no
        /// squads.
        /// </summary>
        public virtual bool allSquadsEmpty(string defId)
		{
			object squads = haxe.lang.Runtime.getField(this.getChainEvent(defId), "squads", 1492251769, true);
			int i = 0;
			haxe.root.Array squadsKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while (i < squadsKeys.length)
			{
				if (!SquadTools.isEmpty(haxe.root.Reflect.@field(squads, haxe.lang.Runtime.toString(squadsKeys.__get(i++))), this.storage))
				{
					return false;
				}
			}

			return true;
		}

        /// <summary>
        /// Squads are ready only when they can no longer be changed and at least one is non-empty.
        /// While `canChangeSquads` is true, the answer is always false.
        /// </summary>
        public virtual bool anySquadsReadyForBattle(string defId)
		{
			if (!this.canChangeSquads(defId))
			{
				return !this.allSquadsEmpty(defId);
			}

			return false;
		}

        /// <summary>
        /// Builds a quest id of the form `chainsSetId_setType_chainEventId`. For example, set `s1`,
        /// start type `regular` and event `ev` give `"s1_regular_ev"`; a missing set id becomes
        /// `"none"`.
        /// </summary>
        public virtual string getNpcChainQuestId(string chainEventId)
		{
			// `getEventParameters` returns null when no `npcChains` event definition matches, but
			// the throw just below fires for that same case first.
			object parameters = this.getEventParameters(chainEventId);
			string chainsSetId;
			object npcChainEvent = this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",chainEventId}));
			if (npcChainEvent == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:274: characters 19-72)");
			}

			{
				object chainsSetValue = haxe.lang.Runtime.getField(npcChainEvent, "chainsSetId", 1041121899, true);
				chainsSetId = ((chainsSetValue != null) ? haxe.lang.Runtime.toString(chainsSetValue) : "none");
			}

			string setType = default(string);
			// Only the first field name of `startType` is used. `"explicit"` and `"regular"` are
			// accepted, and anything else throws `"invalid choice"`.
			switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(haxe.lang.Runtime.getField(parameters, "startType", 100428860, true)).__get(0)))
			{
				case "explicit":
					{
						setType = "explicit";
						break;
					}

				case "regular":
					{
						setType = "regular";
						break;
					}

				default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}

			}

			return haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(chainsSetId, "_"), setType), "_"), chainEventId);
		}

        /// <summary>
        /// Returns the first reason the event cannot start, or `"none"`. The checks run in this
        /// order: player level (`"level"`), `state` 4 (`"lockedSetElement"`), then per squad in key
        /// order a missing or disallowed hero (`"heroes"`) and a missing or disallowed unit
        /// (`"units"`). The first failing squad ends the scan.
        /// </summary>
        public virtual string canStartEvent(string defId)
		{
			if (!this.canEnterEvent(defId))
			{
				return "level";
			}

			// This check runs only after the level check passes, so a low-level player sees
			// `"level"` even when the event is in `state` 4.
			if (haxe.lang.Runtime.getField_f(this.getChainEvent(defId), "state", 67859985, true) == 4)
			{
				return "lockedSetElement";
			}

			object squads = haxe.lang.Runtime.getField(this.getChainEvent(defId), "squads", 1492251769, true);
			// One validator, built from the current difficulty's hero restrictions, checks every
			// squad, so all squads face the same rules.
			HeroValidator validator = this.getHeroValidator(defId);

            // With no squads the loop does nothing and `"none"` is returned.
            string error = "none";
			
			{
                int i = 0;
				haxe.root.Array squadsKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				
				while (i < squadsKeys.length)
				{
					object squad = haxe.root.Reflect.@field(squads, haxe.lang.Runtime.toString(squadsKeys.__get(i++)));
                    bool error1 = false;
					
					// A squad without a hero fails immediately. A present hero id is converted to
					// text before `isHeroAllowed`.
					if (haxe.lang.Runtime.getField(squad, "heroId", 138734197, true) != null)
					{
						object squadHeroId = haxe.lang.Runtime.getField(squad, "heroId", 138734197, true);
						int heroIdValue = 0;
						if (squadHeroId != null)
						{
							heroIdValue = haxe.lang.Runtime.toInt(squadHeroId);
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:293: characters 72-91)");
						}
						error1 = !validator.isHeroAllowed(haxe.root.Std.@string(heroIdValue));
					}
					else
					{
						error1 = true;
					}
					
					if (error1)
					{
						error = "heroes";
						break;
					}

					// A squad without `units` fails as `"units"` before the unit type is examined.
					if (haxe.lang.Runtime.getField(squad, "units", 652700015, true) == null)
					{
						error = "units";
						break;
					}

					object squadUnits = haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					if (squadUnits == null)
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:297: characters 36-54)");
					}

					// Only the squad's `units.defId` is checked against the allowed unit list of
					// the current difficulty's restriction.
					if (!this.canUseUnit(defId, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnits, "defId", 1461859584, true))))
					{
						error = "units";
						break;
					}

				} 
			}

			return error;
		}
		
		/// <summary>
		/// A hero tied to a chain through `npcChainId` stays locked until that chain reports all
		/// cells completed. A hero with no `npcChainId` is never locked. `allCellsCompleted` throws
		/// if the referenced chain has no stored record.
		/// </summary>
		public virtual bool isHeroLockedInternal(object hero)
		{
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true)) == null)
			{
				return false;
			}

			string npcChainId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true));
			if (npcChainId == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:308: characters 35-57)");
			}

			return !this.allCellsCompleted(npcChainId);
		}

		/// <summary>
		/// Looks the hero up in `self.heroes` by id and throws when the hero, the map or `self` is
		/// missing, rather than returning false.
		/// </summary>
		public virtual bool isHeroLocked(string heroId)
		{
			object allHero = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroesMap = allHero != null ? haxe.lang.Runtime.getField(allHero, "heroes", 138740456, true) : null;
			object hero1 = heroesMap != null ? haxe.root.Reflect.@field(heroesMap, heroId) : null;
			object hero;
			if (hero1 != null)
			{
                hero = hero1;
            }
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:312: characters 20-59)");
			}

			return this.isHeroLockedInternal(hero);
		}

        /// <summary>
        /// Compares the chain's stored `minPlayerLevel` with the live level. For example, minimum
        /// 10 and player 10 gives true.
        /// </summary>
        public virtual bool canEnterEvent(string defId)
		{
			int playerLevel = this.playerLevelProvider.getCurrentLevel();
			return haxe.lang.Runtime.getField_f(this.getChainEvent(defId), "minPlayerLevel", 494233073, true) <= playerLevel;
		}

        /// <summary>
        /// The stored minimum level, truncated to int.
        /// </summary>
        public virtual int getRequiredLevel(string defId)
		{
			return (int) haxe.lang.Runtime.getField_f(this.getChainEvent(defId), "minPlayerLevel", 494233073, true);
		}

		/// <summary>
		/// Length of the stored `completedCells` list. Nightmare cells in that list are counted
		/// too.
		/// </summary>
		public virtual int getCompletedCellsCountInNpcChain(string defId)
		{
			return ((haxe.root.Array) haxe.lang.Runtime.getField(this.getChainEvent(defId), "completedCells", 1701356294, true)).length;
		}
		
		/// <summary>
		/// A chain counts as completed once the number of completed entries reaches the number of
		/// cells in the current chain, and only while nightmare mode has not started. It compares
		/// counts only, so duplicate ids in `completedCells` also count toward the total.
		/// </summary>
		public virtual bool allCellsCompleted(string defId)
		{
			object @event = this.getChainEvent(defId);
			object chain = this.getChainDefFromEvent(@event);
			if (((haxe.root.Array) haxe.lang.Runtime.getField(@event, "completedCells", 1701356294, true)).length >= haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chain).length)
			{
				// Starting nightmare mode turns a completed chain back into an incomplete one,
				// which in turn relocks heroes through `isHeroLockedInternal`.
				return !this.isNightmareStarted(defId);
			}
			return false;
		}
		
		/// <summary>
		/// Clamps the level-derived stage index to the last defined stage. For example, index 4
		/// with three stages gives 2. It throws when the event has no `stages` list.
		/// </summary>
		public virtual int getCurrentStageIndex(string eventDefId)
		{
			int calculatedIndex = this.tryGetStageIndexFromLevels(eventDefId);
			haxe.root.Array allStages = (haxe.root.Array) this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",eventDefId,"stages"}));

			if (allStages == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:338: characters 22-80)");
			}

			if (calculatedIndex < (allStages.length - 1))
			{
				return calculatedIndex;
			}

			return allStages.length - 1;
		}

        /// <summary>
        /// Picks a stage index from the player's level at spawn. The
        /// `matchmaking.levelStages.levels` thresholds are copied and sorted ascending, and the
        /// result is the index of the last threshold not above that level. For example, levels
        /// `[10,1,20]` sort to `[1,10,20]`; level 15 passes 1 and 10, stops at 20, and returns 1. A
        /// level below every threshold returns 0.
        /// </summary>
        public virtual int tryGetStageIndexFromLevels(string eventDefId)
		{
			if (this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",eventDefId})) == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:343: characters 19-70)");
			}

			// The spawn level stored in the chain record takes priority, so a chain keeps its
			// stage even after the player levels up.
			int playerLevelAtSpawn = 0;
			object storageData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object selfNpcChainModule = storageData != null ? haxe.lang.Runtime.getField(storageData, "npcChains", 714946835, true) : null;
			object allNpcChains = selfNpcChainModule != null ? haxe.root.Reflect.@field(selfNpcChainModule, eventDefId) : null;
			if ((allNpcChains != null ? haxe.lang.Runtime.getField(allNpcChains, "playerLevelAtSpawn", 1798879269, true) : null) != null)
			{
				object storageData1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object selfNpcChainModule1 = storageData1 != null ? haxe.lang.Runtime.getField(storageData1, "npcChains", 714946835, true) : null;
				object allNpcChains1 = selfNpcChainModule1 != null ? haxe.root.Reflect.@field(selfNpcChainModule1, eventDefId) : null;
				object playerLevelAtSpawn1 = allNpcChains1 != null ? haxe.lang.Runtime.getField(allNpcChains1, "playerLevelAtSpawn", 1798879269, true) : null;
				if (playerLevelAtSpawn1 != null)
				{
					playerLevelAtSpawn = haxe.lang.Runtime.toInt(playerLevelAtSpawn1);
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:345: characters 13-78)");
				}
			}
			else
			{
				// Without a stored spawn level, the live level is used, so the chosen stage can
				// move as the player levels.
				playerLevelAtSpawn = this.playerLevelProvider.getCurrentLevel();
			}

			object startData = this.getEventParameters(eventDefId);
			// An event with no `levelStages` always uses stage 0.
			if (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(startData, "matchmaking", 156730800, true), "levelStages", 1291354265, true) == null)
			{
				return 0;
			}

			object levelStages = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(startData, "matchmaking", 156730800, true), "levelStages", 1291354265, true);
			if (levelStages == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:349: characters 34-75)");
			}

			haxe.root.Array levels = (haxe.root.Array) evtedor.core.CopyObject.copyObjectDynamic((haxe.root.Array) haxe.lang.Runtime.getField(levelStages, "levels", 609205871, true));
			// Sorting a copy keeps the definition's own order intact for other readers.
			levels.sort(new haxe.lang.Closure(typeof(haxe.root.Reflect), "compare", 57219237));
			
			int currentIndex = 0;
			{
				int i = 0;
				int count = levels.length;
				while (i < count)
				{
					int index = i++;
					// The loop stops at the first threshold above the level, which relies on the
					// ascending sort done above.
					if (playerLevelAtSpawn >= haxe.lang.Runtime.toInt(levels.__get(index)))
					{
						currentIndex = index;
					}
					else
					{
						break;
					}

				} 
			}

			return currentIndex;
		}

        /// <summary>
        /// Returns the stage definition at the clamped index; every chain, difficulty and nightmare
        /// lookup flows through here.
        /// </summary>
        public virtual object getCurrentStage(string eventDefId)
		{
			int currentIndex = this.getCurrentStageIndex(eventDefId);
			haxe.root.Array allStages = (haxe.root.Array) this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",eventDefId,"stages"}));
			if (allStages == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:362: characters 22-80)");
			}

			return allStages.__get(currentIndex);
		}

        /// <summary>
        /// Picks the difficulty entry of the current stage. The id comes from the stored record's
        /// `difficulty` field and defaults to `"normal"`. If the stage lacks that id, the result is
        /// null.
        /// </summary>
        public virtual object getCurrentDifficulty(string eventDefId)
		{
			object currentStageDef = this.getCurrentStage(eventDefId);
			string difficultyId = "normal";
			object storageData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object storageNpcChains = storageData != null ? haxe.lang.Runtime.getField(storageData, "npcChains", 714946835, true) : null;
			object storageNpcChains1 = storageNpcChains != null ? haxe.root.Reflect.@field(storageNpcChains, eventDefId) : null;
			if ((storageNpcChains1 != null ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(storageNpcChains1, "difficulty", 1200508475, true)) : null) != null)
			{
				object storageData1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object storageNpcChains2 = storageData1 != null ? haxe.lang.Runtime.getField(storageData1, "npcChains", 714946835, true) : null;
				object storageNpcChains3 = storageNpcChains2 != null ? haxe.root.Reflect.@field(storageNpcChains2, eventDefId) : null;
				string storageDifficultyId = storageNpcChains3 != null ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(storageNpcChains3, "difficulty", 1200508475, true)) : null;
				if (storageDifficultyId != null)
				{
					difficultyId = storageDifficultyId;
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:370: characters 35-92)");
				}
			}

			// The difficulty entry is read straight from the definition, so callers receive the
			// shared definition object.
			return haxe.root.Reflect.@field(haxe.lang.Runtime.getField(currentStageDef, "difficulties", 39765849, true), difficultyId);
		}

        /// <summary>
        /// Units usable in this event. Without a restriction, or when the restriction has no
        /// `allowedUnits`, every unit definition not marked `hidden` is returned in definition key
        /// order as a new array. Otherwise the restriction's own `allowedUnits` array is returned
        /// as is.
        /// </summary>
        public virtual haxe.root.Array getAvailableUnits(string defId)
		{
			object restriction = this.getEventBattleRestriction(defId);
			if ((restriction == null) || ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "allowedUnits", 296007463, true)) == null)
			{
				haxe.root.Array allUnits = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defStorage._get(new haxe.root.Array(new object[]{"units"})));
				haxe.root.Array availableUnits = new haxe.root.Array(new object[]{});
				{
					int i = 0;
					while (i < allUnits.length)
					{
						string unitId = haxe.lang.Runtime.toString(allUnits.__get(i));
						++i;
						object unitDef = this.defStorage._get(new haxe.root.Array(new object[]{"units",unitId}));
						if (unitDef == null)
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:382: characters 27-63)");
						}

						// A unit with no `hidden` field is treated as visible.
						bool hidden = false;
						if (haxe.lang.Runtime.getField(unitDef, "hidden", 1284898666, true) != null)
						{
							object hiddenValue = haxe.lang.Runtime.getField(unitDef, "hidden", 1284898666, true);
							if (hiddenValue != null)
							{
								hidden = haxe.lang.Runtime.toBool(hiddenValue);
							}
							else
							{
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:383: characters 44-61)");
							}
						}
						else
						{
							hidden = false;
						}

						if (hidden)
						{
							continue;
						}

						availableUnits.push(unitId);
					}
				}
				
				return availableUnits;
			}

			// This is the definition array itself, so a caller that changes it changes the
			// definition for later calls.
			haxe.root.Array availableUnits1 = (haxe.root.Array) haxe.lang.Runtime.getField(restriction, "allowedUnits", 296007463, true);
			if (availableUnits1 != null)
			{
				return availableUnits1;
			}

			throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:389: characters 17-48)");
		}

        /// <summary>
        /// All action ids in definition order, minus any in the restriction's `forbiddenActions`.
        /// Without that list, the full key list is returned.
        /// </summary>
        public virtual haxe.root.Array getAvailableActions(string defId)
		{
			object restriction = this.getEventBattleRestriction(defId);
			haxe.root.Array allActions = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defStorage._get(new haxe.root.Array(new object[]{"actions"})));
			if (((restriction == null) || ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "forbiddenActions", 1209082884, true)) == null))
			{
				return allActions;
			}

			object forbiddenActions = ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "forbiddenActions", 1209082884, true));
			if (forbiddenActions == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:397: characters 25-60)");
			}

			haxe.root.Array availableActions = new haxe.root.Array(new object[]{});
			{
				int i = 0;
				while (i < allActions.length)
				{
					string actionId = haxe.lang.Runtime.toString(allActions.__get(i));
					++i;
					// A linear search per action keeps the definition order of the survivors.
					if (((haxe.root.Array) forbiddenActions).indexOf(actionId, null) < 0)
					{
						availableActions.push(actionId);
					}
				}
			}

			return availableActions;
		}

        /// <summary>
        /// Returns the restriction's forbidden list itself, or a fresh empty array when there is no
        /// restriction or no list.
        /// </summary>
        public virtual haxe.root.Array getForbiddenActions(string defId)
		{
			object restriction = this.getEventBattleRestriction(defId);
			if ((restriction == null) || ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "forbiddenActions", 1209082884, true)) == null)
			{
                return new haxe.root.Array(new object[] { });
			}

			haxe.root.Array forbiddenActions = (haxe.root.Array) haxe.lang.Runtime.getField(restriction, "forbiddenActions", 1209082884, true);
			if (forbiddenActions != null)
			{
				return forbiddenActions;
			}

			throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:406: characters 16-51)");
		}

        /// <summary>
        /// Rebuilds the full available-unit list on every call, then searches it, so a check inside
        /// a loop repeats the definition scan each time.
        /// </summary>
        public virtual bool canUseUnit(string defId, string army)
		{
			return this.getAvailableUnits(defId).indexOf(army, null) > - 1;
		}

        /// <summary>
        /// Same pattern as `canUseUnit`, over the filtered action list.
        /// </summary>
        public virtual bool canUseAction(string defId, string action)
		{
			return this.getAvailableActions(defId).indexOf(action, null) > - 1;
		}

        /// <summary>
        /// Produces a map from every hero id in `self.heroes` to the result of `validateHero` under
        /// this event's restrictions. It throws when the player has no heroes map.
        /// </summary>
        public virtual object checkHeroes(string defId)
		{
			HeroValidator validator = this.getHeroValidator(defId);
			object heroesMap2 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroesMap1 = heroesMap2 != null ? haxe.lang.Runtime.getField(heroesMap2, "heroes", 138740456, true) : null;
			object heroesMap;
			if (heroesMap1 != null)
			{
                heroesMap = heroesMap1;
            }
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:419: characters 23-54)");
			}

			haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroesMap);
			
			object map = new haxe.lang.DynamicObject(new int[0], new object[]{}, new int[0], new double[]{});
			{
				int i = 0;
				while (i < keys.length)
				{
					string key = haxe.lang.Runtime.toString(keys.__get(i));
					++i;
                    // Keys are the hero ids as stored, in storage key order, so the map mirrors
                    // the player's heroes one to one.
                    haxe.root.Reflect.setField(map, key, validator.validateHero(key));
				}
			}

			return map;
		}

        /// <summary>
        /// Creates a new validator on each call, bound to the main storage, and adds one
        /// restriction per `heroRestrictions` entry of the event's restriction. Without
        /// restrictions it returns a validator with none added.
        /// </summary>
        public virtual HeroValidator getHeroValidator(string defId)
		{
			object restriction = this.getEventBattleRestriction(defId);
			HeroValidator ret = new HeroValidator(this.storage);
			if ((restriction == null) || ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "heroRestrictions", 750104065, true)) == null)
			{
				return ret;
			}

			object restrictions = ((haxe.root.Array) haxe.lang.Runtime.getField(restriction, "heroRestrictions", 750104065, true));
			if (restrictions == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:432: characters 21-56)");
			}

			{
				int i = 0;
				while (i < ((haxe.root.Array) restrictions).length)
				{
					// `HeroRestrictionFactory` turns each definition entry into a restriction
					// object. They are added in list order.
					ret.addRestrinction(HeroRestrictionFactory.createRestriction(((haxe.root.Array) restrictions).__get(i++)));
				}
			}

			return ret;
		}

        /// <summary>
        /// The stored chain record for `defId`, or null when it or any parent level is missing.
        /// </summary>
        public virtual object tryGetEvent(string defId)
		{
			object mod = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object mod1 = mod != null ? haxe.lang.Runtime.getField(mod, "npcChains", 714946835, true) : null;
			object mod2 = mod1 != null ? haxe.root.Reflect.@field(mod1, defId) : null;
			if (mod2 != null)
			{
				return mod2;
			}

			return null;
		}

        /// <summary>
        /// Same lookup as `tryGetEvent`, but throws "There is no NpcChain event with id …" instead
        /// of returning null. Nearly every query here depends on this throw.
        /// </summary>
        public virtual object getChainEvent(string defId)
		{
			object mod = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object mod1 = mod != null ? haxe.lang.Runtime.getField(mod, "npcChains", 714946835, true) : null;
			object mod2 = mod1 != null ? haxe.root.Reflect.@field(mod1, defId) : null;
			if (mod2 != null)
			{
				return mod2;
			}

			throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("There is no NpcChain event with id ", defId));
		}

        /// <summary>
        /// Reads the stored score record from `self.npcChainScores` and throws when it is missing,
        /// using the same message as `getChainEvent`.
        /// </summary>
        public virtual object getEventScore(string defId)
		{
			object mod = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object mod1 = mod != null ? haxe.lang.Runtime.getField(mod, "npcChainScores", 730950753, true) : null;
			object mod2 = mod1 != null ? haxe.root.Reflect.@field(mod1, defId) : null;
			if (mod2 == null)
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("There is no NpcChain event with id ", defId));
			}

			object ret = default(object);
			if (mod2 != null)
			{
				ret = mod2;
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:451: characters 16-28)");
			}

			return ret;
		}

        /// <summary>
        /// The stored chain ids in key order, or a new empty array when there is no `npcChains`
        /// record.
        /// </summary>
        public virtual haxe.root.Array getEventKeys()
		{
			object storageData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			if (((storageData != null ? haxe.lang.Runtime.getField(storageData, "npcChains", 714946835, true) : null) == null))
			{
				return new haxe.root.Array(new object[]{});
			}
			
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true), "npcChains", 714946835, true));
		}

        /// <summary>
        /// True only when the `npcChains` record exists and has a field named `defId`.
        /// </summary>
        public virtual bool hasEvent(string defId)
		{
			object storageData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			if (((storageData != null ? haxe.lang.Runtime.getField(storageData, "npcChains", 714946835, true) : null) == null))
			{
				return false;
			}

			return haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true), "npcChains", 714946835, true), defId);
		}
		
		/// <summary>
		/// A chain is a nightmare event when any cell of its current-stage chain definition has a
		/// `nightmareGroupId`. This is a definition check and does not mean nightmare mode is
		/// running.
		/// </summary>
		public virtual bool isNightmareEvent(string defId)
		{
			object chain = this.getChainDef(defId);
			{
				int i = 0;
				haxe.root.Array cells = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chain);
				while (i < cells.length)
				{
					if (haxe.lang.Runtime.getField(haxe.root.Reflect.@field(chain, haxe.lang.Runtime.toString(cells.__get(i++))), "nightmareGroupId", 909044955, true) != null)
					{
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Checks `hasEvent` first so that an unknown id returns false instead of making
		/// `getChainEvent` throw.
		/// </summary>
		public virtual bool isNightmareStarted(string defId)
		{
			return this.hasEvent(defId) ? !(haxe.lang.Runtime.getField(this.getChainEvent(defId), "nightmareCells", 1828408882, true) == null) : false;
		}

		/// <summary>
		/// The chain definition selected by the current stage of the stored record for `defId`.
		/// </summary>
		public virtual object getChainDef(string defId)
		{
			return this.getChainDefFromEvent(this.getChainEvent(defId));
		}
		
		/// <summary>
		/// Returns the restriction definition named by the first entry of the current difficulty's
		/// `restrictions` list, or null when the list is empty. Entries after the first are never
		/// applied.
		/// </summary>
		public virtual object getEventBattleRestriction(string defId)
		{
			// The result is discarded. The call throws when there is no stored record for `defId`,
			// so a missing chain fails here before the difficulty lookup.
			this.getChainEvent(defId);
			object difficulty = this.getCurrentDifficulty(defId);
			if (((haxe.root.Array) haxe.lang.Runtime.getField(difficulty, "restrictions", 1109859047, true)).length > 0)
			{
				// Throws when the named restriction is missing from `npcChains.restrictions`.
				object ret = this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","restrictions",haxe.lang.Runtime.toString(((haxe.root.Array) haxe.lang.Runtime.getField(difficulty, "restrictions", 1109859047, true)).__get(0))}));
				if (ret == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:493: characters 20-80)");
				}

				return ret;
			}

			return null;
		}
		
		/// <summary>
		/// Goes from a stored record to its chain definition: `eventDefId` selects the event, the
		/// event's current stage names a `chain`, and that name keys `npcChains.chains`. It throws
		/// when the chain definition is missing.
		/// </summary>
		public virtual object getChainDefFromEvent(object @event)
		{
			// The stage comes from the event definition id stored in the record, not from any
			// argument, so the record's `eventDefId` must match a definition under
			// `npcChains.events`.
			object stage = this.getCurrentStage(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(@event, "eventDefId", 1400716934, true)));
			if (this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","chains",haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stage, "chain", 1169396993, true))})) == null)
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Def of NpcChain with key ", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stage, "chain", 1169396993, true))), " doesnt exist"));
			}

			object ret = this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","chains",haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stage, "chain", 1169396993, true))}));
			if (ret != null)
			{
				return ret;
			}

			throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:503: characters 16-75)");
		}
		
		/// <summary>
		/// Resolves a stored record to its `npcChains.events` definition through `eventDefId`, and
		/// throws with a named message when it is missing.
		/// </summary>
		public virtual object getEventDefFromEvent(object @event)
		{
			if (this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(@event, "eventDefId", 1400716934, true))})) == null)
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Def of NpcEvent with key ", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(@event, "eventDefId", 1400716934, true))), " doesnt exist"));
			}

			object ret = this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(@event, "eventDefId", 1400716934, true))}));
			if (ret != null)
			{
				return ret;
			}

			throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:509: characters 16-73)");
		}

        /// <summary>
        /// Time of the next recovery pack. When charging is complete it is the next local day
        /// start; otherwise it is the earlier of `lastSpawnTime + cooldown` and that day start. For
        /// example, last spawn 1000, cooldown 500 and next day 2000 give 1500.
        /// </summary>
        public virtual double getNextSpawnTime(string defId, double timeNow)
		{
			object rec = this.getConsumableRec(defId);
			object def = this.getConsumablesDef(defId);
			double nextDayStart = this.getNextDayStart(timeNow);
			if (this.chargeCompleded(rec, def))
			{
				return nextDayStart;
			}

			// Capping at the next day start makes a cooldown that would cross midnight report
			// midnight instead.
			return System.Math.Min(haxe.lang.Runtime.getField_f(rec, "lastSpawnTime", 717269682, true) + haxe.lang.Runtime.getField_f(def, "cooldown", 2040679339, true), nextDayStart);
		}
		
		/// <summary>
		/// The event definition's `recoveryOptions` (cooldown and pack limits), resolved through
		/// the stored record's `eventDefId`.
		/// </summary>
		public virtual object getConsumablesDef(string defId)
		{
			return haxe.lang.Runtime.getField(this.getEventDefFromEvent(this.getChainEvent(defId)), "recoveryOptions", 191816329, true);
		}

        /// <summary>
        /// Packs the player currently holds, truncated to int.
        /// </summary>
        public virtual int getRecoveryPacksNumber(string defId)
		{
			return (int) haxe.lang.Runtime.getField_f(this.getConsumableRec(defId), "recoveryPacks", 955131365, true);
		}
		
		/// <summary>
		/// Capacity is the definition's `packsAtStart`; `chargeCompleded` compares the held count
		/// with this same value.
		/// </summary>
		public virtual int getRecoveryPacksCapacity(string defId)
		{
			return (int) haxe.lang.Runtime.getField_f(this.getConsumablesDef(defId), "packsAtStart", 1492451861, true);
		}
		
		/// <summary>
		/// Indexes `npcChains.misc.refillRealCosts` by the number of paid refills today, holding at
		/// the last price. For example, costs `[5,10,20]` with `payedToday` 1 give 10, and with 5
		/// give 20.
		/// </summary>
		public virtual int getReallRecoverCost(string defId)
		{
			haxe.root.Array costs = (haxe.root.Array) this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","misc","refillRealCosts"}));
			// The `Math.Min` clamp keeps the index inside the array once purchases exceed the
			// table length. An empty table gives index -1.
			return haxe.lang.Runtime.toInt(costs.__get((int) System.Math.Min((double) (int) haxe.lang.Runtime.getField_f(this.getConsumableRec(defId), "payedToday", 568375930, true), (double) (costs.length - 1))));
		}

        /// <summary>
        /// Charging stops when the held packs reach `packsAtStart` or when `remainsToday` drops
        /// below 1. For example, 3 held with a capacity of 3 gives true, and 1 held with 0
        /// remaining today also gives true.
        /// </summary>
        public virtual bool chargeCompleded(object rec, object def)
		{
			if ((int) haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true) >= (int) haxe.lang.Runtime.getField_f(def, "packsAtStart", 1492451861, true))
			{
				return true;
			}

			if ((int) haxe.lang.Runtime.getField_f(rec, "remainsToday", 1651828922, true) < 1)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// The stored `consumables` block of the chain record; it holds the pack counters read by
        /// the recovery methods.
        /// </summary>
        public virtual object getConsumableRec(string defId)
		{
			return haxe.lang.Runtime.getField(this.getChainEvent(defId), "consumables", 1021241968, true);
		}

        /// <summary>
        /// Returns the next day boundary in local time, in milliseconds (8.64e7 ms is one day),
        /// using the stored `tzOffset` (0 when missing). It floors time plus offset to a whole day,
        /// removes the offset, and adds a day. For example, time 100,000,000 with offset 0 gives
        /// 172,800,000; with offset 3,600,000 it gives 169,200,000.
        /// </summary>
        public virtual double getNextDayStart(double time)
		{
			object tzOffset1 = haxe.lang.Runtime.getField(this.timeZone.storage.data, "self", 1280347020, true);
			object tzOffset = tzOffset1 != null ? haxe.lang.Runtime.getField(tzOffset1, "tzOffset", 1357535673, true) : null;
			double offset = tzOffset != null ? haxe.lang.Runtime.toDouble(tzOffset) : 0;
			// The `+ 0.5` inside `Floor` rounds to the nearest millisecond, so floating-point
			// error in the modulo does not shift the boundary by one.
			return System.Math.Floor(time + offset - (time + offset) % 8.64e+07 - offset + 0.5) + 8.64e+07;
		}

        /// <summary>
        /// The event's start parameters if it has been started, otherwise its event definition.
        /// Both carry `startType`, `activityId` and `matchmaking` for the callers. It returns null
        /// when `getEvent` finds no `npcChains` event definition.
        /// </summary>
        public virtual object getEventParameters(string id)
		{
			Event eventModel = this.getEvent(id);
			if (eventModel == null)
			{
				return null;
			}

			object storageData = haxe.lang.Runtime.getField(eventModel.storage.data, "self", 1280347020, true);
			object events = storageData != null ? haxe.lang.Runtime.getField(storageData, "events", 376065817, true) : null;
			object eventData = events != null ? haxe.root.Reflect.@field(events, eventModel.eventId) : null;
			object startData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			object def = eventModel.defs._get(new haxe.root.Array(new object[]{"events", eventModel.eventId}));
			if (def == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			if (startData != null)
			{
				return haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true);
			}

			return def;
		}
		
		/// <summary>
		/// The time from the activity's start to the start of its second-to-last stage, or 0 when
		/// no `npcChains` event definition matches. The activity is resolved three times in the
		/// same way. The first two copies give the stage count and that stage's start, and the
		/// third gives the activity's start.
		/// </summary>
		public virtual double getEventDuration(string defId)
		{
			Event eventModel = this.getEvent(defId);
			if (eventModel == null)
			{
				return 0;
			}

			ActivitiesModule activities1 = eventModel.activities;
			object storageData1 = haxe.lang.Runtime.getField(eventModel.storage.data, "self", 1280347020, true);
			object events1 = storageData1 != null ? haxe.lang.Runtime.getField(storageData1, "events", 376065817, true) : null;
			object eventData1 = events1 != null ? haxe.root.Reflect.@field(events1, eventModel.eventId) : null;
			object startData1 = eventData1 != null ? haxe.lang.Runtime.getField(eventData1, "startData", 2069286828, true) : null;
			object eventDef1 = eventModel.defs._get(new haxe.root.Array(new object[]{"events", eventModel.eventId}));
			if (eventDef1 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			string activityId1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData1 != null) ? haxe.lang.Runtime.getField(startData1, "parameters", 1367260842, true) : eventDef1, "activityId", 1492434826, true));
			Activity activity1 = null;
			if (activities1.activities.exists(activityId1))
			{
				activity1 = (Activity) activities1.activities.@get(activityId1);
			}
			else
			{
				haxe.IMap cache1 = activities1.activities;
				if (!haxe.root.Reflect.hasField(activities1.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId1))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId1), "\""));
				}

				Activity created1 = new Activity(activities1, activityId1, activities1.defs, activities1.storage, activities1.scheduler);
				cache1.@set(activityId1, created1);
				activity1 = created1;
			}

			ActivitiesModule activities2 = eventModel.activities;
			object storageData2 = haxe.lang.Runtime.getField(eventModel.storage.data, "self", 1280347020, true);
			object events2 = storageData2 != null ? haxe.lang.Runtime.getField(storageData2, "events", 376065817, true) : null;
			object eventData2 = events2 != null ? haxe.root.Reflect.@field(events2, eventModel.eventId) : null;
			object startData2 = eventData2 != null ? haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true) : null;
			object eventDef2 = eventModel.defs._get(new haxe.root.Array(new object[]{"events", eventModel.eventId}));
			if (eventDef2 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			string activityId2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData2 != null) ? haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2, "activityId", 1492434826, true));
			Activity activity2 = null;
			if (activities2.activities.exists(activityId2))
			{
				activity2 = (Activity) activities2.activities.@get(activityId2);
			}
			else
			{
				haxe.IMap cache2 = activities2.activities;
				if (!haxe.root.Reflect.hasField(activities2.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId2))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId2), "\""));
				}

				Activity created2 = new Activity(activities2, activityId2, activities2.defs, activities2.storage, activities2.scheduler);
				cache2.@set(activityId2, created2);
				activity2 = created2;
			}

			object activitySelf2 = haxe.lang.Runtime.getField(activity2.storage.data, "self", 1280347020, true);
			object activitiesData2 = activitySelf2 != null ? haxe.lang.Runtime.getField(activitySelf2, "activities", 1491645421, true) : null;
			object activityData2 = activitiesData2 != null ? haxe.root.Reflect.@field(activitiesData2, activity2.activityId) : null;
			object activityRec2 = null;
			if (activityData2 != null)
			{
				activityRec2 = activityData2;
			}
			else
			{
				object activityDef2 = activity2.defs._get(new haxe.root.Array(new object[]{"activities", activity2.activityId}));
				if (activityDef2 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}

				object startType2 = haxe.lang.Runtime.getField(activityDef2, "startType", 100428860, true);
				double startTime2 = 0;
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType2).__get(0)))
				{
					case "scheduled":
					{
						startTime2 = activity2.scheduler.getActivityStartTime(activity2.activityId);
						break;
					}

					case "single":
					{
						startTime2 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType2, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}

					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}

				haxe.root.Array stageDurations2 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef2, "stageDurations", 957253633, true);
				activityRec2 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations2}, new int[]{99632527}, new double[]{startTime2});
			}

			// With, for example, five stage durations, the index is 3, so the duration runs from
			// the start up to stage 3's start.
			int lastStageIndex = ((haxe.root.Array) haxe.lang.Runtime.getField(activityRec2, "stageDurations", 957253633, true)).length - 2;

			object activitySelf1 = haxe.lang.Runtime.getField(activity1.storage.data, "self", 1280347020, true);
			object activitiesData1 = activitySelf1 != null ? haxe.lang.Runtime.getField(activitySelf1, "activities", 1491645421, true) : null;
			object activityData1 = activitiesData1 != null ? haxe.root.Reflect.@field(activitiesData1, activity1.activityId) : null;
			object activityRec1 = null;
			if (activityData1 != null)
			{
				activityRec1 = activityData1;
			}
			else
			{
				object activityDef1 = activity1.defs._get(new haxe.root.Array(new object[]{"activities", activity1.activityId}));
				if (activityDef1 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}

				object startType1 = haxe.lang.Runtime.getField(activityDef1, "startType", 100428860, true);
				double startTime1 = 0;
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType1).__get(0)))
				{
					case "scheduled":
					{
						startTime1 = activity1.scheduler.getActivityStartTime(activity1.activityId);
						break;
					}

					case "single":
					{
						startTime1 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType1, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}

					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}

				haxe.root.Array stageDurations1 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef1, "stageDurations", 957253633, true);
				activityRec1 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations1}, new int[]{99632527}, new double[]{startTime1});
			}

			// The second-to-last stage's start, from the same record layout as in
			// `getEventFinishTime`.
			double lastStageStart = ActivityTools.getStageStartTime(activityRec1, lastStageIndex);

			ActivitiesModule activities3 = eventModel.activities;
			object storageData3 = haxe.lang.Runtime.getField(eventModel.storage.data, "self", 1280347020, true);
			object events3 = storageData3 != null ? haxe.lang.Runtime.getField(storageData3, "events", 376065817, true) : null;
			object eventData3 = events3 != null ? haxe.root.Reflect.@field(events3, eventModel.eventId) : null;
			object startData3 = eventData3 != null ? haxe.lang.Runtime.getField(eventData3, "startData", 2069286828, true) : null;
			object eventDef3 = eventModel.defs._get(new haxe.root.Array(new object[]{"events", eventModel.eventId}));
			if (eventDef3 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			string activityId3 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData3 != null) ? haxe.lang.Runtime.getField(startData3, "parameters", 1367260842, true) : eventDef3, "activityId", 1492434826, true));
			Activity activity3 = null;
			if (activities3.activities.exists(activityId3))
			{
				activity3 = (Activity) activities3.activities.@get(activityId3);
			}
			else
			{
				haxe.IMap cache3 = activities3.activities;
				if (!haxe.root.Reflect.hasField(activities3.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId3))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId3), "\""));
				}

				Activity created3 = new Activity(activities3, activityId3, activities3.defs, activities3.storage, activities3.scheduler);
				cache3.@set(activityId3, created3);
				activity3 = created3;
			}

			object activitySelf3 = haxe.lang.Runtime.getField(activity3.storage.data, "self", 1280347020, true);
			object activitiesData3 = activitySelf3 != null ? haxe.lang.Runtime.getField(activitySelf3, "activities", 1491645421, true) : null;
			object activityData3 = activitiesData3 != null ? haxe.root.Reflect.@field(activitiesData3, activity3.activityId) : null;
			object activityRec3 = null;
			if (activityData3 != null)
			{
				activityRec3 = activityData3;
			}
			else
			{
				object activityDef3 = activity3.defs._get(new haxe.root.Array(new object[]{"activities", activity3.activityId}));
				if (activityDef3 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}

				object startType3 = haxe.lang.Runtime.getField(activityDef3, "startType", 100428860, true);
				double startTime3 = 0;
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType3).__get(0)))
				{
					case "scheduled":
					{
						startTime3 = activity3.scheduler.getActivityStartTime(activity3.activityId);
						break;
					}

					case "single":
					{
						startTime3 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType3, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}

					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}

				haxe.root.Array stageDurations3 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef3, "stageDurations", 957253633, true);
				activityRec3 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations3}, new int[]{99632527}, new double[]{startTime3});
			}

			// The difference of two times from the same activity record, so the offset of the
			// schedule cancels out.
			return lastStageStart - ActivityTools.getStartTime(activityRec3);
		}
		
		/// <summary>
		/// Maps an `npcChains` event definition to its `Event` object. The definition's `eventId`
		/// keys the events module cache, and a missing `Event` is created and cached. It returns
		/// null when there is no `npcChains` event definition and throws when `eventId` is not
		/// under `events` in the definitions.
		/// </summary>
		public virtual Event getEvent(string id)
		{
			object rec = this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events",id}));
			if (rec != null)
			{
				EventsModule events = this.events;
				// The chain definition id and the event id can differ; the cache is keyed by the
				// latter.
				string id1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(rec, "eventId", 110805653, true));
				if (events.events.exists(id1))
				{
					return (Event) events.events.@get(id1);
				}

				haxe.IMap cache = events.events;
				if (!haxe.root.Reflect.hasField(events.defs._get(new haxe.root.Array(new object[]{"events"})), id1))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", id1), "\""));
				}

				// The new `Event` receives the events module's own definitions, storage,
				// activities, restrictions and player, and is cached before returning, so later
				// calls get the same instance.
				Event event_1 = new Event(id1, events.defs, events.storage, events.activities, events.restrictions, events.player);
				cache.@set(id1, event_1);
				return event_1;
			}

			return null;
		}
		
		/// <summary>
		/// Finds the earliest start time among all chain event definitions that pass the spawnable
		/// predicate and `isNextExplicitChain`, and returns null when none qualifies. For example,
		/// qualifying starts of 500, 300 and 400 set the value to 500, then 300, and skip 400.
		/// </summary>
		public virtual object getNextChainStartTime(double time)
		{
			// The predicate is applied to each event's start parameters, or to its definition when
			// there are none.
			haxe.lang.Function isSpawnable = new NpcChainQueries_getNextChainStartTime_583__Fun();
			this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events"}));
			object startTime = default(object);
			{
				int i = 0;
				haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defStorage._get(new haxe.root.Array(new object[]{"npcChains","events"})));
				while (i < keys.length)
				{
					string key = haxe.lang.Runtime.toString(keys.__get(i));
					++i;
					Event @event = this.getEvent(key);

					object storageData = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
					object events = storageData != null ? haxe.lang.Runtime.getField(storageData, "events", 376065817, true) : null;
					object eventData = events != null ? haxe.root.Reflect.@field(events, @event.eventId) : null;
					object startData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
					object def = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
					if (def == null)
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
					}

					object eventStartData = ((startData != null) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : def);
					// Both tests must pass. `isNextExplicitChain` also excludes chains the player
					// already has stored.
					if (!haxe.lang.Runtime.toBool(isSpawnable.__hx_invoke1_o(default(double), eventStartData)) || !this.isNextExplicitChain(key, @event, time))
					{
						continue;
					}

					bool value;
					// The first qualifying event is always accepted; later ones replace it only
					// when they start strictly earlier.
					if (startTime != null)
					{
						ActivitiesModule activities1 = @event.activities;
						object storageData1 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
						object events1 = storageData1 != null ? haxe.lang.Runtime.getField(storageData1, "events", 376065817, true) : null;
						object eventData1 = events1 != null ? haxe.root.Reflect.@field(events1, @event.eventId) : null;
						object startData1 = eventData1 != null ? haxe.lang.Runtime.getField(eventData1, "startData", 2069286828, true) : null;
						object eventDef1 = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
						if (eventDef1 == null)
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
						}

						string activityId1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData1 != null) ? haxe.lang.Runtime.getField(startData1, "parameters", 1367260842, true) : eventDef1, "activityId", 1492434826, true));
						Activity activity1 = null;
						if (activities1.activities.exists(activityId1))
						{
							activity1 = (Activity) activities1.activities.@get(activityId1);
						}
						else
						{
							haxe.IMap cache1 = activities1.activities;
							if (!haxe.root.Reflect.hasField(activities1.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId1))
							{
								throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId1), "\""));
							}

							Activity created1 = new Activity(activities1, activityId1, activities1.defs, activities1.storage, activities1.scheduler);
							cache1.@set(activityId1, created1);
							activity1 = created1;
						}

						object activitySelf1 = haxe.lang.Runtime.getField(activity1.storage.data, "self", 1280347020, true);
						object activitiesData1 = activitySelf1 != null ? haxe.lang.Runtime.getField(activitySelf1, "activities", 1491645421, true) : null;
						object activityData1 = activitiesData1 != null ? haxe.root.Reflect.@field(activitiesData1, activity1.activityId) : null;
						object activityRec1 = null;
						if (activityData1 != null)
						{
							activityRec1 = activityData1;
						}
						else
						{
							object activityDef1 = activity1.defs._get(new haxe.root.Array(new object[]{"activities", activity1.activityId}));
							if (activityDef1 == null)
							{
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
							}

							object startType1 = haxe.lang.Runtime.getField(activityDef1, "startType", 100428860, true);
							double startTime1 = 0;
							switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType1).__get(0)))
							{
								case "scheduled":
								{
									startTime1 = activity1.scheduler.getActivityStartTime(activity1.activityId);
									break;
								}

								case "single":
								{
									startTime1 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType1, "single", 958490248, true), "startTime", 99632527, true);
									break;
								}

								default:
								{
									throw haxe.lang.HaxeException.wrap("invalid choice");
								}
							}

							haxe.root.Array stageDurations1 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef1, "stageDurations", 957253633, true);
							activityRec1 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations1}, new int[]{99632527}, new double[]{startTime1});
						}

						// The comparison uses this event's activity start, resolved the same way
						// as the value stored below.
						value = (haxe.lang.Runtime.toDouble(startTime) > ActivityTools.getStartTime(activityRec1));
					}
					else
					{
						value = true;
					}

					if (!value)
					{
						continue;
					}

					ActivitiesModule activities2 = @event.activities;
					object storageData2 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
					object events2 = storageData2 != null ? haxe.lang.Runtime.getField(storageData2, "events", 376065817, true) : null;
					object eventData2 = events2 != null ? haxe.root.Reflect.@field(events2, @event.eventId) : null;
					object startData2 = eventData2 != null ? haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true) : null;
					object eventDef2 = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
					if (eventDef2 == null)
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
					}

					string activityId2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData2 != null) ? haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2, "activityId", 1492434826, true));
					Activity activity2 = null;
					if (activities2.activities.exists(activityId2))
					{
						activity2 = (Activity) activities2.activities.@get(activityId2);
					}
					else
					{
						haxe.IMap cache2 = activities2.activities;
						if (!haxe.root.Reflect.hasField(activities2.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId2))
						{
							throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId2), "\""));
						}

						Activity created2 = new Activity(activities2, activityId2, activities2.defs, activities2.storage, activities2.scheduler);
						cache2.@set(activityId2, created2);
						activity2 = created2;
					}

					object activitySelf2 = haxe.lang.Runtime.getField(activity2.storage.data, "self", 1280347020, true);
					object activitiesData2 = activitySelf2 != null ? haxe.lang.Runtime.getField(activitySelf2, "activities", 1491645421, true) : null;
					object activityData2 = activitiesData2 != null ? haxe.root.Reflect.@field(activitiesData2, activity2.activityId) : null;
					object activityRec2 = null;
					if (activityData2 != null)
					{
						activityRec2 = activityData2;
					}
					else
					{
						object activityDef2 = activity2.defs._get(new haxe.root.Array(new object[]{"activities", activity2.activityId}));
						if (activityDef2 == null)
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
						}

						object startType2 = haxe.lang.Runtime.getField(activityDef2, "startType", 100428860, true);
						double startTime2 = 0;
						switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType2).__get(0)))
						{
							case "scheduled":
							{
								startTime2 = activity2.scheduler.getActivityStartTime(activity2.activityId);
								break;
							}

							case "single":
							{
								startTime2 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType2, "single", 958490248, true), "startTime", 99632527, true);
								break;
							}

							default:
							{
								throw haxe.lang.HaxeException.wrap("invalid choice");
							}
						}

						haxe.root.Array stageDurations2 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef2, "stageDurations", 957253633, true);
						activityRec2 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations2}, new int[]{99632527}, new double[]{startTime2});
					}

					double stageStart = ActivityTools.getStartTime(activityRec2);

					// Stores the start as a boxed double. The return type is `object`, so callers
					// must handle null for the none-found case.
					startTime = stageStart;
				}

			}

			return startTime;
		}
		
		/// <summary>
		/// True only when the chain is not skipped and its period's enum index equals 1. Skipped
		/// chains (already stored, or no event) return false.
		/// </summary>
		public virtual bool canSpawnExplicitChain(string chainId, Event @event, double time)
		{
			EventPeriod period = this.getExplicitChainPeriodOrNull(chainId, @event, time, out bool skip);
			if (skip)
			{
				return false;
			}

			return haxe.root.Type.enumIndex(period) == ((int) (1));
		}

        /// <summary>
        /// True for a chain that is expected or started at `time` and that the player does not have
        /// stored yet. Passed or calculating periods return false.
        /// </summary>
        public virtual bool isNextExplicitChain(string chainId, Event @event, double time)
		{
			EventPeriod period = this.getExplicitChainPeriodOrNull(chainId, @event, time, out bool skip);
			if (skip)
			{
				return false;
			}

			switch (period)
			{
				case EventPeriod.Expected:
				{
					return true;
				}

				case EventPeriod.Started:
				{
					return true;
				}

				default:
				{
					return false;
				}

			}
		}

		/// <summary>
		/// Classifies an event's activity at `time`. `skip` is set when the event is null or when
		/// the player already has a stored record for `chainId`, and the value returned in that
		/// case is ignored by both callers. Otherwise the checks run in this order: `isExpected`,
		/// then `isPassed`, then the stage index.
		/// </summary>
		private EventPeriod getExplicitChainPeriodOrNull(string chainId, Event @event, double time, out bool skip)
		{
			bool value;
			if (@event != null)
			{
				object ret1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object ret2 = ret1 != null ? haxe.lang.Runtime.getField(ret1, "npcChains", 714946835, true) : null;
				value = ((ret2 != null ? haxe.root.Reflect.@field(ret2, chainId) : null) != null);
			}
			else
			{
				value = true;
			}

			// The out flag is the only signal of the skip case, because the returned period has a
			// valid enum value in both cases.
			skip = value;
			if (value)
			{
				return EventPeriod.Expected;
			}

			EventPeriod period = EventPeriod.Expected;
			// Each `getEventActivityRec` call resolves the activity again. They all return the
			// same record, since the Activity is cached after the first call.
			if (ActivityTools.isExpected(this.getEventActivityRec(@event), time))
			{
				period = EventPeriod.Expected;
			}
			else if (ActivityTools.isPassed(this.getEventActivityRec(@event), time))
			{
				period = EventPeriod.Passed;
			}
			else
			{
				// `getStageIndex` may return null; that throws here, so the stage mapping below
				// always works with a real index.
				object stageIndex1 = ActivityTools.getStageIndex(this.getEventActivityRec(@event), time);
				int stageIndex = 0;
				if (stageIndex1 != null)
				{
					stageIndex = haxe.lang.Runtime.toInt(stageIndex1);
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:184: characters 26-52)");
				}

				// The stage count minus 2 maps to `Calculating` and minus 1 to `Passed`; earlier
				// stages map to `Started`. For example, with five durations, stage 3 is
				// Calculating, stage 4 is Passed, and stages 0 to 2 are Started.
				if (stageIndex == ((haxe.root.Array) haxe.lang.Runtime.getField(this.getEventActivityRec(@event), "stageDurations", 957253633, true)).length - 2)
				{
					period = EventPeriod.Calculating;
				}
				else
				{
					period = (stageIndex == ((haxe.root.Array) haxe.lang.Runtime.getField(this.getEventActivityRec(@event), "stageDurations", 957253633, true)).length - 1) ? EventPeriod.Passed : EventPeriod.Started;
				}
			}

			return period;
		}

		/// <summary>
		/// Returns the event's activity record. The saved activity data is used when it exists;
		/// otherwise a record is built from the activity definition with `stageDurations` and a
		/// start time. This is the same resolution written out in full in the timing methods above.
		/// </summary>
		private object getEventActivityRec(Event @event)
		{
			ActivitiesModule activities = @event.activities;
			object storageData = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
			object events = storageData != null ? haxe.lang.Runtime.getField(storageData, "events", 376065817, true) : null;
			object eventData = events != null ? haxe.root.Reflect.@field(events, @event.eventId) : null;
			object startData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			object eventDef = @event.defs._get(new haxe.root.Array(new object[]{"events", @event.eventId}));
			if (eventDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}

			// The activity id comes from the start parameters once the event has been started, and
			// otherwise from the event definition, so restarting with different parameters can
			// switch activities.
			string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField((startData != null) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef, "activityId", 1492434826, true));
			Activity activity = null;
			if (activities.activities.exists(activityId))
			{
				activity = (Activity) activities.activities.@get(activityId);
			}
			else
			{
				haxe.IMap cache = activities.activities;
				if (!haxe.root.Reflect.hasField(activities.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}

				Activity created = new Activity(activities, activityId, activities.defs, activities.storage, activities.scheduler);
				cache.@set(activityId, created);
				activity = created;
			}

			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = activitySelf != null ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			object activityData = activitiesData != null ? haxe.root.Reflect.@field(activitiesData, activity.activityId) : null;
			// Saved activity data is returned as stored, without checking that it has
			// `stageDurations`.
			if (activityData != null)
			{
				return activityData;
			}

			object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
			if (activityDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
			}

			object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
			double startTime = 0;
			// Only the first field name of `startType` matters. `"scheduled"` defers to the
			// scheduler, `"single"` uses its fixed `startTime`, and anything else throws.
			switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0)))
			{
				case "scheduled":
				{
					startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					break;
				}

				case "single":
				{
					startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					break;
				}

				default:
				{
					throw haxe.lang.HaxeException.wrap("invalid choice");
				}
			}

			haxe.root.Array stageDurations = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true);
			// The built record is a new object on each call and is not saved, so nothing persists
			// when the activity has no stored data.
			return new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
		}

        /// <summary>
        /// The stored `endTime`, or -1 when the player has no record for `defId`.
        /// </summary>
        public virtual double getEventEndTime(string defId)
		{
			object @event = this.tryGetEvent(defId);
			if (@event == null)
			{
				return - 1;
			}

			return haxe.lang.Runtime.getField_f(@event, "endTime", 790726024, true);
		}

        /// <summary>
        /// Builds a matchmaking group key from the chain's opponents: the MD5 of the sorted,
        /// concatenated opponent ids, then the NPC count, then `"late"` for virtual groups or
        /// `"common"` otherwise, joined by `|`. For example, opponents `["b","a"]` in a virtual
        /// group hash `"ab"` and end in `"|3|late"`. It returns `"NOT_DEFINED"` when there is no
        /// record or no opponents list.
        /// </summary>
        public virtual string getGroupIdentifier(string defId)
		{
			object chainEvent = this.tryGetEvent(defId);
			if ((chainEvent == null) || ((haxe.root.Array) haxe.lang.Runtime.getField(chainEvent, "opponents", 686403638, true)) == null)
			{
				return "NOT_DEFINED";
			}

			object virtualGroup = haxe.lang.Runtime.getField(chainEvent, "virtualGroup", 559988020, true);
			// A missing `virtualGroup` counts as virtual, which leaves the player's own id out of
			// the hash.
			bool isVirtual = virtualGroup != null ? haxe.lang.Runtime.toBool(virtualGroup) : true;
			haxe.root.Array opponents1 = (haxe.root.Array) haxe.lang.Runtime.getField(chainEvent, "opponents", 686403638, true);
			if (opponents1 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:637: characters 37-59)");
			}

			// Works on a copy, so the push and sort below do not change the stored opponents list.
			haxe.root.Array opponents = (haxe.root.Array) evtedor.core.CopyObject.copyObjectDynamic(opponents1);
			// The count is taken before the player's id is pushed: it is the number of opponents
			// plus one in both modes. For example, two opponents give 3.
			int npcCount = opponents.length + 1;
			if (!isVirtual)
			{
				object selfData = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				string userId = selfData != null ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(selfData, "userId", 1106197254, true)) : null;
				string userId1 = null;
				if (userId != null)
				{
                    userId1 = userId;
                }
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/npcChains/NpcChainQueries.hx:640: characters 41-72)");
				}

				// For non-virtual groups the player's own id joins the hashed list. Players facing
				// the same opponents therefore get different keys in common mode but the same key
				// in late mode.
				opponents.push(userId1);
			}

			// An ordinal sort over the backing array makes the key independent of stored order and
			// culture, so the same set of ids always hashes the same.
			System.Array.Sort(opponents.__a, 0, opponents.length, System.StringComparer.Ordinal);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int i = 0;
			
			while (i < opponents.length)
			{
				// Ids are appended with no separator, so `["ab","c"]` and `["a","bc"]` produce the
				// same hashed text.
				sb.Append(haxe.root.Std.@string(haxe.lang.Runtime.toString(opponents.__get(i++))));
			}

			return haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.crypto.Md5.encode(sb.ToString()), "|"), haxe.lang.Runtime.toString(npcCount)), "|"), isVirtual ? "late" : "common");
		}

		/// <summary>
		/// Sets one of the five dependency fields by name, switching on the integer key that
		/// accompanies the field name. The value is cast to the field's type, so a wrong type
		/// throws an invalid cast. Unknown keys fall through to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 376065817:
				{
					this.events = (EventsModule) value;
					return value;
				}

				case 1901733081:
                {
					this.timeZone = (TimeZoneModule) value;
					return value;
				}

                case 416481972:
				{
					this.playerLevelProvider = (CurrentLevelProvider) value;
					return value;
				}

                case 845725686:
				{
					this.defStorage = (evtedor.core.DefStorage) value;
					return value;
				}

                case 1151917883:
				{
					this.storage = (evtedor.core.DataStorage) value;
					return value;
				}

                default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}

			}

		}

		/// <summary>
		/// Reads a dependency field by key, or returns a new closure bound to this instance for
		/// each public query, so callers can fetch methods by name. Each request for a method
		/// creates a fresh closure, and unknown keys go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 376065817:
				{
					return this.events;
				}

				case 1901733081:
				{
					return this.timeZone;
				}

                case 416481972:
				{
					return this.playerLevelProvider;
				}

				case 845725686:
				{
					return this.defStorage;
				}

				case 1151917883:
				{
					return this.storage;
				}

				// Method entries follow the same pattern down to the default. When adding a
				// method, add a matching case here and in `__hx_invokeField`, or name-based access
				// will miss it.
				case 1179796626:
                {
					return new haxe.lang.Closure(this, "getGroupIdentifier", 1179796626);
				}

				case 1650512452:
				{
					return new haxe.lang.Closure(this, "getEventEndTime", 1650512452);
				}

				case 1769601328:
				{
					return new haxe.lang.Closure(this, "isNextExplicitChain", 1769601328);
				}

				case 1514025570:
				{
					return new haxe.lang.Closure(this, "canSpawnExplicitChain", 1514025570);
				}

				case 652846807:
				{
					return new haxe.lang.Closure(this, "getNextChainStartTime", 652846807);
				}

				case 1436276644:
				{
					return new haxe.lang.Closure(this, "getEvent", 1436276644);
				}

				case 951183128:
				{
					return new haxe.lang.Closure(this, "getEventDuration", 951183128);
				}

				case 672862062:
				{
					return new haxe.lang.Closure(this, "getEventParameters", 672862062);
				}

				case 1588027951:
				{
					return new haxe.lang.Closure(this, "getNextDayStart", 1588027951);
				}

				case 1279942135:
				{
					return new haxe.lang.Closure(this, "getConsumableRec", 1279942135);
				}

				case 281334887:
				{
					return new haxe.lang.Closure(this, "chargeCompleded", 281334887);
				}

                case 77168409:
				{
					return new haxe.lang.Closure(this, "getReallRecoverCost", 77168409);
				}

				case 688853961:
				{
					return new haxe.lang.Closure(this, "getRecoveryPacksCapacity", 688853961);
				}

				case 443647896:
				{
					return new haxe.lang.Closure(this, "getRecoveryPacksNumber", 443647896);
				}

				case 176086123:
				{
					return new haxe.lang.Closure(this, "getConsumablesDef", 176086123);
				}

				case 733486591:
				{
					return new haxe.lang.Closure(this, "getNextSpawnTime", 733486591);
				}

				case 1664647567:
				{
					return new haxe.lang.Closure(this, "getEventDefFromEvent", 1664647567);
				}

				case 886738166:
				{
					return new haxe.lang.Closure(this, "getChainDefFromEvent", 886738166);
				}

				case 1403645296:
				{
					return new haxe.lang.Closure(this, "getEventBattleRestriction", 1403645296);
				}

				case 801666554:
				{
					return new haxe.lang.Closure(this, "getChainDef", 801666554);
				}

				case 1557250348:
				{
					return new haxe.lang.Closure(this, "isNightmareStarted", 1557250348);
				}

				case 1763639109:
				{
					return new haxe.lang.Closure(this, "isNightmareEvent", 1763639109);
				}

				case 35459680:
				{
					return new haxe.lang.Closure(this, "hasEvent", 35459680);
				}

				case 90867640:
				{
					return new haxe.lang.Closure(this, "getEventKeys", 90867640);
				}

				case 1369889038:
				{
					return new haxe.lang.Closure(this, "getEventScore", 1369889038);
				}

				case 703609743:
				{
					return new haxe.lang.Closure(this, "getChainEvent", 703609743);
				}

				case 1767518207:
				{
					return new haxe.lang.Closure(this, "tryGetEvent", 1767518207);
				}

				case 1484078594:
				{
					return new haxe.lang.Closure(this, "getHeroValidator", 1484078594);
				}

				case 1784075728:
				{
					return new haxe.lang.Closure(this, "checkHeroes", 1784075728);
				}

				case 1341207853:
				{
					return new haxe.lang.Closure(this, "canUseAction", 1341207853);
				}

				case 127445051:
				{
					return new haxe.lang.Closure(this, "canUseUnit", 127445051);
				}

				case 37194938:
				{
					return new haxe.lang.Closure(this, "getForbiddenActions", 37194938);
				}

				case 801830378:
				{
					return new haxe.lang.Closure(this, "getAvailableActions", 801830378);
				}

				case 989730332:
				{
					return new haxe.lang.Closure(this, "getAvailableUnits", 989730332);
				}

				case 1178142302:
				{
					return new haxe.lang.Closure(this, "getCurrentDifficulty", 1178142302);
				}

				case 1845601659:
				{
					return new haxe.lang.Closure(this, "getCurrentStage", 1845601659);
				}

				case 171856328:
				{
					return new haxe.lang.Closure(this, "tryGetStageIndexFromLevels", 171856328);
				}

				case 269461399:
				{
					return new haxe.lang.Closure(this, "getCurrentStageIndex", 269461399);
				}

				case 1715503035:
				{
					return new haxe.lang.Closure(this, "allCellsCompleted", 1715503035);
				}

                case 1863211832:
				{
					return new haxe.lang.Closure(this, "getCompletedCellsCountInNpcChain", 1863211832);
				}

				case 357057839:
				{
					return new haxe.lang.Closure(this, "getRequiredLevel", 357057839);
				}

				case 718110738:
				{
					return new haxe.lang.Closure(this, "canEnterEvent", 718110738);
				}

				case 943657262:
				{
					return new haxe.lang.Closure(this, "isHeroLocked", 943657262);
				}

				case 12653195:
				{
					return new haxe.lang.Closure(this, "isHeroLockedInternal", 12653195);
				}

				case 1259850888:
				{
					return new haxe.lang.Closure(this, "canStartEvent", 1259850888);
				}

				case 1147617511:
				{
					return new haxe.lang.Closure(this, "getNpcChainQuestId", 1147617511);
				}

                case 606730147:
				{
					return new haxe.lang.Closure(this, "anySquadsReadyForBattle", 606730147);
				}

				case 1736851379:
				{
					return new haxe.lang.Closure(this, "allSquadsEmpty", 1736851379);
				}

				case 1807095013:
				{
					return new haxe.lang.Closure(this, "allSquadsStaffed", 1807095013);
				}

				case 1642284601:
				{
					return new haxe.lang.Closure(this, "canChangeSquads", 1642284601);
				}

				case 909680890:
				{
					return new haxe.lang.Closure(this, "isEventLocked", 909680890);
				}

				case 1007812433:
				{
					return new haxe.lang.Closure(this, "isEventStarted", 1007812433);
				}

				case 1468931453:
				{
					return new haxe.lang.Closure(this, "isCellAvailable", 1468931453);
				}

                case 841363333:
				{
					return new haxe.lang.Closure(this, "isCellComplete", 841363333);
				}

				case 1656489204:
				{
					return new haxe.lang.Closure(this, "isNightmareConsumablesAbsent", 1656489204);
				}

				case 546198728:
				{
					return new haxe.lang.Closure(this, "getNightmareConsumablesCount", 546198728);
				}

				case 1634031512:
				{
					return new haxe.lang.Closure(this, "getNightmareChest", 1634031512);
				}

				case 305310278:
				{
					return new haxe.lang.Closure(this, "getAmbientPrefab", 305310278);
				}

				case 1666805163:
				{
					return new haxe.lang.Closure(this, "getBasePrefab", 1666805163);
				}

				case 1118822547:
				{
					return new haxe.lang.Closure(this, "getNightmareAmbientPrefab", 1118822547);
				}

				case 448066878:
				{
					return new haxe.lang.Closure(this, "getNightmareBasePrefab", 448066878);
				}

				case 1864914474:
				{
					return new haxe.lang.Closure(this, "getNightmareLevelDef", 1864914474);
				}

				case 477647096:
				{
					return new haxe.lang.Closure(this, "getNightmareBattleModifier", 477647096);
				}

				case 711077867:
				{
					return new haxe.lang.Closure(this, "getNightmareGains", 711077867);
				}

				case 1660642898:
				{
					return new haxe.lang.Closure(this, "isUpgraded", 1660642898);
				}

				case 1323771702:
				{
					return new haxe.lang.Closure(this, "getNightmareProgress", 1323771702);
				}

				case 236045915:
				{
					return new haxe.lang.Closure(this, "getNightmareLevel", 236045915);
				}

				case 1496791255:
				{
					return new haxe.lang.Closure(this, "isNightmareCell", 1496791255);
				}

				case 1456202450:
				{
					return new haxe.lang.Closure(this, "canCraftNightmareConsumable", 1456202450);
				}

				case 2094675733:
				{
					return new haxe.lang.Closure(this, "getFirstNightmareEvent", 2094675733);
				}

				case 847434481:
				{
					return new haxe.lang.Closure(this, "getTotalCellsCountInNpcChain", 847434481);
				}

				case 802401988:
				{
					return new haxe.lang.Closure(this, "getEventFinishTime", 802401988);
				}

				case 1537769533:
				{
					return new haxe.lang.Closure(this, "getChainEndTime", 1537769533);
				}

                case 1858545410:
				{
					return new haxe.lang.Closure(this, "getHeroStatus", 1858545410);
				}

                case 628808995:
				{
					return new haxe.lang.Closure(this, "isCellAStartpoint", 628808995);
				}

				case 1375713472:
				{
					return new haxe.lang.Closure(this, "getCurrentCellId", 1375713472);
				}

				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}

			}

		}

		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1179796626:
				{
					return this.getGroupIdentifier(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1650512452:
				{
					return this.getEventEndTime(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1769601328:
				{
					return this.isNextExplicitChain(haxe.lang.Runtime.toString(dynargs[0]), (Event) dynargs[1], haxe.lang.Runtime.toDouble(dynargs[2]));
				}

				case 1514025570:
				{
					return this.canSpawnExplicitChain(haxe.lang.Runtime.toString(dynargs[0]), (Event) dynargs[1], haxe.lang.Runtime.toDouble(dynargs[2]));
				}

				case 652846807:
				{
					return this.getNextChainStartTime(haxe.lang.Runtime.toDouble(dynargs[0]));
				}

				case 1436276644:
				{
					return this.getEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 951183128:
				{
					return this.getEventDuration(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 672862062:
				{
					return this.getEventParameters(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1588027951:
				{
					return this.getNextDayStart(haxe.lang.Runtime.toDouble(dynargs[0]));
				}

				case 1279942135:
				{
					return this.getConsumableRec(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 281334887:
				{
					return this.chargeCompleded(dynargs[0], dynargs[1]);
				}

                case 77168409:
				{
					return this.getReallRecoverCost(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 688853961:
				{
					return this.getRecoveryPacksCapacity(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 443647896:
				{
					return this.getRecoveryPacksNumber(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 176086123:
				{
					return this.getConsumablesDef(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 733486591:
				{
					return this.getNextSpawnTime(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
				}

				case 1664647567:
				{
					return this.getEventDefFromEvent(dynargs[0]);
				}

				case 886738166:
				{
					return this.getChainDefFromEvent(dynargs[0]);
				}

				case 1403645296:
				{
					return this.getEventBattleRestriction(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 801666554:
				{
					return this.getChainDef(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1557250348:
				{
					return this.isNightmareStarted(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1763639109:
				{
					return this.isNightmareEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 35459680:
				{
					return this.hasEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 90867640:
				{
					return this.getEventKeys();
				}

				case 1369889038:
				{
					return this.getEventScore(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 703609743:
				{
					return this.getChainEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1767518207:
				{
					return this.tryGetEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1484078594:
				{
					return this.getHeroValidator(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1784075728:
				{
					return this.checkHeroes(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1341207853:
				{
					return this.canUseAction(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 127445051:
				{
					return this.canUseUnit(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 37194938:
				{
					return this.getForbiddenActions(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 801830378:
				{
					return this.getAvailableActions(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 989730332:
				{
					return this.getAvailableUnits(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1178142302:
				{
					return this.getCurrentDifficulty(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1845601659:
				{
					return this.getCurrentStage(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 171856328:
				{
					return this.tryGetStageIndexFromLevels(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 269461399:
				{
					return this.getCurrentStageIndex(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1715503035:
				{
					return this.allCellsCompleted(haxe.lang.Runtime.toString(dynargs[0]));
				}

                case 1863211832:
				{
					return this.getCompletedCellsCountInNpcChain(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 357057839:
				{
					return this.getRequiredLevel(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 718110738:
				{
					return this.canEnterEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 943657262:
				{
					return this.isHeroLocked(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 12653195:
				{
					return this.isHeroLockedInternal(dynargs[0]);
				}

				case 1259850888:
				{
					return this.canStartEvent(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1147617511:
				{
					return this.getNpcChainQuestId(haxe.lang.Runtime.toString(dynargs[0]));
				}

                case 606730147:
				{
					return this.anySquadsReadyForBattle(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1736851379:
				{
					return this.allSquadsEmpty(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1807095013:
				{
					return this.allSquadsStaffed(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1642284601:
				{
					return this.canChangeSquads(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 909680890:
				{
					return this.isEventLocked(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1007812433:
				{
					return this.isEventStarted(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1468931453:
				{
					return this.isCellAvailable(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

                case 841363333:
				{
					return this.isCellComplete(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1656489204:
				{
					return this.isNightmareConsumablesAbsent();
				}

				case 546198728:
				{
					return this.getNightmareConsumablesCount();
				}

				case 1634031512:
				{
					return this.getNightmareChest(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 305310278:
				{
					return this.getAmbientPrefab(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1666805163:
				{
					return this.getBasePrefab(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1118822547:
				{
					return this.getNightmareAmbientPrefab(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 448066878:
				{
					return this.getNightmareBasePrefab(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1864914474:
				{
					return this.getNightmareLevelDef(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 477647096:
				{
					return this.getNightmareBattleModifier(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 711077867:
				{
					return this.getNightmareGains(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1660642898:
				{
					return this.isUpgraded(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1323771702:
				{
					return this.getNightmareProgress(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 236045915:
				{
					return this.getNightmareLevel(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1496791255:
				{
					return this.isNightmareCell(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1456202450:
				{
					return this.canCraftNightmareConsumable();
				}

				case 2094675733:
				{
					return this.getFirstNightmareEvent();
				}

				case 847434481:
				{
					return this.getTotalCellsCountInNpcChain(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 802401988:
				{
					return this.getEventFinishTime(haxe.lang.Runtime.toString(dynargs[0]));
				}

				case 1537769533:
				{
					return this.getChainEndTime(haxe.lang.Runtime.toString(dynargs[0]));
				}

                case 1858545410:
				{
					return this.getHeroStatus(haxe.lang.Runtime.toInt(dynargs[0]));
				}

                case 628808995:
				{
					return this.isCellAStartpoint(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
				}

				case 1375713472:
				{
					return this.getCurrentCellId(haxe.lang.Runtime.toString(dynargs[0]));
				}

				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}

			}

		}

		/// <summary>
		/// Adds the five dependency field names ahead of the base class's names, so reflection over
		/// this object lists only fields and no methods.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			baseArr.push("events");
			baseArr.push("timeZone");
			baseArr.push("playerLevelProvider");
			baseArr.push("defStorage");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
	}
}
