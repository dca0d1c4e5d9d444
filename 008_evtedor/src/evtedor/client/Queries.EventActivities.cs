/*
 * Answers client questions about events and their activities: an event's place, opponents,
 * restrictions and activity id, when its matchmaking starts, and whether an activity is expected,
 * active, passed or valid at a given time. Each method first resolves its Event or Activity from
 * the module's map in context.modules. When the entry is absent, it builds one from the
 * definitions and caches it, so a query can add entries to those shared maps. Event answers read
 * the stored record self.events[eventId], with the event definition under defs events.eventId as
 * the fallback source of parameters. Activity answers use the stored self.activities[activityId]
 * or a state built from the activity definition, which is then passed to ActivityTools.
 */
using evtedor.modules;
using evtedor.modules.player;
using haxe.lang;
using haxe.root;

namespace evtedor.client
{
	public partial class Queries
	{
		/// <summary>
		/// Returns the place value stored for the event. It is null when any level of the stored
		/// path self.events[eventId] is missing or the place field is absent. The definition is not
		/// consulted for the place. Throws when the id is neither cached nor defined.
		/// </summary>
		public virtual   object getEventPlace(string eventId)
		{
			// Events are cached per id in this module's map. The map belongs to the shared events
			// module, so an Event created below is reused by later lookups of the same id from any
			// query.
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			// Lookup-or-create: a cached Event is used as it is. Otherwise the id must be a field
			// of defs events before an Event is built.
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				// An id missing from the definitions fails here, before anything is put in the
				// map, so unknown ids are never cached and the next call fails the same way.
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				// The new Event receives the events module's defs, storage, activities,
				// restrictions and player, so it reads the same stored data the module holds.
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			// Each level of the path self, events, eventId is null-guarded, so a missing level
			// yields null rather than an exception. For example, with no self entry in storage,
			// selfData is null and place ends up null.
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			object place = ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "place", 1150153927, true) : null;
			return place;
		}
		
		
		/// <summary>
		/// Uses the same lookup-or-create as getEventPlace, then returns the stored opponents
		/// value. The result is null when any level of self.events[eventId] is absent or the record
		/// has no opponents.
		/// </summary>
		public virtual   haxe.root.Array getEventOpponents(string eventId)
		{
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			// Only stored data is read; there is no fallback to the event definition for
			// opponents.
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			// A stored opponents value that is not a haxe.root.Array makes this cast throw
			// InvalidCastException; a missing one stays null.
			haxe.root.Array opponents = ( eventData != null ) ? ((haxe.root.Array) (haxe.lang.Runtime.getField(eventData, "opponents", 686403638, true)) ) : null;
			return opponents;
		}
		
		
		/// <summary>
		/// Returns the restrictions of the event's effective parameters. These come from the stored
		/// startData.parameters when startData exists, otherwise from the event definition itself.
		/// </summary>
		public virtual   object getEventRestrictions(string eventId)
		{
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			// The stored record is walked with the same null guards as getEventPlace, so an event
			// with no stored record simply has no startData.
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			object startData = ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			// The definition is fetched and required even when startData exists, so a missing
			// definition throws here in every case.
			object eventDef = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			// This is a choice between whole objects, not a field merge. With startData present,
			// restrictions come only from startData.parameters, even if the definition declares
			// its own.
			object parameters = ( startData != null ) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef;
			return haxe.lang.Runtime.getField(parameters, "restrictions", 1109859047, true);
		}
		
		
		/// <summary>
		/// Returns true when the event's effective restrictions are not met. The restrictions are
		/// resolved exactly as in getEventRestrictions and checked by the RestrictionsModule held
		/// by the Event.
		/// </summary>
		public virtual   bool isEventRestricted(string eventId)
		{
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			// The RestrictionsModule comes from the Event, which received the events module's
			// restrictions when it was created.
			evtedor.modules.RestrictionsModule restrictionsModule = ev.restrictions;
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			object startData = ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			object eventDef = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			object parameters = ( startData != null ) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef;
			// The result is negated, so restrictions that are met give false and unmet ones give
			// true.
			return !(restrictionsModule.areRestrictionsMet(haxe.lang.Runtime.getField(parameters, "restrictions", 1109859047, true)));
		}
		
		
		/// <summary>
		/// Computes when matchmaking begins for the event. With matchmakingStageIndex set in the
		/// effective parameters, it uses that stage's start time in the event's activity; otherwise
		/// it uses the activity's start time. matchmakingStartTimeOffset is then added when set.
		/// Example: stage 2 starts at 5000 and the offset is 60, giving 5060. With no index and no
		/// offset, the result is the activity start time.
		/// </summary>
		public virtual   double getEventMatchmakingStartTime(string eventId)
		{
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			// ev1 refers to the same Event as ev. The stage branch below reads through this alias.
			evtedor.modules.Event ev1 = ev;
			
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			object startData = ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			object eventDef = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			// Effective parameters are startData.parameters when stored, otherwise the definition.
			// A missing matchmakingStageIndex leaves null, which later selects the activity start
			// time instead of a stage time.
			object matchmakingStageIndex = haxe.lang.Runtime.getField(( startData != null ) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef, "matchmakingStageIndex", 1791980868, true);
			
			// The activity to time is the one named by activityId in the same effective
			// parameters, resolved through the Event's ActivitiesModule.
			evtedor.modules.ActivitiesModule activitiesModule = ev.activities;
			object selfData1 = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData1 = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "events", 376065817, true) : null;
			object eventData1 = ( eventsData1 != null ) ? global::haxe.root.Reflect.field(eventsData1, ev.eventId) : null;
			object startData1 = ( eventData1 != null ) ? haxe.lang.Runtime.getField(eventData1, "startData", 2069286828, true) : null;
			object eventDef1 = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef1 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			// Runtime.toString turns the activityId field into the string key used for the
			// activities map.
			string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(( startData1 != null ) ? haxe.lang.Runtime.getField(startData1, "parameters", 1367260842, true) : eventDef1, "activityId", 1492434826, true));
			evtedor.modules.Activity activity = null;
			// Same lookup-or-create as for events: a cached Activity is reused. Otherwise one is
			// built when defs activities has the id and stored in the map. An undefined id throws
			// "Can't create activity" without touching the map.
			if (activitiesModule.activities.exists(activityId))
			{
				activity = ((evtedor.modules.Activity) (activitiesModule.activities.get(activityId)) );
			}
			else
			{
				haxe.IMap activityMap = activitiesModule.activities;
				if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				// The Activity gets the ActivitiesModule as its listener, along with that module's
				// defs, storage and scheduler.
				evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				((haxe.ds.StringMap) activityMap).set(activityId, createdActivity);
				activity = createdActivity;
			}
			
			// The activity's state is taken from storage at self.activities[activityId] when such
			// an entry exists, with each level null-guarded.
			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			object storedActivity = ( activitiesData != null ) ? global::haxe.root.Reflect.field(activitiesData, activity.activityId) : null;
			object activityState = null;
			if (storedActivity != null)
			{
				activityState = storedActivity;
			}
			else
			{
				// With nothing stored, a state is built from the activity definition. A missing
				// definition throws here.
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double defStartTime = 0.0;
				// The start kind is the name of the first field of startType. "scheduled" asks the
				// scheduler for this activity's start time, "single" reads
				// startType.single.startTime, and any other name throws "invalid choice".
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
						defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw haxe.lang.HaxeException.wrap("invalid choice");
				}
				
				haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				// The built state carries only stageDurations and startTime, and this method does
				// not write it back to storage.
				activityState = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
			}
			
			// activityStartTime serves as the matchmaking time only when no stage index is set.
			double activityStartTime = evtedor.ActivityTools.getStartTime(activityState);
			double matchmakingStartTime = 0.0;
			if (matchmakingStageIndex != null)
			{
				// The stage index is converted with Runtime.toInt before it is used as a stage
				// position.
				int stageIndex = haxe.lang.Runtime.toInt(matchmakingStageIndex);
				// This branch resolves the event's activity and its state again, by the same steps
				// as above, and uses that state for the stage start time.
				evtedor.modules.ActivitiesModule activitiesModule1 = ev1.activities;
				object selfData2 = haxe.lang.Runtime.getField(ev1.storage.data, "self", 1280347020, true);
				object eventsData2 = ( selfData2 != null ) ? haxe.lang.Runtime.getField(selfData2, "events", 376065817, true) : null;
				object eventData2 = ( eventsData2 != null ) ? global::haxe.root.Reflect.field(eventsData2, ev1.eventId) : null;
				object startData2 = ( eventData2 != null ) ? haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true) : null;
				object eventDef2 = ev1.defs._get(new global::haxe.root.Array(new object[]{"events", ev1.eventId}));
				if (eventDef2 == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
				}
				
				string activityId1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(( startData2 != null ) ? haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2, "activityId", 1492434826, true));
				evtedor.modules.Activity activity1 = null;
				if (activitiesModule1.activities.exists(activityId1))
				{
					activity1 = ((evtedor.modules.Activity) (activitiesModule1.activities.get(activityId1)) );
				}
				else
				{
					haxe.IMap activityMap1 = activitiesModule1.activities;
					// An activity id missing from the definitions throws here as well, before the
					// map is changed.
					if (!(global::haxe.root.Reflect.hasField(activitiesModule1.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId1)))
					{
						throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId1), "\""));
					}
					
					evtedor.modules.Activity createdActivity1 = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule1) ), activityId1, activitiesModule1.defs, activitiesModule1.storage, activitiesModule1.scheduler);
					((haxe.ds.StringMap) activityMap1).set(activityId1, createdActivity1);
					activity1 = createdActivity1;
				}
				
				object activitySelf1 = haxe.lang.Runtime.getField(activity1.storage.data, "self", 1280347020, true);
				object activitiesData1 = ( activitySelf1 != null ) ? haxe.lang.Runtime.getField(activitySelf1, "activities", 1491645421, true) : null;
				object storedActivity1 = ( activitiesData1 != null ) ? global::haxe.root.Reflect.field(activitiesData1, activity1.activityId) : null;
				object activityState1 = null;
				if (storedActivity1 != null)
				{
					activityState1 = storedActivity1;
				}
				else
				{
					object activityDef1 = activity1.defs._get(new global::haxe.root.Array(new object[]{"activities", activity1.activityId}));
					if (activityDef1 == null)
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					
					object startType1 = haxe.lang.Runtime.getField(activityDef1, "startType", 100428860, true);
					double defStartTime1 = 0.0;
					// The start kind is again chosen by the first field name of startType, with
					// the same "scheduled", "single" and "invalid choice" outcomes.
					switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType1).__get(0)))
					{
						case "scheduled":
							defStartTime1 = activity1.scheduler.getActivityStartTime(activity1.activityId);
							break;
						case "single":
							defStartTime1 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType1, "single", 958490248, true), "startTime", 99632527, true);
							break;
						default:
							throw haxe.lang.HaxeException.wrap("invalid choice");
					}
					
					haxe.root.Array stageDurations1 = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef1, "stageDurations", 957253633, true)) );
					activityState1 = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations1}, new int[]{99632527}, new double[]{defStartTime1});
				}
				
				// ActivityTools derives the start time of the chosen stage from this state and
				// stageIndex.
				matchmakingStartTime = evtedor.ActivityTools.getStageStartTime(activityState1, stageIndex);
			}
			else
			{
				// With no stage index, matchmaking starts together with the activity.
				matchmakingStartTime = activityStartTime;
			}
			
			object selfData3 = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData3 = ( selfData3 != null ) ? haxe.lang.Runtime.getField(selfData3, "events", 376065817, true) : null;
			object eventData3 = ( eventsData3 != null ) ? global::haxe.root.Reflect.field(eventsData3, ev.eventId) : null;
			object startData3 = ( eventData3 != null ) ? haxe.lang.Runtime.getField(eventData3, "startData", 2069286828, true) : null;
			object eventDef3 = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef3 == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			// The offset is read from the same effective parameters. When it is absent it adds
			// 0.0, so a stage start of 5000 stays 5000.
			object matchmakingStartTimeOffset = haxe.lang.Runtime.getField(( startData3 != null ) ? haxe.lang.Runtime.getField(startData3, "parameters", 1367260842, true) : eventDef3, "matchmakingStartTimeOffset", 433180338, true);
			return matchmakingStartTime + (( matchmakingStartTimeOffset != null ) ? haxe.lang.Runtime.toDouble(matchmakingStartTimeOffset) : 0.0);
		}
		
		
		/// <summary>
		/// Returns the activityId of the event's effective parameters as a string. These are taken
		/// from startData.parameters when a stored start record exists, otherwise from the
		/// definition.
		/// </summary>
		public virtual   string getEventActivityId(string eventId)
		{
			evtedor.modules.EventsModule eventsModule = this.context.modules.events;
			evtedor.modules.Event ev = null;
			if (eventsModule.events.exists(eventId))
			{
				ev = ((evtedor.modules.Event) (eventsModule.events.get(eventId)) );
			}
			else
			{
				haxe.IMap eventMap = eventsModule.events;
				if (!(global::haxe.root.Reflect.hasField(eventsModule.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
				}
				
				evtedor.modules.Event newEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				((haxe.ds.StringMap) eventMap).set(eventId, newEvent);
				ev = newEvent;
			}
			
			object selfData = haxe.lang.Runtime.getField(ev.storage.data, "self", 1280347020, true);
			object eventsData = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "events", 376065817, true) : null;
			object eventData = ( eventsData != null ) ? global::haxe.root.Reflect.field(eventsData, ev.eventId) : null;
			object startData = ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
			// As in the other event queries, the definition must exist even when stored startData
			// will be used instead.
			object eventDef = ev.defs._get(new global::haxe.root.Array(new object[]{"events", ev.eventId}));
			if (eventDef == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			object parameters = ( startData != null ) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef;
			return haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(parameters, "activityId", 1492434826, true));
		}
		
		
		/// <summary>
		/// Checks that stored presence agrees with the activity being active at time. Active with a
		/// stored entry gives true, and active without one gives false. Inactive with a stored
		/// entry gives false, and inactive without one gives true.
		/// </summary>
		public virtual   bool isValidActivity(string activityId, double time)
		{
			// Activities are resolved through the shared ActivitiesModule in context.modules, so
			// an uncached but defined id is added to its map here.
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = null;
			if (activitiesModule.activities.exists(activityId))
			{
				activity = ((evtedor.modules.Activity) (activitiesModule.activities.get(activityId)) );
			}
			else
			{
				haxe.IMap activityMap = activitiesModule.activities;
				if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				((haxe.ds.StringMap) activityMap).set(activityId, createdActivity);
				activity = createdActivity;
			}
			
			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			// isStored records only whether self.activities has an entry for this id, with each
			// level null-guarded. It is computed before the state used for the time check.
			bool isStored = !(( ( activitiesData != null ) ? global::haxe.root.Reflect.field(activitiesData, activity.activityId) : null ) == null);
			
			// The stored entry is read again to choose the state given to ActivityTools.isActive.
			// When there is none, a state built from the definition is used.
			object activitySelf1 = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData1 = ( activitySelf1 != null ) ? haxe.lang.Runtime.getField(activitySelf1, "activities", 1491645421, true) : null;
			object storedActivity = ( activitiesData1 != null ) ? global::haxe.root.Reflect.field(activitiesData1, activity.activityId) : null;
			object activityState = null;
			if (storedActivity != null)
			{
				activityState = storedActivity;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double defStartTime = 0.0;
				// A "scheduled" start makes the answer depend on the scheduler's current start
				// time for this activity; a "single" start uses the fixed time in the definition.
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
						defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw haxe.lang.HaxeException.wrap("invalid choice");
				}
				
				haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				activityState = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
			}
			
			// When the activity is active, validity requires a stored entry.
			if (evtedor.ActivityTools.isActive(activityState, time))
			{
				return isStored;
			}
			
			// When it is not active, validity requires that no entry is stored.
			return !isStored;
		}
		
		
		/// <summary>
		/// Resolves the activity's state the same way as the other activity queries and returns
		/// ActivityTools.isExpected for it at time. Undefined ids throw, and a defined but uncached
		/// id is added to the shared map.
		/// </summary>
		public virtual   bool isExpectedActivity(string activityId, double time)
		{
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = null;
			if (activitiesModule.activities.exists(activityId))
			{
				activity = ((evtedor.modules.Activity) (activitiesModule.activities.get(activityId)) );
			}
			else
			{
				haxe.IMap activityMap = activitiesModule.activities;
				if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				((haxe.ds.StringMap) activityMap).set(activityId, createdActivity);
				activity = createdActivity;
			}
			
			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			// A stored entry takes precedence. Only when it is absent does the definition's start
			// kind and stageDurations decide the answer.
			object storedActivity = ( activitiesData != null ) ? global::haxe.root.Reflect.field(activitiesData, activity.activityId) : null;
			object activityState = null;
			if (storedActivity != null)
			{
				activityState = storedActivity;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double defStartTime = 0.0;
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
						defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw haxe.lang.HaxeException.wrap("invalid choice");
				}
				
				haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				activityState = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
			}
			
			return global::evtedor.ActivityTools.isExpected(activityState, time);
		}
		
		
		/// <summary>
		/// Uses the same state resolution as isExpectedActivity and answers with
		/// ActivityTools.isActive at the given time.
		/// </summary>
		public virtual   bool isActiveActivity(string activityId, double time)
		{
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = null;
			if (activitiesModule.activities.exists(activityId))
			{
				activity = ((evtedor.modules.Activity) (activitiesModule.activities.get(activityId)) );
			}
			else
			{
				haxe.IMap activityMap = activitiesModule.activities;
				if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				((haxe.ds.StringMap) activityMap).set(activityId, createdActivity);
				activity = createdActivity;
			}
			
			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			object storedActivity = ( activitiesData != null ) ? global::haxe.root.Reflect.field(activitiesData, activity.activityId) : null;
			object activityState = null;
			if (storedActivity != null)
			{
				activityState = storedActivity;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				// For a state built from the definition, startType must name "scheduled" or
				// "single" in its first field, or the query throws "invalid choice".
				object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double defStartTime = 0.0;
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
						defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw haxe.lang.HaxeException.wrap("invalid choice");
				}
				
				haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				activityState = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
			}
			
			return global::evtedor.ActivityTools.isActive(activityState, time);
		}
		
		
		/// <summary>
		/// Uses the same state resolution and answers with ActivityTools.isPassed. With nothing
		/// stored, the answer rests on the definition's start time and stageDurations.
		/// </summary>
		public virtual   bool isPassedActivity(string activityId, double time)
		{
			evtedor.modules.ActivitiesModule activitiesModule = this.context.modules.activities;
			evtedor.modules.Activity activity = null;
			if (activitiesModule.activities.exists(activityId))
			{
				activity = ((evtedor.modules.Activity) (activitiesModule.activities.get(activityId)) );
			}
			else
			{
				haxe.IMap activityMap = activitiesModule.activities;
				if (!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))
				{
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activitiesModule) ), activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				((haxe.ds.StringMap) activityMap).set(activityId, createdActivity);
				activity = createdActivity;
			}
			
			object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
			// The stored path self.activities[activityId] is null-guarded at each level, so a
			// missing self or activities entry falls through to the definition.
			object storedActivity = ( activitiesData != null ) ? global::haxe.root.Reflect.field(activitiesData, activity.activityId) : null;
			object activityState = null;
			if (storedActivity != null)
			{
				activityState = storedActivity;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double defStartTime = 0.0;
				switch (haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
						defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw haxe.lang.HaxeException.wrap("invalid choice");
				}
				
				haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				activityState = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
			}
			
			return global::evtedor.ActivityTools.isPassed(activityState, time);
		}
		
	}
	
}
