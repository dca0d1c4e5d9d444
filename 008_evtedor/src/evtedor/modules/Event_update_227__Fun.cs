/*
 * Clear step that update runs after deciding the event must change. It writes a new start record
 * for the event when the event's activity is active at the captured time. It repeats update's
 * lookup: the activity id comes from stored startData parameters or from the definition. The
 * Activity is then fetched or created in the module's cache, and its state comes from saved data
 * or from definitions. Nothing is written when the activity is inactive, so after update's reset
 * the record stays cleared.
 */
using System;

namespace evtedor.modules {
	/// <summary>
	/// Function object with no arguments that carries update's time and Event instance in fields.
	/// </summary>
	public class Event_update_227__Fun : haxe.lang.Function {
		/// <summary>
		/// Captures the Event reference, not its data. Storage and fields are read at invocation,
		/// so changes update makes before the call are seen.
		/// </summary>
		public Event_update_227__Fun(double time, Event _gthis) : base(0, 0) {
			unchecked {
				this.time = time;
				this._gthis = _gthis;
			}
		}
		
		
		/// <summary>
		/// Returns null in every path that does not throw.
		/// </summary>
		public override object __hx_invoke0_o() {
			unchecked {
				#line 22 "src/rambo/modules/EventsModule.hx"
				ActivitiesModule activitiesModule = this._gthis.activities;
				// Read at call time. After update's reset there is no startData, so the activity
				// id comes from the events definition.
				object selfData = global::haxe.lang.Runtime.getField(this._gthis.storage.data, "self", 1280347020, true);
				#line 64 "src/rambo/modules/EventsModule.hx"
				object activity = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "events", 376065817, true)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				object value = ( (( activity != null )) ? (global::haxe.root.Reflect.field(activity, this._gthis.eventId)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				object value1 = ( (( value != null )) ? (global::haxe.lang.Runtime.getField(value, "startData", 2069286828, true)) : (null) );
				#line 64 "src/rambo/modules/EventsModule.hx"
				// The definition entry must exist, or the call throws before anything is written.
				object value2 = this._gthis.defs._get(new global::haxe.root.Array(new object[]{"events", this._gthis.eventId}));
				#line 64 "src/rambo/modules/EventsModule.hx"
				if (( value2 == null )) {
					#line 64 "src/rambo/modules/EventsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
				}
				#line 64 "src/rambo/modules/EventsModule.hx"
				string activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(( (( value1 != null )) ? (global::haxe.lang.Runtime.getField(value1, "parameters", 1367260842, true)) : (value2) ), "activityId", 1492434826, true));
				#line 65 "src/rambo/modules/EventsModule.hx"
				global::evtedor.modules.Activity activityValue = default(global::evtedor.modules.Activity);
				#line 66 "src/rambo/modules/EventsModule.hx"
				// Same lazy get-or-create as in update, so an activity created here is cached for
				// later calls.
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
					global::evtedor.modules.Activity value4 = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
					#line 68 "src/rambo/modules/EventsModule.hx"
					((global::haxe.ds.StringMap) (value3)).set(activityId, value4);
					#line 66 "src/rambo/modules/EventsModule.hx"
					activityValue = value4;
				}
				object activitySelf = global::haxe.lang.Runtime.getField(activityValue.storage.data, "self", 1280347020, true);
				#line 71 "src/rambo/modules/EventsModule.hx"
				object activityData = ( (( activitySelf != null )) ? (global::haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true)) : (null) );
				#line 72 "src/rambo/modules/EventsModule.hx"
				object value5 = ( (( activityData == null )) ? (default(object)) : (global::haxe.root.Reflect.field(activityData, activityValue.activityId)) );
				#line 73 "src/rambo/modules/EventsModule.hx"
				object activity1 = default(object);
				#line 74 "src/rambo/modules/EventsModule.hx"
				// Saved activity state takes precedence over definitions, as in update.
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
					// Only the scheduled and single start kinds are accepted; any other first key
					// throws invalid choice.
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
					startTime = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime1});
					#line 86 "src/rambo/modules/EventsModule.hx"
					activity1 = startTime;
				}
				#line 22 "src/rambo/modules/EventsModule.hx"
				// Writes only when the activity is active at the time captured from update.
				if (ActivityTools.isActive(activity1, this.time)) {
					object selfData1 = global::haxe.lang.Runtime.getField(this._gthis.storage.data, "self", 1280347020, true);
					object eventsData = ( (( selfData1 != null )) ? (global::haxe.lang.Runtime.getField(selfData1, "events", 376065817, true)) : (null) );
					#line 116 "src/rambo/modules/EventsModule.hx"
					object tmp1 = ( (( eventsData != null )) ? (global::haxe.root.Reflect.field(eventsData, this._gthis.eventId)) : (null) );
					object startData = ( (( tmp1 != null )) ? (global::haxe.lang.Runtime.getField(tmp1, "startData", 2069286828, true)) : (null) );
					#line 114 "src/rambo/modules/EventsModule.hx"
					object activityDynamicOut = this._gthis.defs._get(new global::haxe.root.Array(new object[]{"events", this._gthis.eventId}));
					if (( activityDynamicOut == null )) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
					}
					#line 117 "src/rambo/modules/EventsModule.hx"
					// Parameters come from existing startData when present; otherwise the whole
					// events definition entry is used as parameters.
					object activity2 = ( (( startData == null )) ? (activityDynamicOut) : (global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true)) );
					// The player's current level at start is recorded next to the parameters, as a
					// number.
					int currentLevel = this._gthis.player.getCurrentLevel();
					#line 118 "src/rambo/modules/EventsModule.hx"
					global::haxe.lang.DynamicObject startDataObj = new global::haxe.lang.DynamicObject(new int[]{1367260842}, new object[]{activity2}, new int[]{2034350691}, new double[]{((double) (currentLevel) )});
					#line 119 "src/rambo/modules/EventsModule.hx"
					// The new record holds startData plus one number field set to 0.0. This is the
					// same field update writes on reset.
					global::haxe.lang.DynamicObject serializedEvent = new global::haxe.lang.DynamicObject(new int[]{2069286828}, new object[]{startDataObj}, new int[]{2027516754}, new double[]{0.0});
					#line 120 "src/rambo/modules/EventsModule.hx"
					// Replaces self.events.<eventId> as a whole, so any other fields of the old
					// record are dropped.
					this._gthis.storage._set(new global::haxe.root.Array(new object[]{"self", "events", this._gthis.eventId}), serializedEvent);
				}
				#line 123 "src/rambo/modules/EventsModule.hx"
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Time passed to update, used for the isActive check.
		/// </summary>
		public double time;
		
		/// <summary>
		/// Event whose storage, definitions, activities and player are read on invocation.
		/// </summary>
		public Event _gthis;
	}
}
