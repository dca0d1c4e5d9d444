/*
 * Keeps one event's stored record in step with the timing of the activity it is tied to. update
 * reads the event's record under self.events in the shared data storage. It resolves the linked
 * activity through the activities module, creating and caching the activity on first use. From
 * whether that activity is active at the given time, it decides if the record must change. A
 * started record whose activity has ended is reset, and the clear step in Event_update_227__Fun
 * then writes a fresh start record whenever the activity is active. The remaining overrides let
 * the Haxe runtime read, write and invoke members by name hash.
 */
using haxe.lang;
using System;

namespace evtedor.modules {
	/// <summary>
	/// Holds one event id plus references to the collaborators that update needs. It keeps no
	/// progress of its own, so all event state lives in storage.data and survives the instance.
	/// </summary>
	public class Event : haxe.lang.HxObject {
		/// <summary>
		/// Leaves every field null. An instance built this way needs its fields set, for example
		/// through __hx_setField, before update is called; otherwise update fails on the null
		/// storage reference.
		/// </summary>
		public Event(haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Stores the collaborators as given, without checks. None of them is read until update
		/// runs, so a wrong argument shows up only at that point.
		/// </summary>
		public Event(string eventId, evtedor.core.DefStorage defs, evtedor.core.DataStorage storage, ActivitiesModule activities, RestrictionsModule restrictions, evtedor.modules.player.CurrentLevelProvider player) {
			unchecked {
				#line 13 "src/rambo/modules/EventsModule.hx"
				this.eventId = eventId;
				#line 14 "src/rambo/modules/EventsModule.hx"
				this.defs = defs;
				#line 15 "src/rambo/modules/EventsModule.hx"
				this.storage = storage;
				#line 16 "src/rambo/modules/EventsModule.hx"
				this.activities = activities;
				#line 17 "src/rambo/modules/EventsModule.hx"
				this.restrictions = restrictions;
				#line 18 "src/rambo/modules/EventsModule.hx"
				this.player = player;
			}
			#line 13 "src/rambo/modules/EventsModule.hx"
			 
		}
		
		
		/// <summary>
		/// Performs the same six assignments as the constructor above, on an instance that is
		/// already allocated.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_Event(Event __hx_this, string eventId, evtedor.core.DefStorage defs, evtedor.core.DataStorage storage, ActivitiesModule activities, RestrictionsModule restrictions, evtedor.modules.player.CurrentLevelProvider player) {
			unchecked {
				#line 13 "src/rambo/modules/EventsModule.hx"
				__hx_this.eventId = eventId;
				#line 14 "src/rambo/modules/EventsModule.hx"
				__hx_this.defs = defs;
				#line 15 "src/rambo/modules/EventsModule.hx"
				__hx_this.storage = storage;
				#line 16 "src/rambo/modules/EventsModule.hx"
				__hx_this.activities = activities;
				#line 17 "src/rambo/modules/EventsModule.hx"
				__hx_this.restrictions = restrictions;
				#line 18 "src/rambo/modules/EventsModule.hx"
				__hx_this.player = player;
			}
		}
		
		
		/// <summary>
		/// Key of this event in two places: under self.events in storage and under events in the
		/// definitions.
		/// </summary>
		public string eventId;
		
		/// <summary>
		/// Definitions read by path. The events/&lt;eventId&gt; entry supplies the default
		/// activityId and is used as start parameters when no startData exists.
		/// </summary>
		public evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Mutable data. Both update and the clear step read self.events and replace
		/// self.events/&lt;eventId&gt; as a whole through _set.
		/// </summary>
		public evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Provides the cached Activity objects, plus the definitions, storage and scheduler used
		/// to build an activity's state.
		/// </summary>
		public ActivitiesModule activities;
		
		public RestrictionsModule restrictions;
		
		/// <summary>
		/// Supplies the current level that the clear step stores in a new start record.
		/// </summary>
		public evtedor.modules.player.CurrentLevelProvider player;
		
		/// <summary>
		/// Brings the stored event record in line with its activity at time, and throws when
		/// nothing needs to change. The update goes ahead in only two cases. Either the activity is
		/// active but the record has no startData, or the activity is inactive while startData is
		/// still stored. Example: startData is stored and the activity has ended, so the record is
		/// reset and the clear step runs. Example: no startData and the activity is active, so only
		/// the clear step runs, and it starts the event.
		/// </summary>
		public virtual void update(double time) {
			unchecked {
				#line 21 "src/rambo/modules/EventsModule.hx"
				Event gthis = this;
				#line 22 "src/rambo/modules/EventsModule.hx"
				// The clear step captures time and this, and reads storage only when invoked.
				// Whenever it runs it therefore sees the record as this method left it.
				global::haxe.lang.Function updateClearEvent = new Event_update_227__Fun(time, gthis);
				// Each level of the path self.events.<eventId>.startData is null-guarded, so a
				// missing level anywhere counts as no started event.
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object eventsData = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "events", 376065817, true)) : (null) );
				object eventData = ( (( eventsData != null )) ? (global::haxe.root.Reflect.field(eventsData, this.eventId)) : (null) );
				#line 25 "src/rambo/modules/EventsModule.hx"
				// hasEvent is true only when a startData object is stored for this event.
				bool hasEvent = !((( (( eventData != null )) ? (global::haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true)) : (null) ) == null));
				#line 26 "src/rambo/modules/EventsModule.hx"
				global::evtedor.modules.ActivitiesModule activitiesModule = this.activities;
				object selfData1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 64 "src/rambo/modules/EventsModule.hx"
				object activity = ( (( selfData1 != null )) ? (global::haxe.lang.Runtime.getField(selfData1, "events", 376065817, true)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				object value = ( (( activity != null )) ? (global::haxe.root.Reflect.field(activity, this.eventId)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				object value1 = ( (( value != null )) ? (global::haxe.lang.Runtime.getField(value, "startData", 2069286828, true)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				// The definition entry is required even when startData exists, because it is
				// fetched and null-checked before the choice on the next step.
				object value2 = this.defs._get(new global::haxe.root.Array(new object[]{"events", this.eventId}));
				#line 64 "src/rambo/modules/EventsModule.hx"
				if (( value2 == null )) {
					#line 64 "src/rambo/modules/EventsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
				}
				#line 64 "src/rambo/modules/EventsModule.hx"
				// A started event keeps the activity id from its startData parameters, so a later
				// change to the definition does not move it. Without startData, the id comes from
				// the definition entry.
				string activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(( (( value1 != null )) ? (global::haxe.lang.Runtime.getField(value1, "parameters", 1367260842, true)) : (value2) ), "activityId", 1492434826, true));
				#line 65 "src/rambo/modules/EventsModule.hx"
				global::evtedor.modules.Activity activityValue = default(global::evtedor.modules.Activity);
				#line 66 "src/rambo/modules/EventsModule.hx"
				// Activities are created lazily and cached in the module's map, so later lookups
				// of the same id reuse the instance. An id missing from the activities definitions
				// throws, and nothing is cached.
				if (((global::haxe.ds.StringMap) (activitiesModule.activities)).exists(activityId)) {
					#line 67 "src/rambo/modules/EventsModule.hx"
					activityValue = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (activitiesModule.activities)).get(activityId)) );
				}
				else {
					#line 68 "src/rambo/modules/EventsModule.hx"
					global::haxe.IMap value3 = activitiesModule.activities;
					#line 68 "src/rambo/modules/EventsModule.hx"
					if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId))) {
						#line 69 "src/rambo/modules/EventsModule.hx"
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
					}
					#line 68 "src/rambo/modules/EventsModule.hx"
					// The new activity gets the module as its listener and shares the module's
					// definitions, storage and scheduler.
					global::evtedor.modules.Activity value4 = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
					#line 68 "src/rambo/modules/EventsModule.hx"
					((global::haxe.ds.StringMap) (value3)).set(activityId, value4);
					#line 66 "src/rambo/modules/EventsModule.hx"
					activityValue = value4;
				}
				// State saved under self.activities.<activityId> takes precedence over a state
				// computed from the definitions.
				object activitySelf = global::haxe.lang.Runtime.getField(activityValue.storage.data, "self", 1280347020, true);
				#line 71 "src/rambo/modules/EventsModule.hx"
				object activityData = ( (( activitySelf != null )) ? (global::haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true)) : (null) );
				#line 72 "src/rambo/modules/EventsModule.hx"
				object value5 = ( (( activityData == null )) ? (default(object)) : (global::haxe.root.Reflect.field(activityData, activityValue.activityId)) );
				#line 73 "src/rambo/modules/EventsModule.hx"
				object activity1 = default(object);
				#line 74 "src/rambo/modules/EventsModule.hx"
				if (( value5 != null )) {
					#line 76 "src/rambo/modules/EventsModule.hx"
					object value6 = default(object);
					#line 77 "src/rambo/modules/EventsModule.hx"
					if (( value5 != null )) {
						#line 78 "src/rambo/modules/EventsModule.hx"
						value6 = value5;
					}
					else {
						#line 80 "src/rambo/modules/EventsModule.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
					}
					#line 73 "src/rambo/modules/EventsModule.hx"
					activity1 = value6;
				}
				else {
					#line 84 "src/rambo/modules/EventsModule.hx"
					// With no saved state, a state object of stageDurations and startTime is built
					// from the activity definition, which must exist.
					object timeData = activityValue.defs._get(new global::haxe.root.Array(new object[]{"activities", activityValue.activityId}));
					#line 84 "src/rambo/modules/EventsModule.hx"
					if (( timeData == null )) {
						#line 84 "src/rambo/modules/EventsModule.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					#line 85 "src/rambo/modules/EventsModule.hx"
					object type = global::haxe.lang.Runtime.getField(timeData, "startType", 100428860, true);
					#line 86 "src/rambo/modules/EventsModule.hx"
					object startTime = default(object);
					#line 87 "src/rambo/modules/EventsModule.hx"
					double startTime1 = 0.0;
					#line 88 "src/rambo/modules/EventsModule.hx"
					// startType holds one key naming the start kind, and only its first field name
					// is examined. "scheduled" asks the scheduler for the start time, "single"
					// reads a fixed startTime under the single key, and any other name throws
					// invalid choice.
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(type).__get(0))) {
						case "scheduled":
						{
							#line 90 "src/rambo/modules/EventsModule.hx"
							startTime1 = activityValue.scheduler.getActivityStartTime(activityValue.activityId);
							#line 92 "src/rambo/modules/EventsModule.hx"
							break;
						}
						
						case "single":
						{
							#line 94 "src/rambo/modules/EventsModule.hx"
							startTime1 = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(type, "single", 958490248, true), "startTime", 99632527, true);
							#line 96 "src/rambo/modules/EventsModule.hx"
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(timeData, "stageDurations", 957253633, true)) );
					#line 98 "src/rambo/modules/EventsModule.hx"
					// This object carries just the two fields passed to ActivityTools.isActive
					// here. It is not written back to storage.
					startTime = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime1});
					#line 86 "src/rambo/modules/EventsModule.hx"
					activity1 = startTime;
				}
				#line 25 "src/rambo/modules/EventsModule.hx"
				// Throws when activity state and event state already agree, that is, active with
				// an event or inactive without one. Example: isActive true and hasEvent false
				// evaluates true ? false, so the check passes and the event is started below.
				if (( ActivityTools.isActive(activity1, time) ? hasEvent : !(hasEvent) )) {
					#line 105 "src/rambo/modules/EventsModule.hx"
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("For event ", this.eventId), " update is not required!"));
				}
				// startData is read again to choose between ending the stored event and only
				// running the clear step.
				object selfData2 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object eventsData2 = ( (( selfData2 != null )) ? (global::haxe.lang.Runtime.getField(selfData2, "events", 376065817, true)) : (null) );
				object eventData2 = ( (( eventsData2 != null )) ? (global::haxe.root.Reflect.field(eventsData2, gthis.eventId)) : (null) );
				object startData = ( (( eventData2 != null )) ? (global::haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true)) : (null) );
				if (( startData != null )) {
					// Repeats the activity resolution for the id stored in startData. When
					// startData exists, this is the same id the check above used.
					global::evtedor.modules.ActivitiesModule startActivitiesModule = gthis.activities;
					string startActivityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true), "activityId", 1492434826, true));
					global::evtedor.modules.Activity startActivity = default(global::evtedor.modules.Activity);
					if (((global::haxe.ds.StringMap) (startActivitiesModule.activities)).exists(startActivityId)) {
						startActivity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (startActivitiesModule.activities)).get(startActivityId)) );
					}
					else {
						global::haxe.IMap startActivities = startActivitiesModule.activities;
						if (!(global::haxe.root.Reflect.hasField(startActivitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), startActivityId))) {
							throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", startActivityId), "\""));
						}
						global::evtedor.modules.Activity createdActivity = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (startActivitiesModule) ), startActivityId, startActivitiesModule.defs, startActivitiesModule.storage, startActivitiesModule.scheduler);
						((global::haxe.ds.StringMap) (startActivities)).set(startActivityId, createdActivity);
						startActivity = createdActivity;
					}
					object startActivitySelf = global::haxe.lang.Runtime.getField(startActivity.storage.data, "self", 1280347020, true);
					object startActivitiesData = ( (( startActivitySelf != null )) ? (global::haxe.lang.Runtime.getField(startActivitySelf, "activities", 1491645421, true)) : (null) );
					object startActivityData = ( (( startActivitiesData != null )) ? (global::haxe.root.Reflect.field(startActivitiesData, startActivity.activityId)) : (null) );
					object startActivityState = default(object);
					if (( startActivityData != null )) {
						object storedState = default(object);
						if (( startActivityData != null )) {
							storedState = startActivityData;
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
						}
						startActivityState = storedState;
					}
					else {
						object startTimeData = startActivity.defs._get(new global::haxe.root.Array(new object[]{"activities", startActivity.activityId}));
						if (( startTimeData == null )) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
						}
						object startType = global::haxe.lang.Runtime.getField(startTimeData, "startType", 100428860, true);
						double activityStartTime = 0.0;
						switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
							case "scheduled":
							{
								activityStartTime = startActivity.scheduler.getActivityStartTime(startActivity.activityId);
								break;
							}
							
							case "single":
							{
								activityStartTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
								break;
							}
							
							
							default:
							{
								throw global::haxe.lang.HaxeException.wrap("invalid choice");
							}
							
						}
						global::haxe.root.Array startStageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(startTimeData, "stageDurations", 957253633, true)) );
						startActivityState = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{startStageDurations}, new int[]{99632527}, new double[]{activityStartTime});
					}
					// Only an inactive activity leads to a reset. If the activity is active here,
					// nothing is written and the clear step does not run.
					if (!(ActivityTools.isActive(startActivityState, time))) {
						#line 107 "src/rambo/modules/EventsModule.hx"
						// Replaces the whole event record with one holding a single number field
						// set to zero and no startData. Afterwards hasEvent reads false, and the
						// clear step takes its activity id from the definition.
						gthis.storage._set(new global::haxe.root.Array(new object[]{"self", "events", gthis.eventId}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{2027516754}, new double[]{0.0}));
						#line 108 "src/rambo/modules/EventsModule.hx"
						// Runs right after the reset. If the definition's activity is active at
						// time, it writes a new start record at once.
						updateClearEvent.__hx_invoke0_o();
					}
				}
				else {
					#line 112 "src/rambo/modules/EventsModule.hx"
					// No stored event. The check above lets this branch run only when the
					// definition's activity is active, and the clear step resolves that same
					// activity, so it writes a start record.
					updateClearEvent.__hx_invoke0_o();
				}
			}
		}
		
		
		/// <summary>
		/// Assigns a field by its hash, casting the value to the field's type, and returns the
		/// value passed in. An unknown hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 110805653:
					{
						this.eventId = global::haxe.lang.Runtime.toString(value);
						#line 13 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						#line 14 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (value) );
						#line 15 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					case 1491645421:
					{
						this.activities = ((global::evtedor.modules.ActivitiesModule) (value) );
						#line 16 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					case 1109859047:
					{
						this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
						#line 17 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.player.CurrentLevelProvider) (value) );
						#line 18 "src/rambo/modules/EventsModule.hx"
						return value;
					}
					
					
					default:
					{
						#line 13 "src/rambo/modules/EventsModule.hx"
						// Names not handled here, including any dynamic fields, are left to the
						// base implementation.
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Reads a field by hash. Unmatched hashes defer to the base class with the same flags.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 110805653:
					{
						#line 13 "src/rambo/modules/EventsModule.hx"
						return this.eventId;
					}
					
					
					case 1114002190:
					{
						#line 14 "src/rambo/modules/EventsModule.hx"
						return this.defs;
					}
					
					
					case 1151917883:
					{
						#line 15 "src/rambo/modules/EventsModule.hx"
						return this.storage;
					}
					
					
					case 1491645421:
					{
						#line 16 "src/rambo/modules/EventsModule.hx"
						return this.activities;
					}
					
					
					case 1109859047:
					{
						#line 17 "src/rambo/modules/EventsModule.hx"
						return this.restrictions;
					}
					
					
					case 934865761:
					{
						#line 18 "src/rambo/modules/EventsModule.hx"
						return this.player;
					}
					
					
					case 117802505:
					{
						#line 21 "src/rambo/modules/EventsModule.hx"
						// The update hash yields a Closure bound to this instance rather than a
						// stored value, so the method can be passed around and called later.
						return new global::haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					default:
					{
						#line 13 "src/rambo/modules/EventsModule.hx"
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic call entry that handles only update here. Its single argument is converted to
		/// double, and null is returned after the call.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 117802505:
					{
						this.update(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						#line 21 "src/rambo/modules/EventsModule.hx"
						break;
					}
					
					
					default:
					{
						#line 13 "src/rambo/modules/EventsModule.hx"
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				#line 21 "src/rambo/modules/EventsModule.hx"
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Appends this class's member names to baseArr before the base class adds its own, so
		/// derived names come first in the list.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("player");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("restrictions");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("activities");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("storage");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("defs");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("eventId");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("opponents");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("hasOpponents");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("place");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("scoreChangeTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("score");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("isRestricted");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("matchmakingStartTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("endTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("spoilDuration");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("calculatingFinishTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("duration");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("finishTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("startTime");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("startTimeDef");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("startPlayerLevel");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("activeStagesCount");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("spoilStageIndex");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("calculatingStageIndex");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("activity");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("parameters");
				}
				
				
				#line 13 "src/rambo/modules/EventsModule.hx"
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("id");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					baseArr.push("startData");
				}
				
				
				{
					#line 13 "src/rambo/modules/EventsModule.hx"
					base.__hx_getFields(baseArr);
				}
				
			}
		}
	}
}
