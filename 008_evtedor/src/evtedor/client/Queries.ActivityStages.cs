/*
 * Answers timing questions about one activity, such as how many stages it has, when a stage or the
 * whole activity starts and finishes, and where a given time falls. Every method first resolves
 * the activity's Activity object from the activities module's cache, or creates and caches one
 * when the id is defined but not yet cached. It then picks a runtime record: the one kept in
 * storage data under self.activities for that id, or else one built from the definition's
 * stageDurations and a start time chosen by its startType. The stage count and stage duration are
 * read straight from that record's stageDurations; the other methods pass the record to an
 * ActivityTools helper. Undefined ids, missing definitions and unknown start types raise a
 * HaxeException.
 */
namespace evtedor.client {
	public partial class Queries {
		/// <summary>
		/// Returns the number of entries in the resolved runtime record's stageDurations array. For
		/// example, a definition with stageDurations [10, 20, 30] and no stored record gives 3.
		/// </summary>
		public virtual int getActivityStagesCount(string activityId) {
			// The activities module owns the activity cache, the definitions (defs), the storage
			// and the scheduler. Each of them is used below, so every query in this class depends
			// on this one module.
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Cache hit: the Activity already built for this id is reused as is, and defs is not
			// consulted at this step.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Cache miss: the id must appear as a field of the definitions object at the
				// "activities" path. Otherwise no Activity is built and the query fails before
				// touching storage.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					// The message quotes the id, so an unknown id "foo" throws a HaxeException
					// wrapping: Can't create activity: Undefined activity id "foo".
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// The new Activity gets the module itself as its listener, together with the
				// module's defs, storage and scheduler. Later reads through activity.storage,
				// activity.defs and activity.scheduler therefore see the same shared objects as
				// the module.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				// The Activity is stored in the cache before any further lookup. A plain query
				// therefore leaves a cache entry behind, and later calls for the same id take the
				// cache-hit branch, even if the lookups below throw.
				activitiesModule.activities.@set(activityId, activity);
			}
			// Stored runtime state lives at storage data, then self, then activities, then a field
			// named by the activity id. Each step below is skipped when the previous one is null.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			// A null self yields a null self1 rather than a failed lookup, so an empty storage
			// leads to the definition-based branch.
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			// A missing field for this id also leaves result null, and the definition-based branch
			// is used.
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			// A stored record for the id takes precedence over the definition. Whatever
			// stageDurations and start data it holds are used unchanged.
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// No stored record: the activity's definition is read from the "activities" path
				// plus the id. A null definition throws a HaxeException with a "Value is null!"
				// message.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				// startType holds one option; the name of its first field picks how the start time
				// is obtained.
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Only the names "scheduled" and "single" are accepted; any other first field name
				// throws "invalid choice".
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// "scheduled": the start time comes from the shared scheduler for this
						// activity id.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// "single": the start time is read from startType.single.startTime as a
						// double. For example, {single: {startTime: 100}} gives 100.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						// Reached for any startType whose first field is neither option, so no
						// record is built.
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Builds a fresh dynamic record holding the definition's stageDurations and the
				// start time just chosen. With stageDurations [10, 20] and a single start at 100,
				// the record has startTime 100 and stageDurations [10, 20]. The record is not
				// written back to storage.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// The stageDurations value is cast to haxe.root.Array, so a stored record whose
			// stageDurations is not such an array throws an InvalidCastException here.
			return ((haxe.root.Array) (global::haxe.lang.Runtime.getField(runtimeActivity, "stageDurations", 957253633, true)) ).length;
		}
		
		
		/// <summary>
		/// Returns the duration of the stage at stageIndex, read from the resolved record's
		/// stageDurations and converted to double. With stageDurations [10, 20], index 1 gives 20.
		/// </summary>
		public virtual double getActivityStageDuration(string activityId, int stageIndex) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Same cache lookup as the other queries: an existing Activity for the id is reused.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// An id absent from the definitions' activities object stops the query here.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Creates the Activity on first use, wired to the module as listener and sharing
				// its defs, storage and scheduler.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				// Cached so that repeated duration queries for the same id reuse this Activity.
				activitiesModule.activities.@set(activityId, activity);
			}
			// Looks for a stored runtime record under self.activities in storage data, keyed by
			// the activity id.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			// A non-null stored record is used directly instead of the definition.
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Falls back to the definition for this id; a null definition raises a
				// HaxeException.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// The first field name of startType selects between a scheduled start and a single
				// fixed start.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled activities take their start time from the module's scheduler.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single activities carry their start time inside startType.single.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						// Unknown start types abort the query with "invalid choice".
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// The built record pairs the definition's stageDurations with the chosen start
				// time. It is local to this call and is rebuilt on every query that lacks a stored
				// record.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			return global::haxe.lang.Runtime.toDouble(((haxe.root.Array) (global::haxe.lang.Runtime.getField(runtimeActivity, "stageDurations", 957253633, true)) ).__get(stageIndex));
		}
		
		
		/// <summary>
		/// Returns the start time of one stage. The record is resolved as in the other queries and
		/// then passed with stageIndex to ActivityTools.getStageStartTime.
		/// </summary>
		public virtual double getActivityStageStartTime(string activityId, int stageIndex) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Reuses the cached Activity for this id when there is one.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Without a cache entry, the id must be present in the definitions' activities
				// object.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// First use of this id builds an Activity over the module's shared defs, storage
				// and scheduler.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// Any stored record for this id, under self.activities in storage data, overrides the
			// definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Reached only when storage has no record for the id; reads the definition and
				// throws on null.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Picks the start time from the first field name of startType: "scheduled" or
				// "single".
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// The scheduler supplies the start time for scheduled activities.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// A single activity's start time is the startTime inside startType.single.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// The record built from the definition holds stageDurations and the chosen
				// startTime for ActivityTools to read.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// ActivityTools.getStageStartTime gets the record, stored or built, and the caller's
			// stage index unchanged.
			return ActivityTools.getStageStartTime(runtimeActivity, stageIndex);
		}
		
		
		/// <summary>
		/// Returns the finish time of one stage by resolving the runtime record and passing it with
		/// stageIndex to ActivityTools.getStageFinishTime.
		/// </summary>
		public virtual double getActivityStageFinishTime(string activityId, int stageIndex) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// A cached Activity for the id short-circuits creation.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Guards creation: only ids defined under the "activities" definitions can be
				// instantiated.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Creates and wires a new Activity to the module's shared objects on first use.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// The stored record path is storage data, then self, then activities, then the
			// activity id; null at any level falls back to the definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Builds from the definition when storage holds nothing for this activity.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// The startType's first field name decides where the start time comes from.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled start: asked of the scheduler by activity id.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single start: a fixed startTime stored in the definition.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Same record shape as in the other queries: stageDurations from the definition
				// plus the chosen startTime.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// The stage index is passed through without a bounds check here;
			// ActivityTools.getStageFinishTime receives it as given.
			return ActivityTools.getStageFinishTime(runtimeActivity, stageIndex);
		}
		
		
		/// <summary>
		/// Returns the activity's overall start time as reported by ActivityTools.getStartTime for
		/// the resolved record.
		/// </summary>
		public virtual double getActivityStartTime(string activityId) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// The cache is consulted first, so repeated start-time queries do not rebuild the
			// Activity.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// An undefined id throws before anything is cached.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// The Activity is built on first demand and shares the module's scheduler, which
				// the "scheduled" branch below uses.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// A record stored under self.activities for this id wins over the definition's start
			// settings.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// With no stored record, the definition must exist or a HaxeException is thrown.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// For a built record, the start time comes from startType: the scheduler for
				// "scheduled", a fixed value for "single".
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduler-provided start time for this activity id.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Fixed start time taken from startType.single.startTime.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// The startTime stored in this record is the value computed just above, and
				// getStartTime receives it through the record.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// For a stored record, getStartTime reads whatever start data the stored object
			// carries.
			return ActivityTools.getStartTime(runtimeActivity);
		}
		
		
		/// <summary>
		/// Returns the activity's total duration as computed by ActivityTools.getDuration from the
		/// resolved record.
		/// </summary>
		public virtual double getActivityDuration(string activityId) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// A cache hit reuses the existing Activity for the id.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Only ids defined in the activities definitions may be created.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Creates the Activity and ties it to the module as its listener.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// Stored runtime data for the id, when present, is used in place of the definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Reads the definition when no stored record exists; a null definition aborts with
				// a HaxeException.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// The two supported start types are "scheduled" and "single"; anything else
				// throws.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled: start time from the scheduler.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single: start time read from the definition.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// The built record carries the definition's stageDurations, which getDuration can
				// read.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// The duration comes entirely from ActivityTools.getDuration; this method adds no
			// arithmetic of its own.
			return ActivityTools.getDuration(runtimeActivity);
		}
		
		
		/// <summary>
		/// Returns the activity's finish time as computed by ActivityTools.getFinishTime from the
		/// resolved record.
		/// </summary>
		public virtual double getActivityFinishTime(string activityId) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Uses the cached Activity for the id when available.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Fails fast for ids missing from the activities definitions.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Lazily creates the Activity with the module's shared defs, storage and
				// scheduler.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// A record stored under self.activities in storage data is preferred over the
			// definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Definition lookup for the fallback record; null throws.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Chooses the start time by the name of startType's first field.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// The scheduler's start time is used for scheduled activities.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// A fixed start time is used for single activities.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Combines stageDurations and the chosen start time into the record passed on
				// below.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// The finish time is whatever ActivityTools.getFinishTime derives from that record.
			return ActivityTools.getFinishTime(runtimeActivity);
		}
		
		
		/// <summary>
		/// Returns the index of the stage in effect at the given time, boxed as an int, or null
		/// when ActivityTools.getStageIndex returns null.
		/// </summary>
		public virtual object getActivityStageIndex(string activityId, double time) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Same cache-first lookup of the Activity as the other queries.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Undefined ids raise an error instead of returning null.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// First query for a defined id creates and registers its Activity.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// The stored record under self.activities, keyed by id, takes precedence over the
			// definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Falls back to the definition; it must be non-null.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Start time selection by startType's first field name, with "invalid choice" for
				// anything unknown.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled start time from the scheduler.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single start time from startType.single.startTime.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// A fresh record from the definition, used only for this call.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// A null result from ActivityTools.getStageIndex falls through to the final branch and
			// is returned as null, so callers must test for null before unboxing.
			object result1 = ActivityTools.getStageIndex(runtimeActivity, time);
			if (! (object.ReferenceEquals(result1, default(object)))) {
				int tmp2 = default(int);
				if (! (object.ReferenceEquals(result1, default(object)))) {
					// A non-null result is converted with Runtime.toInt and returned boxed as an
					// int.
					tmp2 = ((int) (global::haxe.lang.Runtime.toInt(result1)) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/client/Queries.hx:985: characters 38-55)");
				}
				return tmp2;
			}
			else {
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Returns the finish time of the stage in effect at the given time as a boxed double, or
		/// null when ActivityTools.getCurrentStageFinishTime returns null.
		/// </summary>
		public virtual object getActivityCurrentStageFinishTime(string activityId, double time) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Reuses the cached Activity for this id when present.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// An unknown id throws rather than yielding null, so null here means only that the
				// helper below returned null.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Creates the Activity on first use and caches it for later queries.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// The stored record for the id overrides the definition when it exists.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Definition-based fallback; a null definition is an error.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Picks a scheduled or single start time from startType.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Start time from the scheduler.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Start time from the definition's single option.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Builds the record from stageDurations and the chosen start time.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			object result1 = ActivityTools.getCurrentStageFinishTime(runtimeActivity, time);
			if (! (object.ReferenceEquals(result1, default(object)))) {
				double tmp2 = default(double);
				if (! (object.ReferenceEquals(result1, default(object)))) {
					tmp2 = ((double) (global::haxe.lang.Runtime.toDouble(result1)) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/client/Queries.hx:990: characters 38-55)");
				}
				return tmp2;
			}
			else {
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Returns the time left in the stage in effect at the given time as a boxed double, or
		/// null when ActivityTools.getCurrentStageRemainingTime returns null.
		/// </summary>
		public virtual object getActivityCurrentStageRemainingTime(string activityId, double time) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Takes the Activity from the cache when one exists.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// Ids missing from the activities definitions cannot be queried.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Builds and caches the Activity for a defined id.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// Checks storage for a record under self.activities keyed by the id before using the
			// definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Reads the definition for the fallback; null raises an exception.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Start time depends on the first field name of startType.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled: the scheduler's value.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single: the fixed startTime.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Record built from the definition, holding stageDurations and startTime.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			object result1 = ActivityTools.getCurrentStageRemainingTime(runtimeActivity, time);
			if (! (object.ReferenceEquals(result1, default(object)))) {
				double tmp2 = default(double);
				if (! (object.ReferenceEquals(result1, default(object)))) {
					tmp2 = ((double) (global::haxe.lang.Runtime.toDouble(result1)) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/client/Queries.hx:995: characters 41-61)");
				}
				return tmp2;
			}
			else {
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Returns, as a plain double, ActivityTools.getCurrentPeriodFinishTime for the resolved
		/// record and the given time. Unlike the stage-at-time queries, no null case is handled
		/// here.
		/// </summary>
		public virtual double getActivityCurrentPeriodFinishTime(string activityId, double time) {
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = default(evtedor.modules.Activity);
			// Reuses the cached Activity for this id if one exists.
			if (activitiesModule.activities.exists(activityId)) {
				activity = ( (evtedor.modules.Activity) (activitiesModule.activities.@get(activityId)) );
			}
			else {
				// The id must be defined under activities for a new Activity to be built.
				if (! (global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId))) {
					throw global::haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				// Creates the Activity on demand and registers it in the cache.
				activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activitiesModule.activities.@set(activityId, activity);
			}
			// A stored record for this id takes priority over the definition.
			object dynamicGet = ( activity.storage.data );
			object self = haxe.lang.Runtime.getField(dynamicGet, "self", 1280347020, true);
			object self1 = ( ( self != default(object) ) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
			object result = ( ( self1 != default(object) ) ? (haxe.root.Reflect.@field(self1, activity.activityId)) : (null) );
			object runtimeActivity = default(object);
			if (! (object.ReferenceEquals(result, default(object)))) {
				object tmp = default(object);
				if (! (object.ReferenceEquals(result, default(object)))) {
					tmp = result;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				runtimeActivity = tmp;
			}
			else {
				// Fallback to the definition, which must not be null.
				object tmp1 = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (! (object.ReferenceEquals(tmp1, default(object)))) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(tmp1, "startType", 100428860, true);
				double startTime = 0.0;
				// Only "scheduled" and "single" start types are handled.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case   "scheduled":
					{
						// Scheduled start: from the scheduler.
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					}
					break;
					
					case   "single":
					{
						// Single start: from startType.single.startTime.
						startTime = haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					}
					break;
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				// Builds the record from the definition's stageDurations and the chosen start
				// time.
				runtimeActivity = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(tmp1, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
			}
			// The period finish time is computed entirely by
			// ActivityTools.getCurrentPeriodFinishTime from the record and the caller's time.
			return ActivityTools.getCurrentPeriodFinishTime(runtimeActivity, time);
		}
		
	}
}
