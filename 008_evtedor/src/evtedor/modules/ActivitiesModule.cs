/*
 * Keeps one Activity object per defined activity id and, on each tick, decides for each one
 * whether its stored run in storage.data.self.activities must change. ActivitiesModule.update
 * first advances the scheduler, then walks the defined ids in order, creating Activity instances
 * lazily and caching them in the activities map. For each id it compares whether the current run
 * (the stored one, or one built from the definition) is active with whether a stored run exists.
 * On a mismatch Activity.update rewrites storage; otherwise listeners are told directly. Either
 * way every listener hears activityUpdated once per defined activity per tick when nothing throws,
 * because Activity.update reports back through this module's activityUpdated.
 */
using global::System;

namespace evtedor.modules {
	/// <summary>
	/// Implements IActivityListener so the Activity objects it creates can report back through it;
	/// each such report is then passed on to every registered listener.
	/// </summary>
	public class ActivitiesModule : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.IActivityListener {
		
		/// <summary>
		/// Sets no fields: listeners, activities and the three stores stay null until they are
		/// assigned, for example through __hx_setField.
		/// </summary>
		public ActivitiesModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ActivitiesModule(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesScheduler scheduler) {
			global::evtedor.modules.ActivitiesModule.__hx_ctor_rambo_modules_ActivitiesModule(this, defs, storage, scheduler);
		}
		
		
		/// <summary>
		/// The scheduler is added as the first listener, so it hears every activityUpdated before
		/// any listener added later. It must also be an IActivityListener, because the notify loops
		/// cast each list item to that interface.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_ActivitiesModule(global::evtedor.modules.ActivitiesModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesScheduler scheduler) {
			__hx_this.listeners = new global::haxe.ds.List();
			__hx_this.activities = new global::haxe.ds.StringMap();
			__hx_this.defs = defs;
			__hx_this.storage = storage;
			__hx_this.scheduler = scheduler;
			__hx_this.listeners.@add(scheduler);
		}
		
		
		/// <summary>
		/// Cache of Activity objects keyed by activity id, filled by getActivity and update.
		/// Nothing in this class removes entries.
		/// </summary>
		public global::haxe.ds.StringMap activities;
		
		/// <summary>
		/// Listeners are notified in insertion order; the list holds the scheduler from
		/// construction onward.
		/// </summary>
		public global::haxe.ds.List listeners;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.modules.ActivitiesScheduler scheduler;
		
		/// <summary>
		/// Sends one activity change to every listener in list order. Activities created by this
		/// module call it at the end of their own update, which is how a changed activity still
		/// reaches all listeners.
		/// </summary>
		public void activityUpdated(string id, double time) {
			global::haxe.ds._List.ListNode x = this.listeners.h;
			while (( x != null )) {
				global::evtedor.modules.IActivityListener item = ((global::evtedor.modules.IActivityListener) (x.item) );
				x = x.next;
				item.activityUpdated(id, time);
			}
		}
		
		
		/// <summary>
		/// Returns the cached Activity for id, creating it on first use. Only ids present in the
		/// activity definitions can be created; any other id throws.
		/// </summary>
		public virtual global::evtedor.modules.Activity getActivity(string id) {
			if (this.activities.exists(id)) {
				return ((global::evtedor.modules.Activity) (this.activities.@get(id)) );
			}
			
			// Defined ids are the field names of the defs activities object. An id missing there
			// throws before anything is cached, so the map only holds defined ids.
			if (!(global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"activities"})), id))) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", id), "\""));
			}
			global::evtedor.modules.Activity created = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (this) ), id, this.defs, this.storage, this.scheduler);
			this.activities.@set(id, created);
			return created;
		}
		
		
		public virtual void update(double time) {
			// Runs first, so every getActivityStartTime call made below sees a scheduler that has
			// already been updated to this tick's time.
			this.scheduler.update(time);
			int _g = 0;
			// Ids are visited in the order orderedKeys returns for the definitions, so listeners
			// receive the activities in that same order on every tick.
			global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new global::haxe.root.Array(new object[]{"activities"})));
			while (( _g < _g1.length )) {
				string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
				 ++_g;
				global::evtedor.modules.Activity action = null;
				// Same lazy get-or-create as getActivity, written inline. Because the ids come
				// from the same defs object, the undefined-id throw is not expected here.
				if (this.activities.exists(id)) {
					action = ((global::evtedor.modules.Activity) (this.activities.@get(id)) );
				}
				else {
					if (!(global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"activities"})), id))) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", id), "\""));
					}
					global::evtedor.modules.Activity v = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (this) ), id, this.defs, this.storage, this.scheduler);
					this.activities.@set(id, v);
					action = v;
				}
				// last is true when a run for this id is already stored under self.activities. A
				// missing self or activities object counts as no stored run.
				object selfData = global::haxe.lang.Runtime.getField(action.storage.data, "self", 1280347020, true);
				object stored = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "activities", 1491645421, true) : null);
				bool last = ( (( stored != null ) ? global::haxe.root.Reflect.@field(stored, action.activityId) : null) != null );
				object selfData1 = global::haxe.lang.Runtime.getField(action.storage.data, "self", 1280347020, true);
				object stored1 = (( selfData1 != null ) ? global::haxe.lang.Runtime.getField(selfData1, "activities", 1491645421, true) : null);
				object last1 = (( stored1 != null ) ? global::haxe.root.Reflect.@field(stored1, action.activityId) : null);
				// def becomes the run to test: the stored run if there is one, otherwise one built
				// from the definition. This is the same value Activity.getConfig would return.
				object def = null;
				if (( last1 != null )) {
					object obj = null;
					if (( last1 != null )) {
						obj = last1;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
					}
					def = obj;
				}
				else {
					object obj1 = action.defs._get(new global::haxe.root.Array(new object[]{"activities", action.activityId}));
					if (( obj1 == null )) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					// startType is an object whose first field name picks the variant. "scheduled"
					// asks the scheduler for this id's start time, "single" reads
					// startType.single.startTime, and any other name throws. Example: {single:
					// {startTime: 500}} gives a start time of 500.
					object startType = global::haxe.lang.Runtime.getField(obj1, "startType", 100428860, true);
					double variant1 = 0;
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
						case "scheduled":
						{
							variant1 = action.scheduler.getActivityStartTime(action.activityId);
							break;
						}
						
						
						case "single":
						{
							variant1 = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					global::haxe.root.Array s = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(obj1, "stageDurations", 957253633, true)) );
					// Builds {stageDurations, startTime}, placing the stageDurations array read
					// from defs into the new object as it is.
					def = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{s}, new int[]{99632527}, new double[]{variant1});
				}
				// Equal means storage already matches the activity: a stored run that is still
				// active, or no stored run and an inactive definition run. Listeners are then
				// notified directly. Otherwise Activity.update changes storage and notifies
				// through this module. Example: nothing stored (last false) and isActive true is a
				// mismatch, so the run gets stored.
				if (((global::evtedor.ActivityTools.isActive(def, time)) == (last))) {
					global::haxe.ds._List.ListNode x = this.listeners.h;
					while (( x != null )) {
						global::evtedor.modules.IActivityListener item = ((global::evtedor.modules.IActivityListener) (x.item) );
						x = x.next;
						item.activityUpdated(id, time);
					}
				}
				else {
					action.update(time);
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic field writes. Each case matches the hash of one field name and casts the value
		/// to that field's type; any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 158483003:
				{
					this.scheduler = ((global::evtedor.modules.ActivitiesScheduler) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1938711935:
				{
					this.listeners = ((global::haxe.ds.List) (value) );
					return value;
				}
				
				
				case 1491645421:
				{
					this.activities = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic reads. Fields return their current values, the two method names return closures
		/// bound to this instance, and other hashes fall back to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 158483003:
				{
					return this.scheduler;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 117802505:
				{
					return new global::haxe.lang.Closure(this, "update", 117802505);
				}
				
				
				case 495494188:
				{
					return new global::haxe.lang.Closure(this, "activityUpdated", 495494188);
				}
				
				
				case 1938711935:
				{
					return this.listeners;
				}
				
				
				case 1491645421:
				{
					return this.activities;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic calls by hash, converting the argument array to typed parameters. Both methods
		/// return nothing, so the call yields null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 117802505:
				{
					this.update(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 495494188:
				{
					this.activityUpdated(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			return default(object);
		}
		
		
		/// <summary>
		/// Appends this class's field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("scheduler");
			baseArr.push("storage");
			baseArr.push("defs");
			baseArr.push("listeners");
			baseArr.push("activities");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor.modules {
	/// <summary>
	/// One defined activity, bound to its id and to the shared stores. It holds no run state of its
	/// own and rereads storage and defs on every call.
	/// </summary>
	public class Activity : global::haxe.lang.HxObject {
		
		public Activity(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Activity(global::evtedor.modules.IActivityListener listener, string activityId, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesScheduler scheduler) {
			global::evtedor.modules.Activity.__hx_ctor_rambo_modules_Activity(this, listener, activityId, defs, storage, scheduler);
		}
		
		
		protected static void __hx_ctor_rambo_modules_Activity(global::evtedor.modules.Activity __hx_this, global::evtedor.modules.IActivityListener listener, string activityId, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesScheduler scheduler) {
			__hx_this.listener = listener;
			__hx_this.activityId = activityId;
			__hx_this.defs = defs;
			__hx_this.storage = storage;
			__hx_this.scheduler = scheduler;
		}
		
		
		/// <summary>
		/// Receives activityUpdated at the end of update; for instances created by ActivitiesModule
		/// this is the module itself.
		/// </summary>
		public global::evtedor.modules.IActivityListener listener;
		
		public string activityId;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.modules.ActivitiesScheduler scheduler;
		
		/// <summary>
		/// The run of this activity: the one stored under self.activities, else the one its def
		/// gives ({startTime, stageDurations}, the start from the scheduler or the single start).
		/// </summary>
		public virtual object getConfig() {
			object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object stored = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "activities", 1491645421, true) : null);
			object last = (( stored != null ) ? global::haxe.root.Reflect.@field(stored, this.activityId) : null);
			if (( last != null )) {
				return last;
			}
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"activities", this.activityId}));
			if (( def == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
			}
			object startType = global::haxe.lang.Runtime.getField(def, "startType", 100428860, true);
			double startTime = 0;
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
				case "scheduled":
				{
					startTime = this.scheduler.getActivityStartTime(this.activityId);
					break;
				}
				
				
				case "single":
				{
					startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			// The definition path builds a new object on each call, so a scheduled activity picks
			// up whatever start time the scheduler gives at that moment.
			return new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(def, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
		}
		
		
		/// <summary>
		/// Precondition: the activity's active state must differ from whether a run is stored, or
		/// this throws. ActivitiesModule.update checks this before calling.
		/// </summary>
		public virtual void update(double time) {
			global::evtedor.modules.Activity _gthis = this;
			// When invoked, removeActivity builds the run from the definition and stores it under
			// self.activities only if it is active at time. It ignores any stored run.
			global::haxe.lang.Function removeActivity = ((global::haxe.lang.Function) (new global::evtedor.modules.Activity_update_163__Fun(time, _gthis)) );
			object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object stored = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "activities", 1491645421, true) : null);
			bool last = ( (( stored != null ) ? global::haxe.root.Reflect.@field(stored, this.activityId) : null) != null );
			object selfData1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object stored1 = (( selfData1 != null ) ? global::haxe.lang.Runtime.getField(selfData1, "activities", 1491645421, true) : null);
			object last1 = (( stored1 != null ) ? global::haxe.root.Reflect.@field(stored1, this.activityId) : null);
			object def = null;
			if (( last1 != null )) {
				object obj = null;
				if (( last1 != null )) {
					obj = last1;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
				}
				def = obj;
			}
			else {
				object obj1 = this.defs._get(new global::haxe.root.Array(new object[]{"activities", this.activityId}));
				if (( obj1 == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(obj1, "startType", 100428860, true);
				double variant1 = 0;
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
					case "scheduled":
					{
						variant1 = this.scheduler.getActivityStartTime(this.activityId);
						break;
					}
					
					
					case "single":
					{
						variant1 = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				global::haxe.root.Array s = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(obj1, "stageDurations", 957253633, true)) );
				def = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{s}, new int[]{99632527}, new double[]{variant1});
			}
			// Throws when nothing needs changing, so callers must compare isActive with the stored
			// state first.
			if (((global::evtedor.ActivityTools.isActive(def, time)) == (last))) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("For activity ", this.activityId), " update is not required!"));
			}
			object selfData2 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object stored2 = (( selfData2 != null ) ? global::haxe.lang.Runtime.getField(selfData2, "activities", 1491645421, true) : null);
			object last3 = (( stored2 != null ) ? global::haxe.root.Reflect.@field(stored2, _gthis.activityId) : null);
			// An expired stored run is deleted first, then the definition is consulted again. For
			// example, if the scheduler now gives a start whose run is active at time, that new
			// run is stored in the same call; otherwise storage is left without a run.
			if (( last3 != null )) {
				if (!(global::evtedor.ActivityTools.isActive(last3, time))) {
					_gthis.storage._delete(new global::haxe.root.Array(new object[]{"self", "activities", _gthis.activityId}));
					removeActivity.__hx_invoke0_o();
				}
			}
			else {
				// No stored run: the definition run is written when it is active at time.
				removeActivity.__hx_invoke0_o();
			}
			// Called after storage is updated, so listeners see the new state.
			this.listener.activityUpdated(this.activityId, time);
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 158483003:
				{
					this.scheduler = ((global::evtedor.modules.ActivitiesScheduler) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1492434826:
				{
					this.activityId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 942801012:
				{
					this.listener = ((global::evtedor.modules.IActivityListener) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 158483003:
				{
					return this.scheduler;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1492434826:
				{
					return this.activityId;
				}
				
				
				case 942801012:
				{
					return this.listener;
				}
				
				
				case 117802505:
				{
					return new global::haxe.lang.Closure(this, "update", 117802505);
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 117802505:
				{
					this.update(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("scheduler");
			baseArr.push("storage");
			baseArr.push("defs");
			baseArr.push("activityId");
			baseArr.push("listener");
			baseArr.push("finishTime");
			baseArr.push("duration");
			baseArr.push("startTime");
			baseArr.push("stagesCount");
			baseArr.push("startTimeDef");
			baseArr.push("id");
			baseArr.push("data");
			baseArr.push("parameters");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor.modules {
	/// <summary>
	/// Closure created by Activity.update. It captures the tick time and the activity and is
	/// invoked with no arguments.
	/// </summary>
	public class Activity_update_163__Fun : global::haxe.lang.Function {
		
		public Activity_update_163__Fun(double time, global::evtedor.modules.Activity _gthis) : base(0, 0) {
			this.time = time;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o() {
			object obj1 = this._gthis.defs._get(new global::haxe.root.Array(new object[]{"activities", this._gthis.activityId}));
			if (( obj1 == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
			}
			object startType = global::haxe.lang.Runtime.getField(obj1, "startType", 100428860, true);
			double variant1 = 0;
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
				case "scheduled":
				{
					variant1 = this._gthis.scheduler.getActivityStartTime(this._gthis.activityId);
					break;
				}
				
				
				case "single":
				{
					variant1 = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			object def = null;
			global::haxe.root.Array s = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(obj1, "stageDurations", 957253633, true)) );
			def = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{s}, new int[]{99632527}, new double[]{variant1});
			// Only an active run is written; an inactive one leaves self.activities without an
			// entry for this id.
			if (global::evtedor.ActivityTools.isActive(def, this.time)) {
				this._gthis.storage._set(new global::haxe.root.Array(new object[]{"self", "activities", this._gthis.activityId}), def);
			}
			return null;
		}
		
		
		public double time;
		
		public global::evtedor.modules.Activity _gthis;
		
	}
}
