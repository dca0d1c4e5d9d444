/*
 * Runs one competition that is tied to an event. It reads the competition's definition from defs
 * and keeps a per-run record under self.competitions.<competitionId> in storage.
 * processCompetition is the per-tick entry point. It uses getActiveCompetitionDef to check that
 * the event has started and its activity is active, and returns once time reaches the finish of
 * the activity's stage at index stageDurations.length - 2. Otherwise it calls update, which opens
 * a new run when the event id or start time changed, and then lets the condition processor adjust
 * the event's score. The reward helpers pick a level tier from the player level recorded when the
 * event started, and the statue methods let a stored statue be placed once before it expires.
 */
using System;
using haxe.root;

namespace evtedor.modules {
	public partial class CompetitionModule : haxe.lang.HxObject {
		
        /// <summary>
        /// Creates an instance with no fields set; every dependency stays null until assigned, for
        /// instance through __hx_setField.
        /// </summary>
        public CompetitionModule(haxe.lang.EmptyObject empty){
        }


        /// <summary>
        /// All setup happens in the static initializer below.
        /// </summary>
        public CompetitionModule(string competitionId, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.ConditionProcessor conditionProcessor, evtedor.modules.PlayerModule player, evtedor.modules.statues.StatuesModule statues, evtedor.modules.EventsModule eventsModule, evtedor.modules.MiniGamesModule miniGames, evtedor.modules.chests.ChestsModule chests){
            evtedor.modules.CompetitionModule.__hx_ctor_rambo_modules_CompetitionModule(this, competitionId, storage, defs, conditionProcessor, player, statues, eventsModule, miniGames, chests);
        }


        /// <summary>
        /// Stores each dependency as given, with no null checks. The methods below dereference
        /// storage, defs, eventsModule and player without testing them, and use statues, miniGames
        /// and chests on the paths that need them.
        /// </summary>
        protected static void __hx_ctor_rambo_modules_CompetitionModule(evtedor.modules.CompetitionModule __hx_this, string competitionId, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.ConditionProcessor conditionProcessor, evtedor.modules.PlayerModule player, evtedor.modules.statues.StatuesModule statues, evtedor.modules.EventsModule eventsModule, evtedor.modules.MiniGamesModule miniGames, evtedor.modules.chests.ChestsModule chests){
            __hx_this.competitionId = competitionId;
            __hx_this.storage = storage;
            __hx_this.defs = defs;
            __hx_this.conditionProcessor = conditionProcessor;
            __hx_this.player = player;
            __hx_this.statues = statues;
            __hx_this.eventsModule = eventsModule;
            __hx_this.miniGames = miniGames;
            __hx_this.chests = chests;
        }


        /// <summary>
        /// Key of this competition both in defs (competitions.&lt;id&gt;) and in storage
        /// (self.competitions.&lt;id&gt;); update also combines it with the start time to build the
        /// mini game id.
        /// </summary>
        public string competitionId;
        
        /// <summary>
        /// Player state read through storage.data and changed by path with _set and _delete; the
        /// run record with its statue and the mini game data under self.miniGames live here.
        /// </summary>
        public evtedor.core.DataStorage storage;
        
        /// <summary>
        /// Definitions read by path; competitions.&lt;competitionId&gt; must exist, otherwise
        /// getActiveCompetitionDef and getLevelBasedRewards throw.
        /// </summary>
        public evtedor.core.DefStorage defs;
        
        /// <summary>
        /// Evaluates the def's condition in processCompetition and reports through a callback that
        /// may change the score.
        /// </summary>
        public evtedor.modules.ConditionProcessor conditionProcessor;
        
        /// <summary>
        /// Supplies the current level when the event's startData holds no playerLevel.
        /// </summary>
        public evtedor.modules.PlayerModule player;
        
        /// <summary>
        /// Receives the statue placed by collectStatue.
        /// </summary>
        public evtedor.modules.statues.StatuesModule statues;
        
        /// <summary>
        /// Resolves an event by id; the event's own storage holds startData and the score under
        /// self.events.&lt;eventId&gt;.
        /// </summary>
        public evtedor.modules.EventsModule eventsModule;
        
        /// <summary>
        /// Builds the mini game data written when a new run starts.
        /// </summary>
        public evtedor.modules.MiniGamesModule miniGames;
        
        /// <summary>
        /// Its urns are reset by flushChestUrns, one call per chest type.
        /// </summary>
        public evtedor.modules.chests.ChestsModule chests;
        
        /// <summary>
        /// Resets the urns of every chest type named in any tier of the def, each type once. The
        /// first pass collects the keys of each reward's chests object across all levelBasedRewards
        /// tiers, in first-seen order. The second pass calls resetUrns for each collected type.
        /// Example: tiers whose rewards hold chests {a, b} and {b, c} give the list a, b, c and
        /// three resets. A def with no chest rewards resets nothing.
        /// </summary>
        public virtual void flushChestUrns(object def){
            haxe.root.Array<string> chestTypes = new haxe.root.Array<string>(new string[]{});
            {
                haxe.root.Array<object> _g = ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(def, "levelBasedRewards", 1871059669, true)) );
                int _g1 = 0;
                while (( _g1 < _g.length )) {
                    object levelBasedReward = _g.__get(_g1);
                    _g1 = ( _g1 + 1 );
                    haxe.root.Array<object> _g11 = ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(levelBasedReward, "rewards", 733865508, true)) );
                    int _g2 = 0;
                    while (( _g2 < _g11.length )) {
                        object reward = _g11.__get(_g2);
                        _g2 = ( _g2 + 1 );
                        // This local is the reward's object whose keys are chest types; rewards
                        // without it are skipped. The field of the same name is reached below as
                        // this.chests.
                        object chests = haxe.lang.Runtime.getField(reward, "chests", 974865042, true);
                        if (( chests != null )) {
                            int _g3 = 0;
                            haxe.root.Array<object> _g4 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chests);
                            while (( _g3 < _g4.length )) {
                                string chestType = haxe.lang.Runtime.toString(_g4.__get(_g3));
                                _g3 = ( _g3 + 1 );
                                // indexOf keeps the list free of duplicates, so a type named by
                                // several rewards or tiers is reset only once.
                                if (( chestTypes.indexOf(chestType, default(object)) < 0 )) {
                                    chestTypes.push(chestType);
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
            {
                haxe.root.Array<string> _g5 = chestTypes;
                int _g6 = 0;
                haxe.root.Array<string> _g7 = _g5;
                while (( _g6 < _g7.length )) {
                    string t = _g7.__get(_g6);
                    _g6 = ( _g6 + 1 );
                    // Resets run only after all types are gathered, in the order the types first
                    // appear in the def.
                    this.chests.resetUrns(t);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Places the run's statue at x, y through the statues module and then removes it from the
        /// run record. The guard throws unless canCollectStatue holds at time. Adding happens
        /// before deleting: if addStatue throws, the statue stays in storage and can be tried
        /// again. After a success, the delete makes canCollectStatue false, so a second call
        /// throws.
        /// </summary>
        public virtual void collectStatue(int x, int y, double time){
            if (!(this.canCollectStatue(time))) {
                throw haxe.lang.HaxeException.wrap("Can\'t collect statue");
            }
            
            object self = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object competitions = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "competitions", 1796990164, true) : null );
            object competition = ( ( competitions != null ) ? haxe.root.Reflect.field(competitions, this.competitionId) : null );
            object statue = ( ( competition != null ) ? haxe.lang.Runtime.getField(competition, "statue", 100394788, true) : null );
            if (( statue == null )) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:186: characters 22-81)");
            }
            
            this.statues.addStatue(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(statue, "id", 23515, true)), time, x, y);
            // Deletes by path down to the statue key only; the event id, start time and game id of
            // the run stay in the record.
            this.storage._delete(new haxe.root.Array<object>(new object[]{"self", "competitions", this.competitionId, "statue"}));
        }
        
        
        /// <summary>
        /// Returns the competition's tiers from defs in the order the comparator below gives, and
        /// throws if the def has no levelBasedRewards. It sorts a list of indices and copies the
        /// tiers into a new array in that index order, so the array held in defs keeps its own
        /// order. getCurrentLevelRewardSet scans the result from its end.
        /// </summary>
        public virtual haxe.root.Array<object> getLevelBasedRewards(){
            haxe.root.Array<object> levelBasedRewards = ((haxe.root.Array<object>) (this.defs._get(new haxe.root.Array<object>(new object[]{"competitions", this.competitionId, "levelBasedRewards"}))) );
            if (( levelBasedRewards == null )) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:204: characters 31-93)");
            }
            
            // The comparator is built over the tiers array and is applied to the index list, not
            // to the tiers themselves.
            haxe.lang.Function compare = new evtedor.modules.CompetitionModule_getLevelBasedRewards_206__Fun(levelBasedRewards);
            haxe.root.Array<object> order = new haxe.root.Array<object>(new object[]{});
            int i = 0;
            while (( i < levelBasedRewards.length )) {
                // Index list 0..n-1; with three tiers it is [0, 1, 2] before sorting.
                order.push(i++);
            }
            
            order.sort(compare);
            haxe.root.Array<object> sorted = new haxe.root.Array<object>(new object[]{});
            int j = 0;
            while (( j < levelBasedRewards.length )) {
                // Maps each sorted index back to its tier; with order [2, 0, 1] the result holds
                // tiers 2, 0 and 1 in that order.
                sorted.push(levelBasedRewards.__get(haxe.lang.Runtime.toInt(order.__get(j++))));
            }
            
            return sorted;
        }
        
        
        /// <summary>
        /// Picks the reward tier for the player's level in the current run, or returns null when
        /// that level is -1. The event is the one named in the run record, or the def's eventId
        /// before any run exists; the def's eventId must exist either way, or this throws. The
        /// level is the playerLevel stored in that event's startData and falls back to the player's
        /// current level. So while startData holds a level, a level-up during the event does not
        /// move the player to another tier.
        /// </summary>
        public virtual object getCurrentLevelRewardSet(){
            object self = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object competitions = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "competitions", 1796990164, true) : null );
            object competition = ( ( competitions != null ) ? haxe.root.Reflect.field(competitions, this.competitionId) : null );
            string activeEventId = ( ( competition != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(competition, "eventId", 110805653, true)) : default(string) );
            string competitionEventId = haxe.lang.Runtime.toString(this.defs._get(new haxe.root.Array<object>(new object[]{"competitions", this.competitionId, "eventId"})));
            if (( competitionEventId == null )) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:46: characters 17-69)");
            }
            
            // A stored run's own event id takes precedence over the def's.
            string eventId = ( (( activeEventId != null )) ? activeEventId : competitionEventId );
            evtedor.modules.Event @event = this.eventsModule.getEvent(eventId);
            object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object events = ( ( eventSelf != null ) ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null );
            object eventData = ( ( events != null ) ? haxe.root.Reflect.field(events, @event.eventId) : null );
            object startData = ( ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null );
            object startLevel = ( ( startData != null ) ? ((object) (haxe.lang.Runtime.getField_f(startData, "playerLevel", 2034350691, true)) ) : null );
            int currentLevel = this.player.getCurrentLevel();
            int playerLevel = ( ( startLevel != null ) ? haxe.lang.Runtime.toInt(startLevel) : currentLevel );
            // A level of -1 yields no tier; getCurrentLevelRewards then returns an empty list.
            if (( playerLevel == -1 )) {
                return default(object);
            }
            
            haxe.root.Array<object> levelBasedRewards = this.getLevelBasedRewards();
            int _g = 0;
            // Scans from the last tier backward and returns the first whose minLevel is at most
            // the level. Example: with tiers of minLevel 1, 10, 20 and level 12, index 2 fails (20
            // > 12) and index 1 matches and is returned.
            while (( _g < levelBasedRewards.length )) {
                int i = _g++;
                if (( ((double) (((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(levelBasedRewards.__get(( ( ( levelBasedRewards.length - 1 ) ) - i ))
                , "minLevel", 1771733650, true)) ))) ) <= playerLevel )) {
                    return levelBasedRewards.__get(( ( ( levelBasedRewards.length - 1 ) ) - i ));
                }
                
            }
            
            // No tier matched, as with level 0 against minLevels 1, 10, 20; the first tier is
            // returned rather than null.
            return levelBasedRewards.__get(0);
        }
        
        
        /// <summary>
        /// Rewards of the current tier, or an empty array when getCurrentLevelRewardSet returns
        /// null.
        /// </summary>
        public virtual haxe.root.Array<object> getCurrentLevelRewards(){
            object rewardSet = this.getCurrentLevelRewardSet();
            if (( rewardSet != null )) {
                return ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(rewardSet, "rewards", 733865508, true)) );
            }
            
            return new haxe.root.Array<object>(new object[]{});
        }
        
        
        /// <summary>
        /// The competition's def while its event runs: the event has started (its state holds
        /// startData) and the event's activity is active at time. Null otherwise.
        /// </summary>
        public virtual object getActiveCompetitionDef(double time){
            // A missing competition def throws; null is returned only for an event that has not
            // started or an activity that is not active.
            object def = this.defs._get(new haxe.root.Array<object>(new object[]{"competitions", this.competitionId}));
            if (( def == null )) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:46: characters 17-69)");
            }
            
            object self = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            evtedor.modules.Event @event = this.eventsModule.getEvent(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(def, "eventId", 110805653, true)));
            // Start state is looked up under self.events at the resolved event's id, and every
            // step of the chain tolerates a missing level.
            object events = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "events", 376065817, true) : null );
            object eventData = ( ( events != null ) ? haxe.root.Reflect.field(events, @event.eventId) : null );
            object startData = ( ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null );
            if (( startData == null )) {
                return default(object);
            }
            
            // Only the activity chosen when the event started is checked; its config and time
            // decide the result through ActivityTools.isActive.
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true), "activityId", 1492434826, true));
            return ( evtedor.ActivityTools.isActive(@event.activities.getActivity(activityId).getConfig(), time) ? def : default(object) );
        }
        
        
        /// <summary>
        /// Starts the competition's run when its event has started a run this competition has not
        /// seen: the urns of its reward chests are reset when the def asks so, the def's mini game
        /// gets its data under self.miniGames.&lt;gameId&gt;, and self.competitions.&lt;id&gt; is
        /// written anew with the event, its start time and no reward collected. The same run
        /// changes nothing.
        /// </summary>
        public virtual void update(double time){
            // Nothing happens outside an active run. The chained reads below go straight to the
            // startData that getActiveCompetitionDef found.
            object def = this.getActiveCompetitionDef(time);
            if (( def == null )) {
                return;
            }
            
            string eventId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(def, "eventId", 110805653, true));
            evtedor.modules.Event @event = this.eventsModule.getEvent(eventId);
            object eventData = haxe.root.Reflect.field(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true), "events", 376065817, true), eventId);
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true), "parameters", 1367260842, true), "activityId", 1492434826, true));
            // A run is identified by the start time from the activity's config, so a restarted
            // event with the same id still counts as a new run.
            double eventStartTime = evtedor.ActivityTools.getStartTime(@event.activities.getActivity(activityId).getConfig());
            object competitions = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true), "competitions", 1796990164, true);
            object competition = ( ( competitions != null ) ? haxe.root.Reflect.field(competitions, this.competitionId) : null );
            // Both the event id and the start time must match the stored record, and a missing
            // record counts as a new run. The start time is compared with == on doubles, so it
            // must equal the value the previous update stored.
            bool isIdentical = ( ( competition != null ) && ( haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(competition, "eventId", 110805653, true)) == eventId ) && ( haxe.lang.Runtime.getField_f(competition, "eventStartTime", 246778389, true) == eventStartTime ) );
            if (isIdentical) {
                return;
            }
            
            // Urns are flushed only on a new run and only when the def asks, before the record is
            // rewritten.
            if (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(def, "flushUrnsOnStart", 1674405533, true))) {
                this.flushChestUrns(def);
            }
            
            string gameId = default(string);
            object gameDefId = haxe.lang.Runtime.getField(def, "gameId", 1358533741, true);
            if (( gameDefId != null )) {
                // The id is built from the competition id and this run's start time; the game data
                // is stored under it and the id goes into the run record. Without a gameId in the
                // def, the record's game id stays null.
                gameId = new evtedor.modules.CompetitionMiniGameIdCreator(this.competitionId, eventStartTime).createId();
                this.storage._set(new haxe.root.Array<object>(new object[]{"self", "miniGames", gameId}), this.miniGames.createGameData(haxe.lang.Runtime.toString(gameDefId), eventId, gameId));
            }
            
            // The whole record is replaced, so a statue left from an earlier run is dropped and
            // canCollectStatue returns false until a statue is stored again.
            this.storage._set(new haxe.root.Array<object>(new object[]{"self", "competitions", this.competitionId}), new haxe.lang.DynamicObject(new int[]{110805653, 1358533741, 1987884591}, new object[]{eventId, gameId, false}, new int[]{246778389}, new double[]{eventStartTime}));
        }
        
        
        /// <summary>
        /// Per-tick step for one competition. It returns without change when no run is active, or
        /// when time has reached the finish of the activity's stage at stageDurations.length - 2.
        /// Otherwise it calls update so a new run gets its record first. It then evaluates the
        /// def's condition and writes the score and scoreChangeTime to the event's storage only
        /// when the callback changed the score.
        /// </summary>
        public virtual void processCompetition(double time){
            object self = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object competitions = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "competitions", 1796990164, true) : null );
            object competition = ( ( competitions != null ) ? haxe.root.Reflect.field(competitions, this.competitionId) : null );
            string activeEventId = ( ( competition != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(competition, "eventId", 110805653, true)) : default(string) );
            // The def's eventId is required even when a run record supplies the event id; a
            // missing one throws before anything else.
            string competitionEventId = haxe.lang.Runtime.toString(this.defs._get(new haxe.root.Array<object>(new object[]{"competitions", this.competitionId, "eventId"})));
            if (( competitionEventId == null )) {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:46: characters 17-69)");
            }
            
            string eventId = ( (( activeEventId != null )) ? activeEventId : competitionEventId );
            evtedor.modules.Event @event = this.eventsModule.getEvent(eventId);
            object active = this.getActiveCompetitionDef(time);
            bool competitionOver = false;
            if (( active != null )) {
                evtedor.modules.ActivitiesModule activities = @event.activities;
                object eventSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
                object events = ( ( eventSelf != null ) ? haxe.lang.Runtime.getField(eventSelf, "events", 376065817, true) : null );
                object eventData = ( ( events != null ) ? haxe.root.Reflect.field(events, @event.eventId) : null );
                object startData = ( ( eventData != null ) ? haxe.lang.Runtime.getField(eventData, "startData", 2069286828, true) : null );
                object eventDef = @event.defs._get(new haxe.root.Array<object>(new object[]{"events", @event.eventId}));
                if (( eventDef == null )) {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                }
                
                // The activity id comes from the event's startData parameters, or from the event
                // def when no startData is stored.
                string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(( ( startData != null ) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef ), "activityId", 1492434826, true));
                evtedor.modules.Activity activity = null;
                // Takes the activity from the activities module's cache, or creates and caches it
                // there; an id absent from defs activities throws.
                if (((haxe.ds.StringMap) (((object) (activities.activities) ))).exists(activityId)) {
                    activity = ((evtedor.modules.Activity) (((haxe.ds.StringMap) (((object) (activities.activities) ))).get(activityId)) );
                }
                else {
                    if (!haxe.root.Reflect.hasField(activities.defs._get(new haxe.root.Array<object>(new object[]{"activities"})), activityId)) {
                        throw haxe.lang.HaxeException.wrap(( ( "Can\'t create activity: Undefined activity id \"" + activityId ) + "\"" ));
                    }
                    
                    activity = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (activities) ), activityId, activities.defs, activities.storage, activities.scheduler);
                    ((haxe.ds.StringMap) (((object) (activities.activities) ))).set(activityId, activity);
                }
                
                object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
                object activitiesData = ( ( activitySelf != null ) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null );
                object activityData = ( ( activitiesData != null ) ? haxe.root.Reflect.field(activitiesData, activity.activityId) : null );
                // Without stored activity state, a timing record is built from the def:
                // stageDurations from the def and a start time chosen by the first field name of
                // startType. It serves only this check and is not written to storage.
                if (( activityData == null )) {
                    object activityDef = activity.defs._get(new haxe.root.Array<object>(new object[]{"activities", activity.activityId}));
                    if (( activityDef == null )) {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                    }
                    
                    object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                    double startTime = 0d;
                    // scheduled asks the scheduler for the activity's start; single takes the
                    // fixed startTime inside it; any other name throws.
                    switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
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
                    
                    activityData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
                }
                
                // Example: stageDurations of length 4 gives lastStage 2, and the competition is
                // over once time reaches the finish time ActivityTools computes for that stage.
                int lastStage = ( ((int) (haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(activityData, "stageDurations", 957253633, true), "length", 520590566, true)) ) - 2 );
                competitionOver = ( time >= evtedor.ActivityTools.getStageFinishTime(activityData, lastStage) );
            }
            else {
                // No active def means there is no run to score.
                competitionOver = true;
            }
            
            if (competitionOver) {
                return;
            }
            
            // update runs before scoring, so a newly started run gets its record, its urn reset
            // and its mini game data first.
            this.update(time);
            object scoreSelf = haxe.lang.Runtime.getField(@event.storage.data, "self", 1280347020, true);
            object scoreEvents = ( ( scoreSelf != null ) ? haxe.lang.Runtime.getField(scoreSelf, "events", 376065817, true) : null );
            object scoreEventData = ( ( scoreEvents != null ) ? haxe.root.Reflect.field(scoreEvents, @event.eventId) : null );
            object initialScore = ( ( scoreEventData != null ) ? ((object) (haxe.lang.Runtime.getField_f(scoreEventData, "score", 2027516754, true)) ) : null );
            // The score starts from the event's stored score, or 0 when none is stored.
            int score = ( ( initialScore != null ) ? haxe.lang.Runtime.toInt(initialScore) : 0 );
            // A one-element array lets the callback change the score; newScore[0] is read back
            // after processCondition.
            int[] newScore = new int[]{score};
            this.conditionProcessor.processCondition(haxe.lang.Runtime.getField(active, "condition", 2083776923, true), new evtedor.modules.CompetitionModule_processCompetition_271__Fun(newScore, active));
            // Writes only on change, so scoreChangeTime marks the last real change; for example, a
            // stored 40 that stays 40 writes nothing.
            if (( newScore[0] != score )) {
                @event.storage._set(new haxe.root.Array<object>(new object[]{"self", "events", @event.eventId, "score"}), newScore[0]);
                @event.storage._set(new haxe.root.Array<object>(new object[]{"self", "events", @event.eventId, "scoreChangeTime"}), time);
            }
            
        }
        
        
        /// <summary>
        /// True only while the run record holds a statue with expiredTime and time is before it.
        /// Example with expiredTime 100: time 99.5 gives true and time 100 gives false. A missing
        /// record, statue or expiredTime gives false.
        /// </summary>
        public virtual bool canCollectStatue(double time){
            object self = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object competitions = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "competitions", 1796990164, true) : null );
            object competition = ( ( competitions != null ) ? haxe.root.Reflect.field(competitions, this.competitionId) : null );
            object statue = ( ( competition != null ) ? haxe.lang.Runtime.getField(competition, "statue", 100394788, true) : null );
            object expiredTime = ( ( statue != null ) ? ((object) (haxe.lang.Runtime.getField_f(statue, "expiredTime", 1819905618, true)) ) : null );
            if (( expiredTime != null )) {
                return ( time < haxe.lang.Runtime.toDouble(expiredTime) );
            }
            
            return false;
        }
        
        
        /// <summary>
        /// Dynamic write by field-name hash: a known hash sets the matching dependency field and
        /// any other hash goes to the base class. competitionId is converted with Runtime.toString,
        /// while the other values are cast directly and throw on a wrong type.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties){
            switch (hash) {
                case 974865042:
                {
                    this.chests = ((evtedor.modules.chests.ChestsModule) (value) );
                    return value;
                }
                
                
                case 1108368938:
                {
                    this.miniGames = ((evtedor.modules.MiniGamesModule) (value) );
                    return value;
                }
                
                
                case 1720701093:
                {
                    this.eventsModule = ((evtedor.modules.EventsModule) (value) );
                    return value;
                }
                
                
                case 913201359:
                {
                    this.statues = ((evtedor.modules.statues.StatuesModule) (value) );
                    return value;
                }
                
                
                case 934865761:
                {
                    this.player = ((evtedor.modules.PlayerModule) (value) );
                    return value;
                }
                
                
                case 243017783:
                {
                    this.conditionProcessor = ((evtedor.modules.ConditionProcessor) (value) );
                    return value;
                }
                
                
                case 1114002190:
                {
                    this.defs = ((evtedor.core.DefStorage) (value) );
                    return value;
                }
                
                
                case 1151917883:
                {
                    this.storage = ((evtedor.core.DataStorage) (value) );
                    return value;
                }
                
                
                case 1296838778:
                {
                    this.competitionId = haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Dynamic read by hash: fields return their value, method names return a Closure bound to
        /// this instance, and anything else goes to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
            switch (hash) {
                case 974865042:
                {
                    return this.chests;
                }
                
                
                case 1108368938:
                {
                    return this.miniGames;
                }
                
                
                case 1720701093:
                {
                    return this.eventsModule;
                }
                
                
                case 913201359:
                {
                    return this.statues;
                }
                
                
                case 934865761:
                {
                    return this.player;
                }
                
                
                case 243017783:
                {
                    return this.conditionProcessor;
                }
                
                
                case 1114002190:
                {
                    return this.defs;
                }
                
                
                case 1151917883:
                {
                    return this.storage;
                }
                
                
                case 1296838778:
                {
                    return this.competitionId;
                }
                
                
                case 1276980798:
                {
                    return new haxe.lang.Closure(this, "canCollectStatue", 1276980798);
                }
                
                
                case 18759824:
                {
                    return new haxe.lang.Closure(this, "processCompetition", 18759824);
                }
                
                
                case 323925987:
                {
                    return new haxe.lang.Closure(this, "getCurrentLevelRewards", 323925987);
                }
                
                
                case 238995186:
                {
                    return new haxe.lang.Closure(this, "getCurrentLevelRewardSet", 238995186);
                }
                
                
                case 385569119:
                {
                    return new haxe.lang.Closure(this, "getLevelBasedRewards", 385569119);
                }
                
                
                case 1656462446:
                {
                    return new haxe.lang.Closure(this, "collectStatue", 1656462446);
                }
                
                
                case 1687987167:
                {
                    return new haxe.lang.Closure(this, "flushChestUrns", 1687987167);
                }
                
                
                case 117802505:
                {
                    return new haxe.lang.Closure(this, "update", 117802505);
                }
                
                
                case 520851554:
                {
                    return new haxe.lang.Closure(this, "getActiveCompetitionDef", 520851554);
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Dynamic call by hash, with arguments taken from dynargs and converted by the Runtime
        /// helpers; methods without a result break out, so the call returns null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs){
            switch (hash) {
                case 1276980798:
                {
                    return this.canCollectStatue(haxe.lang.Runtime.toDouble(dynargs[0]));
                }
                
                
                case 18759824:
                {
                    this.processCompetition(haxe.lang.Runtime.toDouble(dynargs[0]));
                    break;
                }
                
                
                case 323925987:
                {
                    return this.getCurrentLevelRewards();
                }
                
                
                case 238995186:
                {
                    return this.getCurrentLevelRewardSet();
                }
                
                
                case 385569119:
                {
                    return this.getLevelBasedRewards();
                }
                
                
                case 1656462446:
                {
                    this.collectStatue(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toDouble(dynargs[2]));
                    break;
                }
                
                
                case 1687987167:
                {
                    this.flushChestUrns(dynargs[0]);
                    break;
                }
                
                
                case 117802505:
                {
                    this.update(haxe.lang.Runtime.toDouble(dynargs[0]));
                    break;
                }
                
                
                case 520851554:
                {
                    return this.getActiveCompetitionDef(haxe.lang.Runtime.toDouble(dynargs[0]));
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Appends names to baseArr, then lets the base class add its own.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array<object> baseArr){
            baseArr.push("chests");
            baseArr.push("miniGames");
            baseArr.push("eventsModule");
            baseArr.push("statues");
            baseArr.push("player");
            baseArr.push("conditionProcessor");
            baseArr.push("defs");
            baseArr.push("storage");
            baseArr.push("competitionId");
            baseArr.push("gameId");
            baseArr.push("isIdentical");
            baseArr.push("event");
            {
                base.__hx_getFields(baseArr);
            }
            
        }
        
    }
}
