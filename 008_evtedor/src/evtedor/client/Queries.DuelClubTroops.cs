/*
 * Answers queries about activities, story missions, the duel club mini game, competitions, troop
 * templates and units, mostly by forwarding to modules reached through this.context. Activities,
 * events and competitions are found through private helpers that first look in a module's
 * StringMap cache and, on a miss, check the id against defs, construct the object and store it, so
 * later calls get the same instance. Activity timing data comes from stored data when present and
 * is otherwise built from the activity def. canDuelClubCompete links these helpers: it reads the
 * mini-game storage, checks the stage, then checks the period of the linked event.
 */
using evtedor.modules.player;

namespace evtedor.client {
    public partial class Queries {
        /// <summary>
        /// Throws if activityId is neither cached nor present under defs.activities, because
        /// resolveActivity throws before ActivityTools is reached.
        /// </summary>
        public virtual double getActivityCurrentPeriodRemainingTime(string activityId, double time) {
            return ActivityTools.getCurrentPeriodRemainingTime(resolveActivityData(resolveActivity(this.context.modules.activities, activityId)), time);
        }

        /// <summary>
        /// A cell id with no def under globalMap.cells throws a wrapped exception instead of
        /// returning false.
        /// </summary>
        public virtual bool checkStoryMission(string cellId) {
            object cellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
            if (cellDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1007: characters 19-67)");
            }
            return this.context.modules.missions.checkStoryMission(CastTools.as_GlobalMapCellStoryDef(cellDef));
        }

        public virtual int getDuelEnergyAmount(double time, string gameId) {
            return this.context.modules.miniGames.duelClub.getEnergyAmount(time, gameId);
        }

        public virtual string getDuelClubMapId(string gameId) {
            return this.context.modules.miniGames.duelClub.getDuelClubMapId(gameId);
        }

        public virtual object getOwnDuelClubBase(string gameId) {
            return this.context.modules.miniGames.duelClub.getOwnDuelClubBase(gameId);
        }

        public virtual object getBaseDefForCurrentUserLevel(string gameId, string mapId) {
            return this.context.modules.miniGames.duelClub.getBaseDefForCurrentUserLevel(gameId, mapId);
        }

        /// <summary>
        /// The stage is returned boxed as an int, or as null when the module reports none, so
        /// callers can tell "no stage" apart from stage 0.
        /// </summary>
        public virtual object getDuelClubStage(string gameId, double time) {
            object stage = this.context.modules.miniGames.duelClub.getStage(gameId, time);
            return stage != null ? (object)haxe.lang.Runtime.toInt(stage) : null;
        }

        /// <summary>
        /// Same null handling as getDuelClubStage, but the value is converted to a double.
        /// </summary>
        public virtual object getDuelClubStageRemainingTime(string gameId, double time) {
            object remainingTime = this.context.modules.miniGames.duelClub.getStageRemainingTime(gameId, time);
            return remainingTime != null ? (object)haxe.lang.Runtime.toDouble(remainingTime) : null;
        }

        /// <summary>
        /// The module takes modifierId before gameId, the reverse of this method's parameters. Its
        /// string result is parsed with Std.parseInt, so the caller gets a boxed int, or null when
        /// the text is not a number.
        /// </summary>
        public virtual object findDuelClubActivatedModifierSlot(string gameId, string modifierId) {
            return ((object)(haxe.root.Std.parseInt(this.context.modules.miniGames.duelClub.findActivatedModifierSlot(modifierId, gameId))));
        }

        public virtual object findDuelClubCurrentModifierSlot(string gameId, string modifierId) {
            return ((object)(haxe.root.Std.parseInt(this.context.modules.miniGames.duelClub.findCurrentModifierSlot(modifierId, gameId))));
        }

        /// <summary>
        /// The int slot is turned into a string key for the state lookup, while the remove-cost
        /// methods below pass the slot as an int.
        /// </summary>
        public virtual string getDuelClubActivatedModifierState(string gameId, int slotId) {
            return haxe.root.Std.@string(this.context.modules.miniGames.duelClub.getActivatedModifierState(gameId, haxe.root.Std.@string(slotId)));
        }

        public virtual string getDuelClubCurrentModifierState(string gameId, int slotId) {
            return haxe.root.Std.@string(this.context.modules.miniGames.duelClub.getCurrentModifierState(gameId, haxe.root.Std.@string(slotId)));
        }

        public virtual int getDuelClubActivatedModifierRemoveCost(string gameId, int slotId) {
            return this.context.modules.miniGames.duelClub.getActivatedModifierRemoveCost(gameId, slotId);
        }

        public virtual int getDuelClubCurrentModifierRemoveCost(string gameId, int slotId) {
            return this.context.modules.miniGames.duelClub.getCurrentModifierRemoveCost(gameId, slotId);
        }

        public virtual int getDuelClubTotalAttackCost(string gameId, string attackId) {
            return this.context.modules.miniGames.duelClub.getAttackTotalCost(gameId, attackId);
        }

        /// <summary>
        /// Both energy checks take the time because the energy amount depends on it, as
        /// getDuelEnergyAmount also shows.
        /// </summary>
        public virtual bool isEnoughDuelClubEnergy(int amount, double time, string gameId) {
            return this.context.modules.miniGames.duelClub.isEnoughEnergy(amount, time, gameId);
        }

        public virtual int getDuelClubEnergyCost(int amount, double time, string gameId) {
            return this.context.modules.miniGames.duelClub.getEnergyCost(amount, time, gameId);
        }

        /// <summary>
        /// Returns false when there is no own base or it has no passed modifiers, and true when the
        /// stage is 1. Otherwise it returns true only if the linked event is in its Calculating
        /// period. Example: own base with two passed modifiers, stage 2, event at stage index 2 of
        /// 4 gives Calculating, so the result is true.
        /// </summary>
        public virtual bool canDuelClubCompete(string gameId, double time) {
            evtedor.modules.duelClub.DuelClubModule duelClub = this.context.modules.miniGames.duelClub;
            // A missing duelClub section throws, while a missing ownBase inside it only makes the
            // result false.
            object duelClubData = resolveMiniGameSection(duelClub, gameId, "duelClub", 384931726);
            if (duelClubData == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
            }
            object ownBase = haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true);
            // Reflect.fields counts the keys of the passedModifiers object; zero keys means the
            // player cannot compete yet.
            if (ownBase == null || haxe.root.Reflect.fields(haxe.lang.Runtime.getField(ownBase, "passedModifiers", 1056649132, true)).length <= 0) {
                return false;
            }
            object stage = duelClub.getStage(gameId, time);
            // Stage 1 returns early, before any event is looked up, so a missing common section or
            // undefined event cannot throw in that case.
            if (stage != null && haxe.lang.Runtime.toInt(stage) == 1) {
                return true;
            }
            evtedor.modules.EventsModule events = duelClub.context.modules.events;
            // The common section of the same mini game supplies the eventId used to find the event
            // whose period decides the remaining case.
            object commonData = resolveMiniGameSection(duelClub, gameId, "common", 1194226987);
            if (commonData == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:25: characters 16-73)");
            }
            string eventId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(commonData, "eventId", 110805653, true));
            evtedor.modules.Event duelEvent = resolveEvent(events, eventId);
            return resolveEventPeriod(duelEvent, time) == evtedor.modules.EventPeriod.Calculating;
        }

        public virtual object getNextDuelEnergyUpdateTime(string gameId, double time) {
            return this.context.modules.miniGames.duelClub.getNextEnergyUpdateTime(gameId, time);
        }

        /// <summary>
        /// Throws for a competition id that is not under defs.competitions.
        /// </summary>
        public virtual bool canCollectCompetitionStatue(string competitionId, double time) {
            return resolveCompetition(this.context.modules.competitions, competitionId).canCollectStatue(time);
        }

        public virtual bool isTroopsTemplatesAvailable() {
            return this.context.modules.troopsTemplates.isTroopsTemplatesAvailable();
        }

        public virtual bool isTroopTemplateSlotAvailable(string slotId) {
            return this.context.modules.troopsTemplates.isSlotAvailable(slotId);
        }

        public virtual int getTroopTemplateAvailableSlotsCount() {
            return this.context.modules.troopsTemplates.getAvailableSlotsCount();
        }

        public virtual int getTroopTemplateAvailableSlotsCountByHeadquarterLevel(int headquarterLevel) {
            return this.context.modules.troopsTemplates.getAvailableSlotsCountByHeadquarterLevel(headquarterLevel);
        }

        public virtual bool canStrengthenSquad(int squadId, string unitDefId) {
            return this.context.modules.units.canStrengthenSquad(squadId, unitDefId);
        }

        public virtual bool isGroundAvailableForTraining(int groundId) {
            return this.context.modules.units.isGroundIdAvailableForTraining(groundId);
        }

        /// <summary>
        /// A new TroopBuffer wraps the given buffer on each call; nothing is cached.
        /// </summary>
        public virtual bool isTroopStaffed(object buffer) {
            return new TroopBuffer(((object)(buffer))).get_isStaffed();
        }

        /// <summary>
        /// Walks storage data self.miniGames[gameId][section]. A missing level at any step gives
        /// null instead of throwing, and each caller decides what null means. The field name is
        /// passed together with its hash for getField, and the two must match.
        /// </summary>
        private static object resolveMiniGameSection(evtedor.modules.duelClub.DuelClubModule duelClub, string gameId, string section, int sectionHash) {
            object self = haxe.lang.Runtime.getField(duelClub.context.storage.data, "self", 1280347020, true);
            object miniGames = self != null ? haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
            object game = miniGames != null ? haxe.root.Reflect.@field(miniGames, gameId) : null;
            return game != null ? haxe.lang.Runtime.getField(game, section, sectionHash, true) : null;
        }

        /// <summary>
        /// Returns the cached Activity when one exists. Otherwise it requires the id to be a field
        /// of defs.activities, then builds the activity from the module's defs, storage and
        /// scheduler and caches it, so one id maps to one instance.
        /// </summary>
        private static evtedor.modules.Activity resolveActivity(evtedor.modules.ActivitiesModule activities, string activityId) {
            haxe.ds.StringMap cache = activities.activities;
            if (cache.exists(activityId)) {
                return (evtedor.modules.Activity)cache.@get(activityId);
            }
            if (!haxe.root.Reflect.hasField(activities.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId)) {
                throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
            }
            evtedor.modules.Activity activity = new evtedor.modules.Activity(activities, activityId, activities.defs, activities.storage, activities.scheduler);
            cache.@set(activityId, activity);
            return activity;
        }

        /// <summary>
        /// Stored data under self.activities[activityId] takes priority; only when it is missing is
        /// the data built from the def.
        /// </summary>
        private static object resolveActivityData(evtedor.modules.Activity activity) {
            object self = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
            object activitiesData = self != null ? haxe.lang.Runtime.getField(self, "activities", 1491645421, true) : null;
            object activityData = activitiesData != null ? haxe.root.Reflect.@field(activitiesData, activity.activityId) : null;
            if (activityData != null) {
                return activityData;
            }
            object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
            if (activityDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
            }
            object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
            double startTime = 0d;
            // The def's startType is an object whose first field name picks the kind. "scheduled"
            // asks the scheduler for the start time, "single" reads startTime from the nested
            // single object, and any other kind throws "invalid choice".
            switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
            case "scheduled":
                startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                break;
            case "single":
                startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
                break;
            default:
                throw haxe.lang.HaxeException.wrap("invalid choice");
            }
            haxe.root.Array stageDurations = (haxe.root.Array)haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true);
            // The built object carries only stageDurations and startTime; resolveStageCount reads
            // stageDurations from it the same way it reads stored data.
            return new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
        }

        /// <summary>
        /// The stage count is the length of stageDurations; data without that array is not guarded
        /// against here.
        /// </summary>
        private static int resolveStageCount(object activityData) {
            return ((haxe.root.Array)haxe.lang.Runtime.getField(activityData, "stageDurations", 957253633, true)).length;
        }

        /// <summary>
        /// Same cache-then-create pattern as resolveActivity, keyed by event id and checked against
        /// defs.events.
        /// </summary>
        private static evtedor.modules.Event resolveEvent(evtedor.modules.EventsModule events, string eventId) {
            haxe.ds.StringMap cache = events.events;
            if (cache.exists(eventId)) {
                return (evtedor.modules.Event)cache.@get(eventId);
            }
            if (!haxe.root.Reflect.hasField(events.defs._get(new haxe.root.Array(new object[]{"events"})), eventId)) {
                throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create event: Undefined event id \"", eventId), "\""));
            }
            evtedor.modules.Event gameEvent = new evtedor.modules.Event(eventId, events.defs, events.storage, events.activities, events.restrictions, events.player);
            cache.@set(eventId, gameEvent);
            return gameEvent;
        }

        /// <summary>
        /// Finds the activity that times an event and returns its data through resolveActivityData.
        /// </summary>
        private static object resolveEventActivityData(evtedor.modules.Event gameEvent) {
            evtedor.modules.ActivitiesModule activities = gameEvent.activities;
            object self = haxe.lang.Runtime.getField(gameEvent.storage.data, "self", 1280347020, true);
            object eventsData = self != null ? haxe.lang.Runtime.getField(self, "events", 376065817, true) : null;
            object eventData = eventsData != null ? haxe.root.Reflect.@field(eventsData, gameEvent.eventId) : null;
            object startData = eventData != null ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null;
            object eventDef = gameEvent.defs._get(new haxe.root.Array(new object[]{"events", gameEvent.eventId}));
            if (eventDef == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }
            // When stored event data has startData, the activityId comes from
            // startData.parameters; otherwise it comes from the event def. Example: an event
            // started with parameters {activityId: "a1"} uses "a1" even if its def names a
            // different activity.
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(startData != null ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef, "activityId", 1492434826, true));
            return resolveActivityData(resolveActivity(activities, activityId));
        }

        /// <summary>
        /// Checks run in order: Expected, then Passed, then the current stage index. With N stages,
        /// index N-2 is Calculating, index N-1 is Rewarding and earlier indexes are Active.
        /// Example: N = 4 gives 0–1 Active, 2 Calculating, 3 Rewarding.
        /// </summary>
        private static evtedor.modules.EventPeriod resolveEventPeriod(evtedor.modules.Event gameEvent, double time) {
            if (ActivityTools.isExpected(resolveEventActivityData(gameEvent), time)) {
                return evtedor.modules.EventPeriod.Expected;
            }
            if (ActivityTools.isPassed(resolveEventActivityData(gameEvent), time)) {
                return evtedor.modules.EventPeriod.Passed;
            }
            object stageIndex = ActivityTools.getStageIndex(resolveEventActivityData(gameEvent), time);
            // An event that is neither expected nor passed must have a stage index; null throws.
            if (stageIndex == null) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:184: characters 26-52)");
            }
            int stage = haxe.lang.Runtime.toInt(stageIndex);
            // With a single stage N-2 is -1, which never matches, so index 0 falls through to
            // Rewarding; with two stages index 0 is Calculating.
            if (stage == resolveStageCount(resolveEventActivityData(gameEvent)) - 2) {
                return evtedor.modules.EventPeriod.Calculating;
            }
            return stage == resolveStageCount(resolveEventActivityData(gameEvent)) - 1 ? evtedor.modules.EventPeriod.Rewarding : evtedor.modules.EventPeriod.Active;
        }

        /// <summary>
        /// Same cache-then-create pattern. A new competition gets storage, defs, the condition
        /// processor and the player, statues, events, mini-game and chest modules from the shared
        /// context.
        /// </summary>
        private static evtedor.modules.CompetitionModule resolveCompetition(evtedor.modules.CompetitionsModule competitions, string competitionId) {
            haxe.ds.StringMap cache = competitions.competitions;
            if (cache.exists(competitionId)) {
                return (evtedor.modules.CompetitionModule)cache.@get(competitionId);
            }
            if (!haxe.root.Reflect.hasField(competitions.context.defs._get(new haxe.root.Array(new object[]{"competitions"})), competitionId)) {
                throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can't create competition: Undefined competition id \"", competitionId), "\""));
            }
            evtedor.modules.CompetitionModule competition = new evtedor.modules.CompetitionModule(competitionId, competitions.context.storage, competitions.context.defs, competitions.conditionProcessor, competitions.context.modules.player, competitions.context.modules.statuesModule, competitions.context.modules.events, competitions.context.modules.miniGames, competitions.context.modules.chests);
            cache.@set(competitionId, competition);
            return competition;
        }
    }
}
