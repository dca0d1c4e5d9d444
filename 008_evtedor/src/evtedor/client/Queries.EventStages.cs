/*
 * Answers client queries about an event's stage-based timeline: which period the event is in at a
 * given time, how many active stages it has, which stage index holds at a time, and its saved
 * score. Each query gets the event from the events module's map, creating and caching it from the
 * event definitions on first request. Except for the score query, each then finds the activity
 * that drives the event, whose id comes from the event's saved start parameters when present and
 * otherwise from the event definition. The activity's start data is either its saved record or an
 * object built from the activity definition's stage durations and a computed start time. Period
 * and stage answers come from ActivityTools checks on that start data. Unknown ids that exist in
 * the definitions are added to the shared maps as a side effect; ids absent from the definitions
 * throw.
 */
namespace evtedor.client {
    using System;

    using evtedor.modules;

    public partial class Queries {
        #region Methods

        /// <summary>
        /// Classifies the event at `time` and returns the period name as a string. The checks run
        /// in a fixed order: Expected first, then Passed, then a comparison of the active stage
        /// index with the end of the stage-duration array. With five stage durations, index 3 (5 -
        /// 2) gives Calculating, index 4 (5 - 1) gives Rewarding, and indexes 0 to 2 give Active.
        /// Any lookup failure along the way throws instead of returning a period.
        /// </summary>
        public virtual string getEventPeriod(string eventId, double time) {
            // The event map and definitions come from the shared context, so an event created here
            // is seen by every later query on the same context.
            EventsModule eventsModule = this.context.modules.events;
            evtedor.modules.Event @event = null;
            // An event already in the map is reused as is, and its collaborators are not refreshed
            // from the module.
            if (eventsModule.events.exists(eventId)) {
                @event = (evtedor.modules.Event) eventsModule.events.get(eventId);
            } else {
                haxe.IMap eventMap = eventsModule.events;
                // The id must be a field of the "events" definition table. The check runs before
                // construction, so an undefined id throws and the map gains no entry for it.
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[] {"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create event: Undefined event id \"" + eventId) + "\""));
                }

                // The new event shares the module's defs, storage, activities, restrictions and
                // player. Storing it in the map means later calls with the same id take the branch
                // above.
                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                @event = createdEvent;
            }

            // This is only an initial value, because every branch of the tests below assigns the
            // period.
            evtedor.modules.EventPeriod period = EventPeriod.Expected;
            // The activities module is taken from the event rather than from the context, so
            // activity lookups use whatever module the event was built with.
            ActivitiesModule activitiesModule = @event.activities;
            // Walks storage.data.self.events[eventId].startData. Each step is null-guarded, so a
            // missing level of saved state gives null instead of throwing.
            object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object eventsData = eventSelf != null ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null;
            object eventData = eventsData != null ? haxe.root.Reflect.field(eventsData, @event.eventId) : null;
            object eventStartData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
            // The event definition is required even when saved start data exists. A missing
            // definition throws at this point.
            object eventDef = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
            if (eventDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }

            // If the event has saved start data, the activity id comes from its "parameters"
            // object, which overrides the id in the definition. Without saved data, the id is read
            // straight from the event definition. Either value is converted with toString before
            // lookup.
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData != null ? haxe.lang.Runtime.getField(eventStartData, "parameters", 1367260842, true) : eventDef, "activityId", 1492434826, true));
            evtedor.modules.Activity mainActivity = null;
            // Activity lookup follows the same get-or-create pattern as the event lookup above,
            // using the activities map and the "activities" definition table.
            if (activitiesModule.activities.exists(activityId)) {
                mainActivity = (evtedor.modules.Activity) activitiesModule.activities.get(activityId);
            } else {
                haxe.IMap activityMap = activitiesModule.activities;
                if (!haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId) + "\""));
                }

                // A created activity gets the owning module, its id, the defs, the storage and the
                // scheduler, and is cached in the activities map.
                evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(activitiesModule, activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
                ((haxe.ds.StringMap)activityMap).set(activityId, createdActivity);
                mainActivity = createdActivity;
            }

            // Walks storage.data.self.activities[activityId] with null guards. A saved record
            // found here is used directly as the start data.
            object activitySelf = haxe.lang.Runtime.getField(mainActivity.storage.data, "self", 1280347020, true);
            object activitiesData = activitySelf != null ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
            object activityData = activitiesData != null ? haxe.root.Reflect.field(activitiesData, mainActivity.activityId) : null;
            object activityStartData = null;
            if (activityData != null) {
                activityStartData = activityData;
            } else {
                // With no saved record, start data is built from the activity definition, which
                // must exist or the call throws.
                object activityDef = mainActivity.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity.activityId}));
                if (activityDef == null) {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }

                // startType is an object whose first reflected field name chooses how the start
                // time is found. "scheduled" asks the scheduler, and "single" reads
                // single.startTime. Any other name throws "invalid choice", and fields after the
                // first are ignored.
                object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = 0d;
                switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
                    case "scheduled":
                        startTime = mainActivity.scheduler.getActivityStartTime(mainActivity.activityId);
                        break;
                    case "single":
                        startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    default:
                        throw haxe.lang.HaxeException.wrap("invalid choice");
                }

                // The built start data has the same two fields the saved record is read for: the
                // definition's stageDurations array and the computed startTime. This gives
                // ActivityTools the same input shape in both cases.
                haxe.root.Array stageDurations = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true);
                activityStartData = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations}, new int[] {99632527}, new double[] {startTime});
            }

            // When ActivityTools reports the activity as expected at `time`, the result is
            // Expected and none of the later lookups run.
            if (ActivityTools.isExpected(activityStartData, time)) {
                period = EventPeriod.Expected;
            } else {
                // Repeats the full event-to-activity-to-start-data resolution before the Passed
                // test. Objects created by the first pass are already cached, so this pass finds
                // them in the maps.
                ActivitiesModule activitiesModule2 = @event.activities;
                object eventSelf2 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
                object eventsData2 = eventSelf2 != null ? haxe.lang.Runtime.getField(eventSelf2, "events", 376065817, true) : null;
                object eventData2 = eventsData2 != null ? haxe.root.Reflect.field(eventsData2, @event.eventId) : null;
                object eventStartData2 = eventData2 != null ? haxe.lang.Runtime.getField(eventData2, "startData", 2069286828, true) : null;
                object eventDef2 = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
                if (eventDef2 == null) {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                }

                string activityId2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData2 != null ? haxe.lang.Runtime.getField(eventStartData2, "parameters", 1367260842, true) : eventDef2, "activityId", 1492434826, true));
                evtedor.modules.Activity mainActivity2 = null;
                if (activitiesModule2.activities.exists(activityId2)) {
                    mainActivity2 = (evtedor.modules.Activity) activitiesModule2.activities.get(activityId2);
                } else {
                    haxe.IMap activityMap2 = activitiesModule2.activities;
                    if (!haxe.root.Reflect.hasField(activitiesModule2.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId2)) {
                        throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId2) + "\""));
                    }

                    evtedor.modules.Activity createdActivity2 = new evtedor.modules.Activity(activitiesModule2, activityId2, activitiesModule2.defs, activitiesModule2.storage, activitiesModule2.scheduler);
                    ((haxe.ds.StringMap)activityMap2).set(activityId2, createdActivity2);
                    mainActivity2 = createdActivity2;
                }

                object activitySelf2 = haxe.lang.Runtime.getField(mainActivity2.storage.data, "self", 1280347020, true);
                object activitiesData2 = activitySelf2 != null ? haxe.lang.Runtime.getField(activitySelf2, "activities", 1491645421, true) : null;
                object activityData2 = activitiesData2 != null ? haxe.root.Reflect.field(activitiesData2, mainActivity2.activityId) : null;
                object activityStartData2 = null;
                if (activityData2 != null) {
                    activityStartData2 = activityData2;
                } else {
                    object activityDef2 = mainActivity2.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity2.activityId}));
                    if (activityDef2 == null) {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                    }

                    object startType2 = haxe.lang.Runtime.getField(activityDef2, "startType", 100428860, true);
                    double startTime2 = 0d;
                    switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType2).__get(0))) {
                        case "scheduled":
                            startTime2 = mainActivity2.scheduler.getActivityStartTime(mainActivity2.activityId);
                            break;
                        case "single":
                            startTime2 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType2, "single", 958490248, true), "startTime", 99632527, true);
                            break;
                        default:
                            throw haxe.lang.HaxeException.wrap("invalid choice");
                    }

                    haxe.root.Array stageDurations2 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef2, "stageDurations", 957253633, true);
                    activityStartData2 = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations2}, new int[] {99632527}, new double[] {startTime2});
                }

                // A passed activity yields Passed. Otherwise the stage index decides between
                // Calculating, Rewarding and Active.
                if (ActivityTools.isPassed(activityStartData2, time)) {
                    period = EventPeriod.Passed;
                } else {
                    // The same resolution runs again to get the start data passed to
                    // getStageIndex.
                    ActivitiesModule activitiesModule3 = @event.activities;
                    object eventSelf3 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
                    object eventsData3 = eventSelf3 != null ? haxe.lang.Runtime.getField(eventSelf3, "events", 376065817, true) : null;
                    object eventData3 = eventsData3 != null ? haxe.root.Reflect.field(eventsData3, @event.eventId) : null;
                    object eventStartData3 = eventData3 != null ? haxe.lang.Runtime.getField(eventData3, "startData", 2069286828, true) : null;
                    object eventDef3 = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
                    if (eventDef3 == null) {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                    }

                    string activityId3 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData3 != null ? haxe.lang.Runtime.getField(eventStartData3, "parameters", 1367260842, true) : eventDef3, "activityId", 1492434826, true));
                    evtedor.modules.Activity mainActivity3 = null;
                    if (activitiesModule3.activities.exists(activityId3)) {
                        mainActivity3 = (evtedor.modules.Activity) activitiesModule3.activities.get(activityId3);
                    } else {
                        haxe.IMap activityMap3 = activitiesModule3.activities;
                        if (!haxe.root.Reflect.hasField(activitiesModule3.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId3)) {
                            throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId3) + "\""));
                        }

                        evtedor.modules.Activity createdActivity3 = new evtedor.modules.Activity(activitiesModule3, activityId3, activitiesModule3.defs, activitiesModule3.storage, activitiesModule3.scheduler);
                        ((haxe.ds.StringMap)activityMap3).set(activityId3, createdActivity3);
                        mainActivity3 = createdActivity3;
                    }

                    object activitySelf3 = haxe.lang.Runtime.getField(mainActivity3.storage.data, "self", 1280347020, true);
                    object activitiesData3 = activitySelf3 != null ? haxe.lang.Runtime.getField(activitySelf3, "activities", 1491645421, true) : null;
                    object activityData3 = activitiesData3 != null ? haxe.root.Reflect.field(activitiesData3, mainActivity3.activityId) : null;
                    object activityStartData3 = null;
                    if (activityData3 != null) {
                        activityStartData3 = activityData3;
                    } else {
                        object activityDef3 = mainActivity3.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity3.activityId}));
                        if (activityDef3 == null) {
                            throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                        }

                        object startType3 = haxe.lang.Runtime.getField(activityDef3, "startType", 100428860, true);
                        double startTime3 = 0d;
                        switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType3).__get(0))) {
                            case "scheduled":
                                startTime3 = mainActivity3.scheduler.getActivityStartTime(mainActivity3.activityId);
                                break;
                            case "single":
                                startTime3 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType3, "single", 958490248, true), "startTime", 99632527, true);
                                break;
                            default:
                                throw haxe.lang.HaxeException.wrap("invalid choice");
                        }

                        haxe.root.Array stageDurations3 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef3, "stageDurations", 957253633, true);
                        activityStartData3 = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations3}, new int[] {99632527}, new double[] {startTime3});
                    }

                    // The stage index is computed from the start data and `time` as a boxed value
                    // that may be null.
                    object activeStageIndex = ActivityTools.getStageIndex(activityStartData3, time);
                    int activeStageIndex1 = 0;
                    // Here a null index throws, whereas getEventStageIndex returns null for the
                    // same case. A time that is neither expected nor passed must therefore fall
                    // inside some stage for this query to succeed.
                    if (activeStageIndex != null) {
                        activeStageIndex1 = global::haxe.lang.Runtime.toInt(activeStageIndex);
                    } else {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:184: characters 26-52)");
                    }

                    // The start data is resolved a fourth time, to read the stage-duration array
                    // length for the Calculating test.
                    ActivitiesModule activitiesModule4 = @event.activities;
                    object eventSelf4 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
                    object eventsData4 = eventSelf4 != null ? haxe.lang.Runtime.getField(eventSelf4, "events", 376065817, true) : null;
                    object eventData4 = eventsData4 != null ? haxe.root.Reflect.field(eventsData4, @event.eventId) : null;
                    object eventStartData4 = eventData4 != null ? haxe.lang.Runtime.getField(eventData4, "startData", 2069286828, true) : null;
                    object eventDef4 = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
                    if (eventDef4 == null) {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                    }

                    string activityId4 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData4 != null ? haxe.lang.Runtime.getField(eventStartData4, "parameters", 1367260842, true) : eventDef4, "activityId", 1492434826, true));
                    evtedor.modules.Activity mainActivity4 = null;
                    if (activitiesModule4.activities.exists(activityId4)) {
                        mainActivity4 = (evtedor.modules.Activity) activitiesModule4.activities.get(activityId4);
                    } else {
                        haxe.IMap activityMap4 = activitiesModule4.activities;
                        if (!haxe.root.Reflect.hasField(activitiesModule4.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId4)) {
                            throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId4) + "\""));
                        }

                        evtedor.modules.Activity createdActivity4 = new evtedor.modules.Activity(activitiesModule4, activityId4, activitiesModule4.defs, activitiesModule4.storage, activitiesModule4.scheduler);
                        ((haxe.ds.StringMap)activityMap4).set(activityId4, createdActivity4);
                        mainActivity4 = createdActivity4;
                    }

                    object activitySelf4 = haxe.lang.Runtime.getField(mainActivity4.storage.data, "self", 1280347020, true);
                    object activitiesData4 = activitySelf4 != null ? haxe.lang.Runtime.getField(activitySelf4, "activities", 1491645421, true) : null;
                    object activityData4 = activitiesData4 != null ? haxe.root.Reflect.field(activitiesData4, mainActivity4.activityId) : null;
                    object activityStartData4 = null;
                    if (activityData4 != null) {
                        activityStartData4 = activityData4;
                    } else {
                        object activityDef4 = mainActivity4.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity4.activityId}));
                        if (activityDef4 == null) {
                            throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                        }

                        object startType4 = haxe.lang.Runtime.getField(activityDef4, "startType", 100428860, true);
                        double startTime4 = 0d;
                        switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType4).__get(0))) {
                            case "scheduled":
                                startTime4 = mainActivity4.scheduler.getActivityStartTime(mainActivity4.activityId);
                                break;
                            case "single":
                                startTime4 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType4, "single", 958490248, true), "startTime", 99632527, true);
                                break;
                            default:
                                throw haxe.lang.HaxeException.wrap("invalid choice");
                        }

                        haxe.root.Array stageDurations4 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef4, "stageDurations", 957253633, true);
                        activityStartData4 = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations4}, new int[] {99632527}, new double[] {startTime4});
                    }

                    // The second-to-last stage counts as Calculating. For example, with
                    // stageDurations of length 4, index 2 matches 4 - 2.
                    if (activeStageIndex1 == ((global::haxe.root.Array) haxe.lang.Runtime.getField(activityStartData4, "stageDurations", 957253633, true)).length - 2) {
                        period = EventPeriod.Calculating;
                    } else {
                        // A fifth resolution supplies the array length for the final choice
                        // between Rewarding and Active.
                        ActivitiesModule activitiesModule5 = @event.activities;
                        object eventSelf5 = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
                        object eventsData5 = eventSelf5 != null ? haxe.lang.Runtime.getField(eventSelf5, "events", 376065817, true) : null;
                        object eventData5 = eventsData5 != null ? haxe.root.Reflect.field(eventsData5, @event.eventId) : null;
                        object eventStartData5 = eventData5 != null ? haxe.lang.Runtime.getField(eventData5, "startData", 2069286828, true) : null;
                        object eventDef5 = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
                        if (eventDef5 == null) {
                            throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                        }

                        string activityId5 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData5 != null ? haxe.lang.Runtime.getField(eventStartData5, "parameters", 1367260842, true) : eventDef5, "activityId", 1492434826, true));
                        evtedor.modules.Activity mainActivity5 = null;
                        if (activitiesModule5.activities.exists(activityId5)) {
                            mainActivity5 = (evtedor.modules.Activity) activitiesModule5.activities.get(activityId5);
                        } else {
                            haxe.IMap activityMap5 = activitiesModule5.activities;
                            if (!haxe.root.Reflect.hasField(activitiesModule5.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId5)) {
                                throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId5) + "\""));
                            }

                            evtedor.modules.Activity createdActivity5 = new evtedor.modules.Activity(activitiesModule5, activityId5, activitiesModule5.defs, activitiesModule5.storage, activitiesModule5.scheduler);
                            ((haxe.ds.StringMap)activityMap5).set(activityId5, createdActivity5);
                            mainActivity5 = createdActivity5;
                        }

                        object activitySelf5 = haxe.lang.Runtime.getField(mainActivity5.storage.data, "self", 1280347020, true);
                        object activitiesData5 = activitySelf5 != null ? haxe.lang.Runtime.getField(activitySelf5, "activities", 1491645421, true) : null;
                        object activityData5 = activitiesData5 != null ? haxe.root.Reflect.field(activitiesData5, mainActivity5.activityId) : null;
                        object activityStartData5 = null;
                        if (activityData5 != null) {
                            activityStartData5 = activityData5;
                        } else {
                            object activityDef5 = mainActivity5.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity5.activityId}));
                            if (activityDef5 == null) {
                                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                            }

                            object startType5 = haxe.lang.Runtime.getField(activityDef5, "startType", 100428860, true);
                            double startTime5 = 0d;
                            switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType5).__get(0))) {
                                case "scheduled":
                                    startTime5 = mainActivity5.scheduler.getActivityStartTime(mainActivity5.activityId);
                                    break;
                                case "single":
                                    startTime5 = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType5, "single", 958490248, true), "startTime", 99632527, true);
                                    break;
                                default:
                                    throw haxe.lang.HaxeException.wrap("invalid choice");
                            }

                            haxe.root.Array stageDurations5 = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef5, "stageDurations", 957253633, true);
                            activityStartData5 = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations5}, new int[] {99632527}, new double[] {startTime5});
                        }

                        // The last stage is Rewarding and every earlier stage is Active. With
                        // length 4, index 3 gives Rewarding and indexes 0 and 1 give Active. Index
                        // 2 was already taken by the Calculating branch.
                        period = activeStageIndex1 == ((global::haxe.root.Array) haxe.lang.Runtime.getField(activityStartData5, "stageDurations", 957253633, true)).length - 1 ? EventPeriod.Rewarding : EventPeriod.Active;
                    }
                }
            }

            // Std.string turns the enum value into its name, so callers receive text rather than
            // the enum.
            return global::haxe.root.Std.@string(period);
        }

        /// <summary>
        /// Returns the number of stages before the last two, which getEventPeriod reports as
        /// Calculating and Rewarding. The result does not depend on time, only on which
        /// stage-duration array the start data carries. For example, five durations give 3. No
        /// lower bound is applied, so a one-entry array gives -1.
        /// </summary>
        public virtual int getEventActiveStagesCount(string eventId) {
            // Gets or creates the event exactly as in getEventPeriod, with the same throw for ids
            // missing from the definitions.
            EventsModule eventsModule = this.context.modules.events;
            evtedor.modules.Event @event = null;
            if (eventsModule.events.exists(eventId)) {
                @event = (evtedor.modules.Event) eventsModule.events.get(eventId);
            } else {
                haxe.IMap eventMap = eventsModule.events;
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[] {"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create event: Undefined event id \"" + eventId) + "\""));
                }

                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                @event = createdEvent;
            }

            // Resolves the event's activity and its start data with the same steps as
            // getEventPeriod. A saved activity record takes precedence over the definition's stage
            // durations.
            ActivitiesModule activitiesModule = @event.activities;
            object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object eventsData = eventSelf != null ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null;
            object eventData = eventsData != null ? haxe.root.Reflect.field(eventsData, @event.eventId) : null;
            object eventStartData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
            object eventDef = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
            if (eventDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }

            // Saved start parameters override the definition's activityId here too, so the count
            // follows the activity the event was actually started with.
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData != null ? haxe.lang.Runtime.getField(eventStartData, "parameters", 1367260842, true) : eventDef, "activityId", 1492434826, true));
            evtedor.modules.Activity mainActivity = null;
            if (activitiesModule.activities.exists(activityId)) {
                mainActivity = (evtedor.modules.Activity) activitiesModule.activities.get(activityId);
            } else {
                haxe.IMap activityMap = activitiesModule.activities;
                if (!haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId) + "\""));
                }

                evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(activitiesModule, activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
                ((haxe.ds.StringMap)activityMap).set(activityId, createdActivity);
                mainActivity = createdActivity;
            }

            object activitySelf = haxe.lang.Runtime.getField(mainActivity.storage.data, "self", 1280347020, true);
            object activitiesData = activitySelf != null ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
            object activityData = activitiesData != null ? haxe.root.Reflect.field(activitiesData, mainActivity.activityId) : null;
            object activityStartData = null;
            if (activityData != null) {
                activityStartData = activityData;
            } else {
                // Without a saved activity record, the definition's stageDurations are used. The
                // start time is still computed, and the "invalid choice" throw still applies, even
                // though only the array length is returned.
                object activityDef = mainActivity.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity.activityId}));
                if (activityDef == null) {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }

                object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = 0d;
                switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
                    case "scheduled":
                        startTime = mainActivity.scheduler.getActivityStartTime(mainActivity.activityId);
                        break;
                    case "single":
                        startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    default:
                        throw haxe.lang.HaxeException.wrap("invalid choice");
                }

                haxe.root.Array stageDurations = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true);
                activityStartData = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations}, new int[] {99632527}, new double[] {startTime});
            }

            // Reads the length of whichever stage-duration array the start data holds, saved or
            // built, and subtracts the two trailing stages.
            return ((global::haxe.root.Array) haxe.lang.Runtime.getField(activityStartData, "stageDurations", 957253633, true)).length - 2;
        }

        /// <summary>
        /// Returns the event's current stage index at `time` as a boxed int, or null when
        /// ActivityTools finds no stage. Unlike getEventPeriod, this method runs no Expected or
        /// Passed check first. It also returns null instead of throwing when the index is missing.
        /// </summary>
        public virtual object getEventStageIndex(string eventId, double time) {
            // Event lookup may create and cache the event, as in the other queries.
            EventsModule eventsModule = this.context.modules.events;
            evtedor.modules.Event @event = null;
            if (eventsModule.events.exists(eventId)) {
                @event = (evtedor.modules.Event) eventsModule.events.get(eventId);
            } else {
                haxe.IMap eventMap = eventsModule.events;
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[] {"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create event: Undefined event id \"" + eventId) + "\""));
                }

                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                @event = createdEvent;
            }

            // Same start-data resolution as the other queries. Saved event parameters pick the
            // activity, and a saved activity record is preferred over a definition-built one.
            ActivitiesModule activitiesModule = @event.activities;
            object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object eventsData = eventSelf != null ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null;
            object eventData = eventsData != null ? haxe.root.Reflect.field(eventsData, @event.eventId) : null;
            object eventStartData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
            object eventDef = @event.defs._get(new haxe.root.Array(new object[] {"events", @event.eventId}));
            if (eventDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }

            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eventStartData != null ? haxe.lang.Runtime.getField(eventStartData, "parameters", 1367260842, true) : eventDef, "activityId", 1492434826, true));
            evtedor.modules.Activity mainActivity = null;
            if (activitiesModule.activities.exists(activityId)) {
                mainActivity = (evtedor.modules.Activity) activitiesModule.activities.get(activityId);
            } else {
                haxe.IMap activityMap = activitiesModule.activities;
                if (!haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[] {"activities"})), activityId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + activityId) + "\""));
                }

                evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(activitiesModule, activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
                ((haxe.ds.StringMap)activityMap).set(activityId, createdActivity);
                mainActivity = createdActivity;
            }

            object activitySelf = haxe.lang.Runtime.getField(mainActivity.storage.data, "self", 1280347020, true);
            object activitiesData = activitySelf != null ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null;
            object activityData = activitiesData != null ? haxe.root.Reflect.field(activitiesData, mainActivity.activityId) : null;
            object activityStartData = null;
            if (activityData != null) {
                activityStartData = activityData;
            } else {
                object activityDef = mainActivity.defs._get(new haxe.root.Array(new object[] {"activities", mainActivity.activityId}));
                if (activityDef == null) {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }

                // The start-time choice is the same as elsewhere: the scheduler for "scheduled", a
                // fixed value for "single", and a throw for anything else.
                object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = 0d;
                switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
                    case "scheduled":
                        startTime = mainActivity.scheduler.getActivityStartTime(mainActivity.activityId);
                        break;
                    case "single":
                        startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    default:
                        throw haxe.lang.HaxeException.wrap("invalid choice");
                }

                haxe.root.Array stageDurations = (haxe.root.Array) haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true);
                activityStartData = new haxe.lang.DynamicObject(new int[] {957253633}, new object[] {stageDurations}, new int[] {99632527}, new double[] {startTime});
            }

            // Whatever ActivityTools returns for `time` is converted to an int when non-null.
            object activeStageIndex = ActivityTools.getStageIndex(activityStartData, time);
            if (activeStageIndex != null) {
                return global::haxe.lang.Runtime.toInt(activeStageIndex);
            }

            // A null index is passed through, so callers must check for null before treating the
            // result as a stage number.
            return null;
        }

        /// <summary>
        /// Returns the score saved for the event, or 0 when nothing is saved. Only storage is read,
        /// but the event is still fetched or created, so an id missing from the definitions throws
        /// here as well.
        /// </summary>
        public virtual int getEventScore(string eventId) {
            EventsModule eventsModule = this.context.modules.events;
            evtedor.modules.Event @event = null;
            if (eventsModule.events.exists(eventId)) {
                @event = (evtedor.modules.Event) eventsModule.events.get(eventId);
            } else {
                haxe.IMap eventMap = eventsModule.events;
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[] {"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap((("Can\'t create event: Undefined event id \"" + eventId) + "\""));
                }

                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                @event = createdEvent;
            }

            // Walks storage.data.self.events[eventId] with null guards. Any missing level leads to
            // the 0 fallback below.
            object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object eventsData = eventSelf != null ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null;
            object eventData = eventsData != null ? haxe.root.Reflect.field(eventsData, @event.eventId) : null;
            // The score is read as a double, boxed, and then converted to an int. A fractional
            // saved score is therefore truncated by Runtime.toInt.
            object score = eventData != null ? (object) haxe.lang.Runtime.getField_f(eventData, "score", 2027516754, true) : null;
            if (score != null) {
                return global::haxe.lang.Runtime.toInt(score);
            }

            // Events with no saved record report a score of 0 rather than null.
            return 0;
        }

        #endregion
    }
}
