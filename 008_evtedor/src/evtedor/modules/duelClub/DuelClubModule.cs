using System;

namespace evtedor.modules.duelClub {
    /// <summary>
    /// This is a one-argument callable that keeps the game id, the current stage and the owning
    /// module. When invoked, it resets energy for that game until the previous stage's finish time.
    /// </summary>
    public class DuelClubModule_update_82__Fun : haxe.lang.Function {
        public DuelClubModule_update_82__Fun(global::System.String gameId1, int currentStage, global::evtedor.modules.duelClub.DuelClubModule _gthis) : base(1, 0) {
            this.gameId1 = gameId1;
            this.currentStage = currentStage;
            this._gthis = _gthis;
        }
        
        
        private static global::System.Collections.Generic.Dictionary<global::System.String, int> gn;
        
        public global::System.String gameId1;
        
        public int currentStage;
        
        public global::evtedor.modules.duelClub.DuelClubModule _gthis;
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            // The argument can arrive either as a plain number or as a boxed dynamic value. The
            // undefined marker tells which one holds it.
            int time = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1));
            // When the value passed in equals the stage captured at creation, nothing changes and
            // energy keeps its current amount.
            if (this.currentStage == time) {
                return default(object);
            }
            object self = global::haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
            object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
            object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, this.gameId1) : null);
            object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
            // A missing duelClub record is treated as an error, since the start energy cannot be
            // known without it.
            if (duelClub == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
            }
            // The configured start energy is truncated to an int before it is stored.
            int startEnergy = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(duelClub, "parameters", 1367260842, true), "startEnergyAmount", 1856946242, true)) );
            global::evtedor.modules.EventsModule eventsMod = this._gthis.context.modules.events;
            object self1 = global::haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
            object miniGames1 = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, "miniGames", 1108368938, true) : null);
            object game1 = ((miniGames1 != null) ? global::haxe.root.Reflect.@field(miniGames1, this.gameId1) : null);
            object common = ((game1 != null) ? global::haxe.lang.Runtime.getField(game1, "common", 1194226987, true) : null);
            // The event id comes from the game's common record, so that record must exist before a
            // stage change is handled.
            if (common == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:25: characters 16-73)");
            }
            global::System.String tmp = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(common, "eventId", 110805653, true));
            global::evtedor.modules.Event eventObj = null;
            // Events are created lazily and cached in the map, so later lookups reuse the same
            // instance. Only ids present in the event definitions may be created; any other id
            // throws.
            if (eventsMod.events.exists(tmp)) {
                eventObj = ((global::evtedor.modules.Event) (eventsMod.events.@get(tmp)) );
            } else {
                global::haxe.IMap events = eventsMod.events;
                if (!global::haxe.root.Reflect.hasField(eventsMod.defs._get(new global::haxe.root.Array(new object[]{"events"})), tmp)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", tmp), "\""));
                }
                global::evtedor.modules.Event value = new global::evtedor.modules.Event(tmp, eventsMod.defs, eventsMod.storage, eventsMod.activities, eventsMod.restrictions, eventsMod.player);
                ((global::haxe.ds.StringMap) (events) ).@set(tmp, ((object) (value) ));
                eventObj = value;
            }
            global::evtedor.modules.ActivitiesModule activitiesMod = eventObj.activities;
            object eventsSelf = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
            object savedEvents = ((eventsSelf != null) ? global::haxe.lang.Runtime.getField(eventsSelf, "events", 376065817, true) : null);
            object savedEvent = ((savedEvents != null) ? global::haxe.root.Reflect.@field(savedEvents, eventObj.eventId) : null);
            object startData = ((savedEvent != null) ? global::haxe.lang.Runtime.getField(savedEvent, "startData", 2069286828, true) : null);
            object eventDef = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
            if (eventDef == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }
            // A started event keeps the activityId saved in its startData parameters. Only an
            // event that has not started reads it from its definition, so a later definition
            // change does not move a running event.
            global::System.String tmp1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData != null) ? global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true));
            global::evtedor.modules.Activity activity = null;
            // Activities are cached the same way, and an id absent from the activity definitions
            // throws instead of creating an empty activity.
            if (((global::haxe.ds.StringMap) (activitiesMod.activities) ).exists(tmp1)) {
                activity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (activitiesMod.activities) ).@get(tmp1)) );
            } else {
                global::haxe.IMap activities = activitiesMod.activities;
                if (!global::haxe.root.Reflect.hasField(activitiesMod.defs._get(new global::haxe.root.Array(new object[]{"activities"})), tmp1)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", tmp1), "\""));
                }
                global::evtedor.modules.Activity value1 = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesMod) ), tmp1, activitiesMod.defs, activitiesMod.storage, activitiesMod.scheduler);
                ((global::haxe.ds.StringMap) (activities) ).@set(tmp1, ((object) (value1) ));
                activity = value1;
            }
            object activitiesSelf = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
            object savedActivities = ((activitiesSelf != null) ? global::haxe.lang.Runtime.getField(activitiesSelf, "activities", 1491645421, true) : null);
            object savedActivity = ((savedActivities != null) ? global::haxe.root.Reflect.@field(savedActivities, activity.activityId) : null);
            object activityData = null;
            // Saved activity data wins over the definition. Without saved data, an object is built
            // with only stageDurations and startTime, which is all the stage finish time needs
            // here.
            if (savedActivity != null) {
                activityData = savedActivity;
            } else {
                object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
                if (activityDef == null) {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }
                object activityType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = 0d;
                // The first field name of startType picks how the start time is found. "scheduled"
                // asks the scheduler and "single" reads a fixed startTime. Any other name throws,
                // so a new start type must be added to both switches.
                switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(activityType).__get(0))) {
                    case "scheduled":
                    {
                        startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                        break;
                    }
                    
                    
                    case "single":
                    {
                        startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(activityType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    }
                    
                    
                    default:
                    {
                        throw global::haxe.lang.HaxeException.wrap("invalid choice");
                    }
                    
                }
                
                global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
                activityData = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
            }
            // Energy is reset to the start amount and held until the previous stage ends. For
            // example, with currentStage 3 the finish time of stage index 2 is passed. This is why
            // the activity data has to be resolved first.
            this._gthis.setEnergy(startEnergy, ActivityTools.getStageFinishTime(activityData, this.currentStage - 1), this.gameId1);
            return default(object);
        }
        
    }
    
    
    /// <summary>
    /// This lets the player fix one base from the offered candidates for a game, and finds base
    /// groups by player level.
    /// </summary>
    public class OwnDuelBaseSelector : global::haxe.lang.HxObject {
        public OwnDuelBaseSelector(global::haxe.lang.EmptyObject empty) {
        }
        
        
        public OwnDuelBaseSelector(Context context) {
            unchecked {
                global::evtedor.modules.duelClub.OwnDuelBaseSelector.__hx_ctor_rambo_modules_duelClub_OwnDuelBaseSelector(this, context);
            }
        }
        
        
        protected static void __hx_ctor_rambo_modules_duelClub_OwnDuelBaseSelector(global::evtedor.modules.duelClub.OwnDuelBaseSelector __hx_this, Context context) {
            unchecked {
                __hx_this.context = context;
            }
        }
        
        
        public Context context;
        
        /// <summary>
        /// index is taken as-is into ownCandidates, so the caller must pass an index from the
        /// offered list.
        /// </summary>
        public virtual void selectOwnBase(global::System.String gameId, int index) {
            unchecked {
                // A repeated selection returns quietly instead of overwriting the chosen base.
                if (!(this.canSelectOwnBase(gameId))) {
                    return;
                }
                object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
                object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
                object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
                object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
                // Candidates must be present while no base is chosen; if they are missing, the
                // call throws.
                global::haxe.root.Array o = ((duelClub != null) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(duelClub, "ownCandidates", 285933750, true)) ) : null);
                global::haxe.root.Array tmp;
                if (o != null) {
                    tmp = o;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/OwnDuelBaseSelector.hx:12: characters 21-94)");
                }
                // ownBase is written before the candidates are deleted. Once ownBase is set,
                // canSelectOwnBase turns false, so a base can be chosen only once per game.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase"}), tmp.__get(index));
                this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownCandidates"}));
            }
        }
        
        
        public virtual bool canSelectOwnBase(global::System.String gameId) {
            unchecked {
                object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
                object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
                object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
                object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
                // This is also true when the game or its duelClub record is missing. selectOwnBase
                // then fails on the missing candidate list rather than here.
                return ((duelClub != null) ? global::haxe.lang.Runtime.getField(duelClub, "ownBase", 507793783, true) : null) == null;
            }
        }
        
        
        /// <summary>
        /// Keys under "duelBases" are level thresholds written as strings, and each one maps to a
        /// group.
        /// </summary>
        public virtual object getDuelBasesGroup(int playerLevel) {
            unchecked {
                object defs = this.context.defs._get(new global::haxe.root.Array(new object[]{"duelBases"}));
                int maxLevel = 0;
                int _g = 0;
                // Ordered keys keep the scan stable. The result does not depend on order, because
                // only the maximum qualifying level is kept.
                global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs);
                while (_g < keys.length) {
                    global::System.String key = global::haxe.lang.Runtime.toString(keys.__get(_g));
                    ++_g;
                    object value = global::haxe.root.Std.parseInt(key);
                    // This picks the largest level key that does not exceed the player's level.
                    // For example, with keys 1, 10 and 20 and player level 15, group "10" is
                    // returned.
                    if ((global::haxe.lang.Runtime.toInt(value) <= playerLevel) && (global::haxe.lang.Runtime.toInt(value) > maxLevel)) {
                        maxLevel = global::haxe.lang.Runtime.toInt(value);
                    }
                    
                }
                // maxLevel starts at 0, so when no key is at or below the player's level, the "0"
                // group is looked up and may be absent.
                return global::haxe.root.Reflect.@field(defs, global::haxe.root.Std.@string(((object) (maxLevel) )));
            }
        }
        
        
        /// <summary>
        /// Fields are assigned by name hash for dynamic access. Unknown hashes go to the base
        /// object.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                if (hash == 427267567) {
                    this.context = ((Context) (value) );
                    return value;
                }
                else {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
            }
        }
        
        
        /// <summary>
        /// Methods looked up dynamically come back as closures bound to this instance.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 427267567:
                    {
                        return this.context;
                    }
                    
                    
                    case 1878428715:
                    {
                        return new global::haxe.lang.Closure(this, "getDuelBasesGroup", 1878428715);
                    }
                    
                    
                    case 1415808939:
                    {
                        return new global::haxe.lang.Closure(this, "canSelectOwnBase", 1415808939);
                    }
                    
                    
                    case 1795290587:
                    {
                        return new global::haxe.lang.Closure(this, "selectOwnBase", 1795290587);
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic calls convert their arguments to the declared types. selectOwnBase returns
        /// nothing, so the call ends in a null result.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 1415808939:
                    {
                        return this.canSelectOwnBase(global::haxe.lang.Runtime.toString(dynargs[0]));
                    }
                    
                    
                    case 1795290587:
                    {
                        this.selectOwnBase(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                        break;
                    }
                    
                    
                    case 1878428715:
                    {
                        return this.getDuelBasesGroup(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    }
                    
                    
                    default:
                    {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                    
                }
                
                return default(object);
            }
        }
        
        
        /// <summary>
        /// Only context is reported as a field; the methods are not listed.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("context");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
    
}


namespace evtedor.modules {
    /// <summary>
    /// This owns every event instance by id and starts or stops them when their activity reports a
    /// change.
    /// </summary>
    public class EventsModule : haxe.lang.HxObject, haxe.lang.IHxObject, IActivityListener {
        public EventsModule(haxe.lang.EmptyObject empty) {
        }
        
        
        public EventsModule(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesModule activities, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.player.CurrentLevelProvider player) {
            unchecked {
                global::evtedor.modules.EventsModule.__hx_ctor_rambo_modules_EventsModule(this, defs, storage, activities, restrictions, player);
            }
        }
        
        
        protected static void __hx_ctor_rambo_modules_EventsModule(global::evtedor.modules.EventsModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesModule activities, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.player.CurrentLevelProvider player) {
            unchecked {
                // The event cache starts empty and is filled only through lazy creation.
                __hx_this.events = new global::haxe.ds.StringMap();
                __hx_this.defs = defs;
                __hx_this.storage = storage;
                __hx_this.activities = activities;
                __hx_this.restrictions = restrictions;
                __hx_this.player = player;
                // The module registers itself as an activity listener during construction, so
                // activityUpdated fires for every activity from the start.
                activities.listeners.@add(__hx_this);
            }
        }
        
        
        private static global::System.Collections.Generic.Dictionary<global::System.String, int> go;
        
        public global::haxe.ds.StringMap events;
        
        public global::evtedor.core.DefStorage defs;
        
        public global::evtedor.core.DataStorage storage;
        
        public global::evtedor.modules.ActivitiesModule activities;
        
        public global::evtedor.modules.RestrictionsModule restrictions;
        
        public global::evtedor.modules.player.CurrentLevelProvider player;
        
        /// <summary>
        /// Returns the cached Event for eventId, creating it on first use. Only ids present in the
        /// event definitions can be created; any other id throws.
        /// </summary>
        public virtual global::evtedor.modules.Event getEvent(global::System.String eventId) {
            unchecked {
                if (this.events.exists(eventId)) {
                    return ((global::evtedor.modules.Event) (this.events.@get(eventId)) );
                }
                if (!global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                }
                global::evtedor.modules.Event value = new global::evtedor.modules.Event(eventId, this.defs, this.storage, this.activities, this.restrictions, this.player);
                this.events.@set(eventId, ((object) (value) ));
                return value;
            }
        }
        
        
        /// <summary>
        /// Every defined event is visited on each change, and missing instances are created along
        /// the way. As a result, a single call can fill the cache with all defined events.
        /// </summary>
        public void activityUpdated(global::System.String id, double time) {
            unchecked {
                int _g = 0;
                // Iterating over the definitions rather than the cache means that events not yet
                // created are still checked.
                global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new global::haxe.root.Array(new object[]{"events"})));
                while (_g < keys.length) {
                    global::System.String eventId = global::haxe.lang.Runtime.toString(keys.__get(_g));
                    ++_g;
                    global::evtedor.modules.Event eventObj = null;
                    if (this.events.exists(eventId)) {
                        eventObj = ((global::evtedor.modules.Event) (this.events.@get(eventId)) );
                    }
                    else {
                        global::haxe.IMap events = this.events;
                        if (!global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)) {
                            throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                        }
                        global::evtedor.modules.Event value = new global::evtedor.modules.Event(eventId, this.defs, this.storage, this.activities, this.restrictions, this.player);
                        ((global::haxe.ds.StringMap) (events) ).@set(eventId, ((object) (value) ));
                        eventObj = value;
                    }
                    bool negEvent = false;
                    object self = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                    object savedEvents = ((self != null) ? global::haxe.lang.Runtime.getField(self, "events", 376065817, true) : null);
                    object savedEvent = ((savedEvents != null) ? global::haxe.root.Reflect.@field(savedEvents, eventObj.eventId) : null);
                    object startData = ((savedEvent != null) ? global::haxe.lang.Runtime.getField(savedEvent, "startData", 2069286828, true) : null);
                    object eventDef = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
                    if (eventDef == null) {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                    }
                    if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData != null) ? global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true)) == id) {
                        object self1 = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                        object savedEvents1 = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, "events", 376065817, true) : null);
                        object savedEvent1 = ((savedEvents1 != null) ? global::haxe.root.Reflect.@field(savedEvents1, eventObj.eventId) : null);
                        // started means the event has saved startData. Deleting that data would
                        // make the next change start the event again.
                        bool started = !(((savedEvent1 != null) ? global::haxe.lang.Runtime.getField(savedEvent1, "startData", 2069286828, true) : null) == null);
                        global::evtedor.modules.ActivitiesModule activitiesMod = eventObj.activities;
                        object self2 = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                        object savedEvents2 = ((self2 != null) ? global::haxe.lang.Runtime.getField(self2, "events", 376065817, true) : null);
                        object savedEvent2 = ((savedEvents2 != null) ? global::haxe.root.Reflect.@field(savedEvents2, eventObj.eventId) : null);
                        object startData2 = ((savedEvent2 != null) ? global::haxe.lang.Runtime.getField(savedEvent2, "startData", 2069286828, true) : null);
                        object eventDef2 = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
                        if (eventDef2 == null) {
                            throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                        }
                        global::System.String activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData2 != null) ? global::haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2), "activityId", 1492434826, true));
                        global::evtedor.modules.Activity activity = null;
                        if (((global::haxe.ds.StringMap) (activitiesMod.activities) ).exists(activityId)) {
                            activity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (activitiesMod.activities) ).@get(activityId)) );
                        }
                        else {
                            global::haxe.IMap activities = activitiesMod.activities;
                            if (!global::haxe.root.Reflect.hasField(activitiesMod.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)) {
                                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
                            }
                            global::evtedor.modules.Activity value = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesMod) ), activityId, activitiesMod.defs, activitiesMod.storage, activitiesMod.scheduler);
                            ((global::haxe.ds.StringMap) (activities) ).@set(activityId, ((object) (value) ));
                            activity = value;
                        }
                        object activitiesSelf = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
                        object savedActivities = ((activitiesSelf != null) ? global::haxe.lang.Runtime.getField(activitiesSelf, "activities", 1491645421, true) : null);
                        object savedActivity = ((savedActivities != null) ? global::haxe.root.Reflect.@field(savedActivities, activity.activityId) : null);
                        object activityData = null;
                        if (savedActivity != null) {
                            activityData = savedActivity;
                        } else {
                            object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
                            if (activityDef == null) {
                                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                            }
                            object activityType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                            double startTime = 0d;
                            switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(activityType).__get(0))) {
                                case "scheduled":
                                {
                                    startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                                    break;
                                }
                                
                                
                                case "single":
                                {
                                    startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(activityType, "single", 958490248, true), "startTime", 99632527, true);
                                    break;
                                }
                                
                                
                                default:
                                {
                                    throw global::haxe.lang.HaxeException.wrap("invalid choice");
                                }
                                
                            }
                            
                            global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
                            activityData = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
                        }
                        // An event is updated only when the activity's active state disagrees with
                        // its saved start state. If the activity is active but the event has no
                        // startData, the event is started. If the activity is inactive but
                        // startData exists, the event is stopped. If the state already matches,
                        // nothing happens.
                        negEvent = (ActivityTools.isActive(activityData, time) ? started : !started);
                    }
                    else {
                        // Events tied to a different activity are skipped, so one activity change
                        // never updates unrelated events.
                        negEvent = true;
                    }
                    if (!negEvent) {
                        eventObj.update(time);
                    }
                    
                }
            }
        }
        
        
        /// <summary>
        /// Each field can be replaced dynamically with no type check beyond the cast. A wrong type
        /// throws an invalid cast.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 934865761:
                    {
                        this.player = ((global::evtedor.modules.player.CurrentLevelProvider) (value) );
                        return value;
                    }
                    
                    
                    case 1109859047:
                    {
                        this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
                        return value;
                    }
                    
                    
                    case 1491645421:
                    {
                        return this.activities = ((global::evtedor.modules.ActivitiesModule) (value) );
                    }
                    
                    
                    case 1151917883:
                    {
                        return this.storage = ((global::evtedor.core.DataStorage) (value) );
                    }
                    
                    
                    case 1114002190:
                    {
                        return this.defs = ((global::evtedor.core.DefStorage) (value) );
                    }
                    
                    
                    case 376065817:
                    {
                        return this.events = ((global::haxe.ds.StringMap) (value) );
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Reading activityUpdated returns a bound closure. Every other field returns its current
        /// reference.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 376065817:
                    {
                        return this.events;
                    }
                    
                    
                    case 495494188:
                    {
                        return new global::haxe.lang.Closure(this, "activityUpdated", 495494188);
                    }
                    
                    
                    case 934865761:
                    {
                        return this.player;
                    }
                    
                    
                    case 1109859047:
                    {
                        return this.restrictions;
                    }
                    
                    
                    case 1114002190:
                    {
                        return this.defs;
                    }
                    
                    
                    case 1151917883:
                    {
                        return this.storage;
                    }
                    
                    
                    case 1491645421:
                    {
                        return this.activities;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// The activity id is converted to a string and the time to a double before dispatch.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 495494188:
                    {
                        this.activityUpdated(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
                        break;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                    
                }
                
                return default(object);
            }
        }
        
        
        /// <summary>
        /// These names match the fields handled in setField and getField. A new field must be added
        /// to all three.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("player");
                baseArr.push("restrictions");
                baseArr.push("activities");
                baseArr.push("storage");
                baseArr.push("defs");
                baseArr.push("events");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
    
}
