/*
 * Runs the player's NPC chain events on top of the shared DataStorage, whose self section holds
 * chains, scores, rewards, heroes and squads, while DefStorage supplies definitions and
 * NpcChainQueries answers most reads. updateChains is the timed pass: it queues finishNpcChain
 * commands for ended chains, spawns new chains through NpcEventCreator, charges recovery packs and
 * prunes stale scores and rewards. The remaining methods are commands that check queries, write
 * storage with _set and _delete, move heroes through HeroesModule and push Change entries onto
 * TransactionManager lists. Chain timing comes from each event's Activity: its stage list gives
 * the start, the penultimate-stage offset and the last stage's duration.
 */
using evtedor.client;
using evtedor.core;
using evtedor.modules._UnitsModule;
using evtedor.modules.chests;
using evtedor.modules.heroes;
using evtedor.modules.npcChains;
using evtedor.modules.player;
using evtedor.modules.research;

namespace evtedor.modules.npcChains{
	using HxArray = haxe.root.Array;
	using Reflect = haxe.root.Reflect;
	using Runtime = haxe.lang.Runtime;
	using Std = haxe.root.Std;
	using DynamicObject = haxe.lang.DynamicObject;
	using HaxeException = haxe.lang.HaxeException;
	
	/// <summary>
	/// Keeps no chain data in its own fields: every field is a collaborator or helper reference,
	/// and all chain state is read from and written to storage, so chain data is whatever storage
	/// currently holds. The Haxe reflection overrides at the end map hashed names onto these fields
	/// and methods.
	/// </summary>
	public class NpcChainModule : haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves every field at its C# default of null and runs no setup, so npcEventCreator and
		/// recoveryPacks do not exist until something assigns them, for example through
		/// __hx_setField.
		/// </summary>
		public NpcChainModule(haxe.lang.EmptyObject empty)
		{
		}
		
		/// <summary>
		/// Forwards all seventeen arguments unchanged to the static initializer below, which does
		/// every assignment.
		/// </summary>
		public NpcChainModule(TransactionManager serverCommands, DataStorage storage, DefStorage defStorage, NpcChainQueries queries, ResearchModule research, UnitsModule units, PlayerModule player, evtedor.modules.chests.ChestsModule chests, evtedor.modules.ConsumablesModule consumables, evtedor.modules.heroes.HeroesModule heroes, evtedor.modules.heroes.HeroAbilitiesModule heroAbilities, TimeZoneModule timeZone, RandomModule random, ClanModule clanModule, TransactionManager statReporter, TransactionManager clientEventDispatcher, TransactionManager services)
		{
			global::evtedor.modules.npcChains.NpcChainModule.__hx_ctor_rambo_modules_npcChains_NpcChainModule(this, serverCommands, storage, defStorage, queries, research, units, player, chests, consumables, heroes, heroAbilities, timeZone, random, clanModule, statReporter, clientEventDispatcher, services);
		}
		
		
		/// <summary>
		/// Stores the collaborators and then builds the two helpers that share this module's
		/// storage and defStorage. Four parameters have the same TransactionManager type, so
		/// callers must keep their positions: serverCommands first, then statReporter,
		/// clientEventDispatcher and services at the end; a swap still compiles but routes
		/// finishNpcChain commands, spawn events or rank changes to the wrong list.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_npcChains_NpcChainModule(global::evtedor.modules.npcChains.NpcChainModule __hx_this, TransactionManager serverCommands, DataStorage storage, DefStorage defStorage, NpcChainQueries queries, ResearchModule research, UnitsModule units, PlayerModule player, evtedor.modules.chests.ChestsModule chests, evtedor.modules.ConsumablesModule consumables, evtedor.modules.heroes.HeroesModule heroes, evtedor.modules.heroes.HeroAbilitiesModule heroAbilities, TimeZoneModule timeZone, RandomModule random, ClanModule clanModule, TransactionManager statReporter, TransactionManager clientEventDispatcher, TransactionManager services)
		{
			__hx_this.serverCommands = serverCommands;
			__hx_this.queries = queries;
			__hx_this.storage = storage;
			__hx_this.defStorage = defStorage;
			__hx_this.playerModule = player;
			__hx_this.timeZoneModule = timeZone;
			__hx_this.researchModule = research;
			__hx_this.unitModule = units;
			__hx_this.chestsModule = chests;
			__hx_this.consumablesModule = consumables;
			__hx_this.heroesModule = heroes;
			__hx_this.heroAbilities = heroAbilities;
			__hx_this.services = services;
			__hx_this.clientEventDispatcher = clientEventDispatcher;
			__hx_this.statReporter = statReporter;
			__hx_this.clan = clanModule;
			__hx_this.random = random;
			// NpcEventCreator receives the same RandomModule object that createNightmareCells
			// calls random() on, cast to RandomProvider, so chain spawning and nightmare-cell
			// picks draw from one source.
			__hx_this.npcEventCreator = new global::evtedor.modules.npcChains.NpcEventCreator(storage, defStorage, ((global::evtedor.core.RandomProvider) (random) ));
			// Reads __hx_this.playerModule, which was assigned above; moving this line before that
			// assignment would hand SquadsRecoveryPacks null in both of its player parameters,
			// once as CurrentLevelProvider and once as PlayerModule.
			__hx_this.recoveryPacks = new global::evtedor.modules.npcChains.SquadsRecoveryPacks(storage, defStorage, timeZone, ((global::evtedor.modules.player.CurrentLevelProvider) (__hx_this.playerModule) ), queries, statReporter, __hx_this.playerModule);
		}
		
		
		/// <summary>
		/// Read side of the chain data: events, parameters, stage indexes, hero availability and
		/// squad-change permission all come from here, while writes in this class go straight to
		/// storage.
		/// </summary>
		public NpcChainQueries queries;
		
		/// <summary>
		/// Player save data; every chain path used below starts at storage.data.self.
		/// </summary>
		public DataStorage storage;
		
		/// <summary>
		/// Definitions read under npcChains (events, chains, rewards, misc) and units; nothing in
		/// this class writes to it.
		/// </summary>
		public DefStorage defStorage;
		
		/// <summary>
		/// Receives the npcChainChangeRank service change pushed by sendRankChanges.
		/// </summary>
		public TransactionManager services;
		
		/// <summary>
		/// Created by the constructor over the same storage and defStorage; spawns chain data,
		/// finds an already stored chain by event id and rebuilds squads before an event starts.
		/// </summary>
		public NpcEventCreator npcEventCreator;
		
		public PlayerModule playerModule;
		
		public UnitsModule unitModule;
		
		public evtedor.modules.ResearchModule researchModule;
		
		public evtedor.modules.chests.ChestsModule chestsModule;
		
		public evtedor.modules.ConsumablesModule consumablesModule;
		
		public evtedor.modules.heroes.HeroesModule heroesModule;
		
		public evtedor.modules.heroes.HeroAbilitiesModule heroAbilities;
		
		public TimeZoneModule timeZoneModule;
		
		/// <summary>
		/// Receives one finishNpcChain command per ended chain from finishChains; the chain record
		/// itself is not removed by this class.
		/// </summary>
		public TransactionManager serverCommands;
		
		/// <summary>
		/// Receives the NpcChainSpawned client events pushed by spawnChains.
		/// </summary>
		public TransactionManager clientEventDispatcher;
		
		/// <summary>
		/// Handed to SquadsRecoveryPacks at construction; no method of this class pushes to it
		/// directly.
		/// </summary>
		public TransactionManager statReporter;
		
		/// <summary>
		/// Used to pull a hero out of clan war whenever the hero is placed into a chain squad.
		/// </summary>
		public ClanModule clan;
		
		/// <summary>
		/// Source of random() for choosing one nightmare cell per group, and the provider given to
		/// NpcEventCreator.
		/// </summary>
		public RandomModule random;
		
		/// <summary>
		/// Tracks recovery packs per chain: started when a chain spawns, charged on each
		/// updateChains, spent by recoverSquads and topped up by refill rewards.
		/// </summary>
		public SquadsRecoveryPacks recoveryPacks;
		
		
		/// <summary>
		/// Finds or creates the Activity that times an event. The activity id comes from the
		/// event's stored startData.parameters when a start record exists, otherwise from the event
		/// definition. An Activity already in the activities module's map is returned as is; a new
		/// one is built with that module as listener plus its defs, storage and scheduler, then
		/// cached in the map.
		/// </summary>
		private Activity getEventActivity(Event @event)
		{
			ActivitiesModule activities = @event.activities;
			// Walks self.events[eventId].startData with a null check at each step, so any missing
			// level yields null instead of throwing.
			object self = Runtime.getField(@event.storage.data, "self", 1280347020, true);
			object events = ( (self != null) ? Runtime.getField(self, "events", 376065817, true) : null );
			object eventData = ( (events != null) ? Reflect.field(events, @event.eventId) : null );
			object startData = ( (eventData != null) ? Runtime.getField(eventData, "startData", 2069286828, true) : null );
			object eventDef = @event.defs._get(new HxArray(new object[]{"events", @event.eventId}));
			// The definition is required even when startData supplies the activity id, so an event
			// removed from the defs throws here first.
			if (( eventDef == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
			}
			
			// Example: a startData.parameters.activityId of "a2" wins over a definition naming
			// "a1"; with no startData the definition's "a1" is used.
			string activityId = Runtime.toString(Runtime.getField(( (startData != null) ? Runtime.getField(startData, "parameters", 1367260842, true) : eventDef ), "activityId", 1492434826, true));
			if (((haxe.ds.StringMap) ((object) (activities.activities) )).exists(activityId))
			{
				return ((Activity) (((haxe.ds.StringMap) ((object) (activities.activities) )).get(activityId)) );
			}
			
			haxe.IMap activityMap = activities.activities;
			// An id that is not a key of the activities definitions cannot be built, so it throws
			// rather than caching an unusable Activity.
			if (( ! (Reflect.hasField(activities.defs._get(new HxArray(new object[]{"activities"})), activityId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
			}
			
			Activity activity = new Activity(((IActivityListener) (activities) ), activityId, activities.defs, activities.storage, activities.scheduler);
			((haxe.ds.StringMap) ((object) (activityMap) )).set(activityId, ((object) (activity) ));
			return activity;
		}
		
		
		/// <summary>
		/// Returns the activity's stage record: the stored self.activities[activityId] entry when
		/// one exists, otherwise a new object with stageDurations from the definition and a
		/// computed startTime. The built object is not written back, so every call without a stored
		/// entry builds a fresh one with the same values. Callers pass the result to ActivityTools,
		/// which reads both fields.
		/// </summary>
		private object getActivityStage(Activity activity)
		{
			object self = Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activitiesData = ( (self != null) ? Runtime.getField(self, "activities", 1491645421, true) : null );
			object stage = ( (activitiesData != null) ? Reflect.field(activitiesData, activity.activityId) : null );
			if (( stage != null ))
			{
				return stage;
			}
			
			object activityDef = activity.defs._get(new HxArray(new object[]{"activities", activity.activityId}));
			if (( activityDef == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
			}
			
			object startType = Runtime.getField(activityDef, "startType", 100428860, true);
			double startTime = 0d;
			// startType is expected to carry a single key naming its kind; the first field name
			// picks the branch and any other name throws "invalid choice".
			switch (Runtime.toString(Reflect.fields(startType).__get(0)))
			{
				case "scheduled":
				{
					// For scheduled activities the start comes from the scheduler, so it follows
					// the schedule rather than a value fixed in the definition.
					startTime = activity.scheduler.getActivityStartTime(activity.activityId);
					break;
				}
				
				case "single":
				{
					// A single activity has its start time written in the definition under
					// startType.single.startTime.
					startTime = Runtime.getField_f(Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
					break;
				}
				
				default:
				{
					throw HaxeException.wrap("invalid choice");
				}
			}
			
			HxArray stageDurations = ((HxArray) (Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
			// Built with the same two fields a stored stage has, stageDurations and startTime, so
			// callers treat both sources alike.
			return new DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
		}
		
		
		/// <summary>
		/// One tick of the chain timers at the given time. finishChains only queues finishNpcChain
		/// commands and deletes nothing, so the later steps still see ended chains in storage:
		/// spawnRegularEvent will not respawn an event whose chain is still stored, and
		/// cleanupScores keeps every score whose chain key is present. Recovery packs are charged
		/// for the chains as stored at that point, before the two cleanups.
		/// </summary>
		public virtual void updateChains(double time)
		{
			this.finishChains(time);
			this.spawnChains(time);
			this.updateRecovertPacks(time);
			this.cleanupScores(time);
			this.cleanupRewards(time);
		}
		
		
		/// <summary>
		/// Deletes stored npcChainRewards entries that point at anything no longer defined: the
		/// entry's eventId under npcChains.events, its chainId under npcChains.chains or its reward
		/// under npcChains.rewards. Entries whose three references all resolve stay for
		/// collectChainReward. Example: an entry with eventId "e1" is removed once "e1" leaves the
		/// event definitions, even if its chain and reward still exist.
		/// </summary>
		public virtual void cleanupRewards(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewards = ( (self != null) ? Runtime.getField(self, "npcChainRewards", 651198116, true) : null );
			if (( rewards != null ))
			{
				int index = 0;
				// The key list is read once before the loop, and each deletion goes through
				// storage by key.
				HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rewards);
				while (( index < keys.length ))
				{
					string key = Runtime.toString(keys.__get(index));
					index++;
					object reward = Reflect.field(rewards, key);
					if (( ( this.defStorage._get(new HxArray(new object[]{"npcChains", "events", Runtime.toString(Runtime.getField(reward, "eventId", 110805653, true))})) == null ) || ( this.defStorage._get(new HxArray(new object[]{"npcChains", "chains", Runtime.toString(Runtime.getField(reward, "chainId", 1233377084, true))})) == null ) || ( this.defStorage._get(new HxArray(new object[]{"npcChains", "rewards", Runtime.toString(Runtime.getField(reward, "reward", 186260335, true))})) == null ) ))
					{
						this.storage._delete(new HxArray(new object[]{"self", "npcChainRewards", key}));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Removes scores that outlived their chain. A score whose key is still in npcChains is
		/// always kept; otherwise it is deleted when its event definition is gone, when time is
		/// past the event's spoil time, or, for a regular event, when the event is not currently
		/// enabled.
		/// </summary>
		public virtual void cleanupScores(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object scores = ( (self1 != null) ? Runtime.getField(self1, "npcChainScores", 730950753, true) : null );
			if (( scores != null ))
			{
				HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(scores);
				int index = 0;
				while (( index < keys.length ))
				{
					string key = Runtime.toString(keys.__get(index));
					index++;
					bool chainExists = ( ( chains != null ) && Reflect.hasField(chains, key) );
					if (chainExists)
					{
						continue;
					}
					
					// The || short-circuits, so getSpoilTime, which needs the event's parameters,
					// runs only for events that are still defined. Example: with a spoil time of
					// 5000, time 5000 keeps the score and time 5001 deletes it.
					bool obsolete = ( ( this.defStorage._get(new HxArray(new object[]{"npcChains", "events", key})) == null ) || ( time > this.getSpoilTime(key, time) ) );
					// Only surviving regular events get the extra enabled check; an explicit event
					// that passes the first two tests keeps its score.
					if (( ( ! (obsolete) ) && ( Runtime.toString(Reflect.fields(Runtime.getField(this.queries.getEventParameters(key), "startType", 100428860, true)).__get(0)) == "regular" ) ))
					{
						obsolete = ( ! (this.isRegularEventEnabledById(time, key)) );
					}
					
					if (obsolete)
					{
						this.storage._delete(new HxArray(new object[]{"self", "npcChainScores", key}));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Commits one hero to a chain squad: the hero goes to storage through HeroesModule first,
		/// then setSquadHero writes it into the squad (throwing once squads can no longer change),
		/// then the hero record is tagged with npcChainId = eventId, which unlockHero and
		/// removeHeroFromChain compare against, and finally it leaves clan war. heroId arrives as a
		/// decimal string and is parsed to an int for the module calls.
		/// </summary>
		public virtual void lockHero(string eventId, int squadId, string heroId, double time)
		{
			this.heroesModule.moveHeroToStorage(time, Runtime.toInt(Std.parseInt(heroId)), null);
			this.setSquadHero(eventId, squadId, heroId, time);
			this.storage._set(new HxArray(new object[]{"self", "heroes", heroId, "npcChainId"}), ((object) (eventId) ));
			this.clan.removeClanWarHero(Runtime.toInt(Std.parseInt(heroId)));
		}
		
		
		/// <summary>
		/// Locks the hero of every squad of the chain event in key order. Every squad must have a
		/// heroId: a missing one throws, after the heroes of squads earlier in that order have
		/// already been locked.
		/// </summary>
		public virtual void lockHeroes(string eventId, double time)
		{
			object squads = Runtime.getField(this.queries.getChainEvent(eventId), "squads", 1492251769, true);
			int index = 0;
			HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while (( index < keys.length ))
			{
				string squadId = Runtime.toString(keys.__get(index));
				index++;
				object heroId = Runtime.getField(Reflect.field(squads, squadId), "heroId", 138734197, true);
				if (( heroId == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:131: characters 26-45)");
				}
				
				// The stored heroId is a number; it is turned to int and back to a string because
				// lockHero takes the string form, while the squad key goes the other way, from
				// string to int.
				int hero = Runtime.toInt(heroId);
				this.lockHero(eventId, Runtime.toInt(Std.parseInt(squadId)), Std.@string(((object) (hero) )), time);
			}
			
		}
		
		
		/// <summary>
		/// Sends a hero back to storage only when its npcChainId matches eventId; a hero tagged for
		/// another chain or for none is left alone. The npcChainId tag itself stays, clearing it is
		/// unlockHero's job. Throws when the player has no heroes map at all.
		/// </summary>
		public virtual void removeHeroFromChain(string eventId, string heroId, double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ( (self != null) ? Runtime.getField(self, "heroes", 138740456, true) : null );
			if (( heroes == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:137: characters 22-53)");
			}
			
			object hero = Reflect.field(heroes, heroId);
			string chainId = Runtime.toString(Runtime.getField(hero, "npcChainId", 519344987, true));
			if (( ( chainId != null ) && ( chainId == eventId ) ))
			{
				this.heroesModule.moveHeroToStorage(time, Runtime.toInt(Std.parseInt(heroId)), null);
			}
			
		}
		
		
		/// <summary>
		/// Visits every hero of the player, not only the chain's squads, and relies on the
		/// npcChainId test in removeHeroFromChain to touch just the heroes of this event.
		/// </summary>
		public virtual void removeAllHeroesFromChain(string eventId, double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ( (self != null) ? Runtime.getField(self, "heroes", 138740456, true) : null );
			if (( heroes == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:147: characters 22-53)");
			}
			
			int index = 0;
			HxArray heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			while (( index < heroIds.length ))
			{
				this.removeHeroFromChain(eventId, Runtime.toString(heroIds.__get(index++)), time);
			}
			
		}
		
		
		/// <summary>
		/// Releases a hero from a chain by deleting its npcChainId and, when set, its deathEndTime.
		/// The hero must exist or this throws; when it is tagged for no chain or a different one it
		/// returns with no change, so unlocking for one event never touches a hero of another.
		/// Unlike removeHeroFromChain it does not move the hero to storage.
		/// </summary>
		public virtual void unlockHero(string eventId, string heroId)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ( (self != null) ? Runtime.getField(self, "heroes", 138740456, true) : null );
			object hero = ( (heroes != null) ? Reflect.field(heroes, heroId) : null );
			if (( hero == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:153: characters 20-59)");
			}
			
			string chainId = Runtime.toString(Runtime.getField(hero, "npcChainId", 519344987, true));
			if (( ( chainId == null ) || ( chainId != eventId ) ))
			{
				return;
			}
			
			this.storage._delete(new HxArray(new object[]{"self", "heroes", heroId, "npcChainId"}));
			if (( Runtime.getField(hero, "deathEndTime", 823340212, true) != null ))
			{
				this.storage._delete(new HxArray(new object[]{"self", "heroes", heroId, "deathEndTime"}));
			}
			
		}
		
		
		/// <summary>
		/// Unlocks the hero of each squad of a stored chain. Squads with no heroId are skipped,
		/// where lockHeroes would throw, so this also works on partly staffed chains. The chain and
		/// its squads map must exist or it throws.
		/// </summary>
		public virtual void unlockHeroes(string eventId)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
			object squads = ( (chain != null) ? Runtime.getField(chain, "squads", 1492251769, true) : null );
			if (( squads == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:163: characters 22-72)");
			}
			
			int index = 0;
			HxArray squadIds = Reflect.fields(squads);
			while (( index < squadIds.length ))
			{
				string squadId = Runtime.toString(squadIds.__get(index));
				index++;
				object heroId = Runtime.getField(Reflect.field(squads, squadId), "heroId", 138734197, true);
				if (( heroId == null ))
				{
					continue;
				}
				
				this.unlockHero(eventId, Std.@string(((object) (Runtime.toInt(heroId)) )));
			}
			
		}
		
		
		/// <summary>
		/// Queues a finishNpcChain server command, with time and the chain key as arguments, for
		/// each stored chain whose endTime has been reached. The test is time &gt;= endTime: with
		/// endTime 1000 a call at 1000 queues it and one at 999.5 does not. Nothing is deleted, so
		/// while the chain stays stored every later call queues the command again.
		/// </summary>
		public virtual void finishChains(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			if (( chains != null ))
			{
				int index = 0;
				HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chains);
				while (( index < keys.length ))
				{
					string key = Runtime.toString(keys.__get(index));
					index++;
					if (( time < Runtime.getField_f(Reflect.field(chains, key), "endTime", 790726024, true) ))
					{
						continue;
					}
					
					this.serverCommands.changes.push(evtedor.core.Change.ExecuteServerCommand("finishNpcChain", new HxArray(new object[]{time, key})));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Tries to spawn a chain for every event in npcChains.events, choosing the rule from the
		/// first key of the event's startType: explicit or regular. Each spawn that returns data is
		/// reported to the client as one NpcChainSpawned event; null means nothing spawned. An
		/// unknown startType throws and stops the loop, leaving later events unvisited for this
		/// call.
		/// </summary>
		public virtual void spawnChains(double time)
		{
			// Trace only; it carries the method, class and file names as position info and changes
			// no state.
			haxe.Log.trace.__hx_invoke2_o(0d, "######### startChains begin", 0d, new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnChains", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx"}, new int[]{1981972957}, new double[]{186d}));
			object events = this.defStorage._get(new HxArray(new object[]{"npcChains", "events"}));
			int index = 0;
			HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(events);
			while (( index < keys.length ))
			{
				string key = Runtime.toString(keys.__get(index));
				index++;
				// The player's level is passed on to NpcEventCreator.spawnEvent together with the
				// chain's own min and max levels.
				int userLevel = this.playerModule.getCurrentLevel();
				object eventParams = this.queries.getEventParameters(key);
				object chainEvents = null;
				switch (Runtime.toString(Reflect.fields(Runtime.getField(eventParams, "startType", 100428860, true)).__get(0)))
				{
					case "explicit":
					{
						chainEvents = this.spawnExplicitEvent(key, time, userLevel);
						break;
					}
					
					case "regular":
					{
						chainEvents = this.spawnRegularEvent(key, time, userLevel, eventParams);
						break;
					}
					
					default:
					{
						throw HaxeException.wrap("invalid choice");
					}
				}
				
				if (( chainEvents != null ))
				{
					this.clientEventDispatcher.changes.push(evtedor.core.Change.ClientEvent(evtedor.client.ClientEvent.NpcChainSpawned(chainEvents)));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Extracts the regular-start settings (read elsewhere as enabled, offset and period) from
		/// an event's parameters: null for a null event or an explicit one, the startType.regular
		/// object for a regular one, and "invalid choice" for any other kind.
		/// </summary>
		public virtual object getRegularParameters(object @event)
		{
			if (( @event == null ))
			{
				return null;
			}
			
			object startType = Runtime.getField(@event, "startType", 100428860, true);
			switch (Runtime.toString(Reflect.fields(startType).__get(0)))
			{
				case "explicit":
				{
					return null;
				}
				
				case "regular":
				{
					return Runtime.getField(startType, "regular", 42488412, true);
				}
				
				default:
				{
					throw HaxeException.wrap("invalid choice");
				}
			}
			
		}
		
		
		/// <summary>
		/// True only when the event exists, its activity has started by time, and the regular
		/// settings are present with enabled set. The null event check comes first because
		/// getEventActivity dereferences the event. Example: with the activity starting at 2000,
		/// time 1999 gives false whatever enabled says.
		/// </summary>
		public virtual bool isRegularEventEnabled(double time, Event @event, object regularParams)
		{
			if (( @event == null ))
			{
				return false;
			}
			
			object stage = this.getActivityStage(this.getEventActivity(@event));
			if (( time < ActivityTools.getStartTime(stage) ))
			{
				return false;
			}
			
			if (( ( regularParams == null ) || ( ! (Runtime.toBool(Runtime.getField(regularParams, "enabled", 2117141633, true))) ) ))
			{
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Routes the parameters through getRegularParameters, so an explicit event gets null
		/// settings and reads as disabled.
		/// </summary>
		public virtual bool isRegularEventEnabledById(double time, string id)
		{
			object eventParams = this.queries.getEventParameters(id);
			return this.isRegularEventEnabled(time, this.queries.getEvent(id), this.getRegularParameters(eventParams));
		}
		
		
		/// <summary>
		/// Spawns one period of a regular event. It returns the spawned chain data, or null when
		/// the activity has not started, the event is disabled, this period's start has already
		/// passed, or a chain of the event is already stored.
		/// </summary>
		public virtual object spawnRegularEvent(string id, double time, int userLevel, object eventParams)
		{
			Event @event = this.queries.getEvent(id);
			bool notStarted = false;
			// Both the event and its parameters are needed to look up the activity; if either is
			// missing the event counts as not started and the method returns null without
			// throwing.
			if (( ( @event != null ) && ( eventParams != null ) ))
			{
				object eventStage = this.getActivityStage(this.getEventActivity(@event));
				notStarted = ( time < ActivityTools.getStartTime(eventStage) );
			}
			else
			{
				notStarted = true;
			}
			
			if (notStarted)
			{
				return null;
			}
			
			// Parameters that exist but are not of the regular kind throw here; spawnChains calls
			// this only for regular events.
			object regularParams = this.getRegularParameters(eventParams);
			if (( regularParams == null ))
			{
				throw HaxeException.wrap("got no regular matchmaking parameters on regular event");
			}
			
			if (( ! (Runtime.toBool(Runtime.getField(regularParams, "enabled", 2117141633, true))) ))
			{
				return null;
			}
			
			// Start of the period containing time, already shifted back to absolute time by
			// getRegularChainStartData.
			double periodStartTime = Runtime.getField_f(this.getRegularChainStartData(time, @event, regularParams), "periodStartTime", 687742030, true);
			Activity activity = this.getEventActivity(@event);
			object stage = this.getActivityStage(activity);
			// Offset of the second-to-last stage from the activity start, added to the period
			// start. Example: if getStageStartTime gives 1300 for that stage and the activity
			// starts at 1000, the offset is 300, so a periodStartTime of 5000 yields actualStart
			// 5300.
			int index = ((HxArray) (Runtime.getField(stage, "stageDurations", 957253633, true)) ).length - 2;
			double noViolentStart = ActivityTools.getStageStartTime(stage, index);
			double actualStart = periodStartTime + ( noViolentStart - ActivityTools.getStartTime(this.getActivityStage(activity)) );
			// Spawning happens only while the computed start is still in the future and no chain
			// of this event is stored (one spawned at an earlier session, or an ended one the
			// server's finishNpcChain has not removed yet). Once time reaches actualStart, the
			// period is skipped until the next cycle moves periodStartTime forward.
			if (( ( actualStart > time ) && ( this.npcEventCreator.findEvent(id) == null ) ))
			{
				// min is truncated to int; max is passed through as stored and is null when the
				// event has no player level restriction.
				object chainLevels = this.getChainLevels(id);
				NpcEventCreator creator = this.npcEventCreator;
				int minLevel = ((int) (Runtime.getField_f(chainLevels, "min", 5443986, true)) );
				object maxLevel = Runtime.getField(chainLevels, "max", 5442212, true);
				object lastStage = this.getActivityStage(this.getEventActivity(@event));
				int lastIndex = ((HxArray) (Runtime.getField(lastStage, "stageDurations", 957253633, true)) ).length - 1;
				// The chain spoils one last-stage duration after actualStart. Example: actualStart
				// 5300 and a last duration of 700 give 6000, the same value getSpoilTime computes
				// for this event in this period.
				double spoilTime = actualStart + Runtime.toDouble(((HxArray) (Runtime.getField(lastStage, "stageDurations", 957253633, true)) ).__get(lastIndex));
				object result = creator.spawnEvent(id, minLevel, maxLevel, actualStart, spoilTime, userLevel);
				// The recovery-pack day starts at the current time, not at actualStart.
				this.recoveryPacks.startDay(id, time);
				return result;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Spawns an explicit event once queries.canSpawnExplicitChain allows it. There is no
		/// period here: the chain starts at the absolute start of the activity's second-to-last
		/// stage and ends at the activity's finish time from ActivityTools.getFinishTime. Level
		/// limits and the recovery-pack start work as in spawnRegularEvent.
		/// </summary>
		public virtual object spawnExplicitEvent(string id, double time, int userLevel)
		{
			Event @event = this.queries.getEvent(id);
			if (( ! (this.queries.canSpawnExplicitChain(id, @event, time)) ))
			{
				return null;
			}
			
			object chainLevels = this.getChainLevels(id);
			NpcEventCreator creator = this.npcEventCreator;
			int minLevel = ((int) (Runtime.getField_f(chainLevels, "min", 5443986, true)) );
			object maxLevel = Runtime.getField(chainLevels, "max", 5442212, true);
			Activity activity = this.getEventActivity(@event);
			object stage = this.getActivityStage(activity);
			// length - 2 picks the second-to-last stage; with stageDurations [300, 900, 600] it is
			// index 1.
			int index = ((HxArray) (Runtime.getField(stage, "stageDurations", 957253633, true)) ).length - 2;
			double noViolentStart = ActivityTools.getStageStartTime(stage, index);
			object finishStage = this.getActivityStage(this.getEventActivity(@event));
			object result = creator.spawnEvent(id, minLevel, maxLevel, noViolentStart, ActivityTools.getFinishTime(finishStage), userLevel);
			this.recoveryPacks.startDay(id, time);
			return result;
		}
		
		
		/// <summary>
		/// Computes when an event's chain spoils: the start of its penultimate stage plus the last
		/// stage's duration. For an explicit event the base is the activity start; for a regular
		/// event it is the start of the period containing time, so the result moves forward each
		/// period. Example: base 5000, offset 300 and last duration 700 give 6000. Unknown start
		/// kinds throw "invalid choice".
		/// </summary>
		public virtual double getSpoilTime(string id, double time)
		{
			object eventParams = this.queries.getEventParameters(id);
			Event @event = this.queries.getEvent(id);
			double startTime = 0d;
			switch (Runtime.toString(Reflect.fields(Runtime.getField(eventParams, "startType", 100428860, true)).__get(0)))
			{
				case "explicit":
				{
					startTime = ActivityTools.getStartTime(this.getActivityStage(this.getEventActivity(@event)));
					break;
				}
				
				case "regular":
				{
					startTime = Runtime.getField_f(this.getRegularChainStartData(time, @event, this.getRegularParameters(eventParams)), "periodStartTime", 687742030, true);
					break;
				}
				
				default:
				{
					throw HaxeException.wrap("invalid choice");
				}
			}
			
			Activity activity = this.getEventActivity(@event);
			object stage = this.getActivityStage(activity);
			int index = ((HxArray) (Runtime.getField(stage, "stageDurations", 957253633, true)) ).length - 2;
			double noViolentStart = ActivityTools.getStageStartTime(stage, index);
			// Same offset arithmetic as spawnRegularEvent, so a regular chain spawned there spoils
			// at the time returned here for the same period.
			double actualStart = startTime + ( noViolentStart - ActivityTools.getStartTime(this.getActivityStage(activity)) );
			object lastStage = this.getActivityStage(this.getEventActivity(@event));
			int lastIndex = ((HxArray) (Runtime.getField(lastStage, "stageDurations", 957253633, true)) ).length - 1;
			return actualStart + Runtime.toDouble(((HxArray) (Runtime.getField(lastStage, "stageDurations", 957253633, true)) ).__get(lastIndex));
		}
		
		
		/// <summary>
		/// Locates the regular period containing time. Time is measured from the activity start,
		/// TimeZoneModule turns it into a period number using the player's tzOffset (0 when unset)
		/// and the event's offset and period, and that period's start is shifted back by the
		/// activity start. The result holds the period number and periodStartTime, which is the
		/// field callers here read.
		/// </summary>
		public virtual object getRegularChainStartData(double time, Event @event, object regularParameters)
		{
			// Despite its name this is the activity's own start time, the origin of period
			// counting, not a stage start.
			double noViolentStart = ActivityTools.getStartTime(this.getActivityStage(this.getEventActivity(@event)));
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			// tzOffset is read twice, once per TimeZoneModule call, with the same fallback of 0
			// each time.
			object tzOffset = ( (self != null) ? Runtime.getField(self, "tzOffset", 1357535673, true) : null );
			int cycle = this.timeZoneModule.getPeriodNumber(time - noViolentStart, ( (tzOffset != null) ? Runtime.toDouble(tzOffset) : 0d ), Runtime.getField_f(regularParameters, "offset", 1614780307, true), Runtime.getField_f(regularParameters, "period", 991650049, true));
			object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object tzOffset1 = ( (self1 != null) ? Runtime.getField(self1, "tzOffset", 1357535673, true) : null );
			double periodStartTime = this.timeZoneModule.getPeriodStartTime(cycle, ( (tzOffset1 != null) ? Runtime.toDouble(tzOffset1) : 0d ), Runtime.getField_f(regularParameters, "offset", 1614780307, true), Runtime.getField_f(regularParameters, "period", 991650049, true)) + noViolentStart;
			return new DynamicObject(new int[0], new object[0], new int[]{587109034, 687742030}, new double[]{cycle, periodStartTime});
		}
		
		
		/// <summary>
		/// Turns the event's restrictions.playerLevel into min and max levels for spawning. Without
		/// a playerLevel block min is 0 and max is null; with one, min is minLevel truncated to int
		/// and max is maxLevel as stored, which may itself be null. Example: minLevel 12.0 and
		/// maxLevel 30 give min 12 and max 30.
		/// </summary>
		public virtual object getChainLevels(string eventId)
		{
			object max = null;
			object playerLevel = Runtime.getField(Runtime.getField(this.queries.getEventParameters(eventId), "restrictions", 1109859047, true), "playerLevel", 2034350691, true);
			if (( playerLevel != null ))
			{
				max = Runtime.getField(playerLevel, "maxLevel", 478177344, true);
			}
			
			int min = ( (playerLevel == null) ? 0 : ((int) (Runtime.getField_f(playerLevel, "minLevel", 1771733650, true)) ) );
			return new DynamicObject(new int[]{5442212}, new object[]{max}, new int[]{5443986}, new double[]{min});
		}
		
		
		/// <summary>
		/// Deletes the stored energy of each cell progress entry whose energy is at most the
		/// player's battle energy from PlayerModule.calculateBattleEnergy. Cells above that value
		/// keep theirs and cells with no energy are skipped. Example: with battle energy 10, cells
		/// at 7, 10 and 12 lose the first two values and keep 12.
		/// </summary>
		public virtual void resetEnergy(string defId)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, defId) : null );
			object cellsProgress = ( (chain != null) ? Runtime.getField(chain, "cellsProgress", 159742302, true) : null );
			if (( cellsProgress != null ))
			{
				int maxBattleEnergy = this.playerModule.calculateBattleEnergy();
				int index = 0;
				HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cellsProgress);
				while (( index < keys.length ))
				{
					string key = Runtime.toString(keys.__get(index));
					index++;
					object progress = Reflect.field(cellsProgress, key);
					object energy = Runtime.getField(progress, "energy", 2067310792, true);
					if (( energy == null ))
					{
						continue;
					}
					
					if (( Runtime.toInt(energy) > maxBattleEnergy ))
					{
						continue;
					}
					
					this.storage._delete(new HxArray(new object[]{"self", "npcChains", defId, "cellsProgress", key, "energy"}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Deletes the whole progress entry of one cell, energy included, when it exists; a missing
		/// chain, progress map or cell leaves storage unchanged.
		/// </summary>
		public virtual void resetNpcChainCellBattleProgress(string defId, string cellId)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, defId) : null );
			object cellsProgress = ( (chain != null) ? Runtime.getField(chain, "cellsProgress", 159742302, true) : null );
			if (( ( (cellsProgress != null) ? Reflect.field(cellsProgress, cellId) : null ) != null ))
			{
				this.storage._delete(new HxArray(new object[]{"self", "npcChains", defId, "cellsProgress", cellId}));
			}
			
		}
		
		
		/// <summary>
		/// Adds points to a chain's score. The score entry and the stored chain must both exist,
		/// otherwise it throws. It writes the new total and the time elapsed since the chain began
		/// into npcChainScores, and mirrors the total and the absolute time into the Event's own
		/// record as score and scoreChangeTime.
		/// </summary>
		public virtual void addPoints(string chainEventId, int points, double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object scores = ( (self != null) ? Runtime.getField(self, "npcChainScores", 730950753, true) : null );
			object prevProgress = ( (scores != null) ? Reflect.field(scores, chainEventId) : null );
			if (( prevProgress != null ))
			{
				object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object chains = ( (self1 != null) ? Runtime.getField(self1, "npcChains", 714946835, true) : null );
				object chain = ( (chains != null) ? Reflect.field(chains, chainEventId) : null );
				if (( chain == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:334: characters 29-77)");
				}
				
				// beginTime is written by startChainEvent; a chain without it falls back to
				// endTime minus the event duration from queries. Example: endTime 9000 and
				// duration 3000 give beginTime 6000.
				double beginTime = 0d;
				if (( Runtime.getField(chain, "beginTime", 366389974, true) != null ))
				{
					beginTime = Runtime.toDouble(Runtime.getField(chain, "beginTime", 366389974, true));
				}
				else
				{
					double eventDuration = this.queries.getEventDuration(Runtime.toString(Runtime.getField(chain, "eventDefId", 1400716934, true)));
					beginTime = Runtime.getField_f(chain, "endTime", 790726024, true) - eventDuration;
				}
				
				// The previous total is truncated to int before adding. Example: 40 stored plus 15
				// gives 55, and at time 6600 with beginTime 6000 the stored time is 600.
				int score = ((int) (Runtime.getField_f(prevProgress, "points", 1999508003, true)) ) + points;
				this.storage._set(new HxArray(new object[]{"self", "npcChainScores", chainEventId, "points"}), ((object) (score) ));
				this.storage._set(new HxArray(new object[]{"self", "npcChainScores", chainEventId, "time"}), ((object) (time - beginTime) ));
				Event chainEvent = this.queries.getEvent(chainEventId);
				chainEvent.storage._set(new HxArray(new object[]{"self", "events", chainEvent.eventId, "score"}), ((object) (score) ));
				chainEvent.storage._set(new HxArray(new object[]{"self", "events", chainEvent.eventId, "scoreChangeTime"}), ((object) (time) ));
			}
			else
			{
				// A missing score entry throws rather than creating one.
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Невозможно добавить очков цепочке ", chainEventId), ": эвент отсутствует"));
			}
			
		}
		
		
		/// <summary>
		/// Grants a chain's nightmare chest, if it has one, and returns its id; null means no chest
		/// and nothing granted. One chest is added, with reward info in the same layout
		/// addNpcChainReward builds: the chain event id, scenario from the group identifier,
		/// "WinNightmare" in the reward type slot and the chest id in the reward value slot.
		/// </summary>
		public virtual string addNightmareChestReward(string chainEventId, double time)
		{
			string chest = this.queries.getNightmareChest(chainEventId);
			if (( chest == null ))
			{
				return null;
			}
			
			string scenario = this.queries.getGroupIdentifier(chainEventId);
			object rewardInfo = new DynamicObject(new int[]{110805653, 116883706, 320871881, 1072103810}, new object[]{chainEventId, scenario, "WinNightmare", chest}, new int[0], new double[0]);
			object chainEventsReward = new DynamicObject(new int[]{860273504}, new object[]{rewardInfo}, new int[0], new double[0]);
			this.chestsModule.addChests(chest, time, 1, chainEventsReward);
			return chest;
		}
		
		
		/// <summary>
		/// Pays out one reward definition, which must exist. When eventId names a stored chain, the
		/// reward's points go into that chain's score through addPoints, its refill adds recovery
		/// packs, and the chain's difficulty goes into the change reason. Resources are then scaled
		/// by resMultiplier and the reward goes to PlayerModule.addRewards. collectChainReward
		/// passes a null eventId, so those payouts skip points and refill and report no difficulty.
		/// </summary>
		public virtual void addNpcChainReward(double resMultiplier, string rewardId, string eventId, bool resourcesToDock, double time, string rewardType, string rewardValue, string chainEventId, int points)
		{
			object rewardDef = this.defStorage._get(new HxArray(new object[]{"npcChains", "rewards", rewardId}));
			if (( rewardDef == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:375: characters 34-84)");
			}
			
			// Work is done on the result of copyObjectDynamic, and the resources scaling below
			// writes into that object rather than into rewardDef.
			object reward = evtedor.core.CopyObject.copyObjectDynamic(rewardDef);
			// Concatenation with the empty string turns the int stage index into a string for the
			// change reason.
			string stage = Runtime.concat(string.Empty, Runtime.toString(((object) (this.queries.getCurrentStageIndex(chainEventId)) )));
			string questId = this.queries.getNpcChainQuestId(chainEventId);
			string scenario = this.queries.getGroupIdentifier(chainEventId);
			string difficulty = null;
			if (( eventId != null ))
			{
				object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
				object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
				if (( chain != null ))
				{
					difficulty = Runtime.toString(Runtime.getField(chain, "difficulty", 1200508475, true));
					object rewardPoints = Runtime.getField(reward, "points", 1999508003, true);
					if (( rewardPoints != null ))
					{
						// addPoints throws when the chain has no score entry, which aborts the
						// reward before anything is paid.
						this.addPoints(eventId, Runtime.toInt(rewardPoints), time);
					}
					
					object refill = Runtime.getField(reward, "refill", 2145617846, true);
					if (( refill != null ))
					{
						// The refill amount goes to recoveryPacks with the same NpcChain reason
						// used for the main payout.
						this.recoveryPacks.add(eventId, Runtime.toInt(refill), ResourceChangeReason.NpcChain(rewardType, rewardValue, chainEventId, ((object) (points) ), stage, difficulty, questId, scenario));
					}
					
				}
				
			}
			
			object resources = Runtime.getField(reward, "resources", 967890917, true);
			if (( resources != null ))
			{
				// Scaling happens after the points and refill steps, so resMultiplier affects only
				// the resources.
				Runtime.setField(reward, "resources", 967890917, ResourceTools.mul(resources, resMultiplier));
			}
			
			object rewardInfo = new DynamicObject(new int[]{110805653, 116883706, 320871881, 1072103810}, new object[]{chainEventId, scenario, rewardType, rewardValue}, new int[0], new double[0]);
			object chainEventsReward = new DynamicObject(new int[]{860273504}, new object[]{rewardInfo}, new int[0], new double[0]);
			this.playerModule.addRewards(reward, chainEventsReward, ResourceChangeReason.NpcChain(rewardType, rewardValue, chainEventId, ((object) (points) ), stage, difficulty, questId, scenario), resourcesToDock, time);
		}
		
		
		/// <summary>
		/// Lets SquadsRecoveryPacks charge packs for every stored chain id at time; with no
		/// npcChains map nothing runs.
		/// </summary>
		public virtual void updateRecovertPacks(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			if (( chains != null ))
			{
				int index = 0;
				HxArray eventIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chains);
				while (( index < eventIds.length ))
				{
					this.recoveryPacks.checkCharge(Runtime.toString(eventIds.__get(index++)), time);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Restores every squad of a chain after paying for it: useReal when spendReal is set,
		/// otherwise usePack at time. Payment comes first, so a failing payment leaves the squads
		/// untouched. Each squad then loses its hero's deathEndTime, its savedHeroHealth and its
		/// savedHealthes, gets its unit count set to full capacity, and finally resetEnergy clears
		/// cell energies.
		/// </summary>
		public virtual void recoverSquads(string eventId, bool spendReal, double time)
		{
			if (spendReal)
			{
				this.recoveryPacks.useReal(eventId);
			}
			else
			{
				this.recoveryPacks.usePack(eventId, time);
			}
			
			object squads = Runtime.getField(this.queries.getChainEvent(eventId), "squads", 1492251769, true);
			int index = 0;
			HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while (( index < keys.length ))
			{
				string squadId = Runtime.toString(keys.__get(index));
				index++;
				object squad = Reflect.field(squads, squadId);
				if (( Runtime.getField(squad, "heroId", 138734197, true) != null ))
				{
					// deathEndTime is deleted from the player's hero record, not from the squad,
					// so ensureTroopAllowed and allSquadsIsHealthy no longer see that hero as
					// dead.
					DataStorage heroStorage = this.storage;
					object heroId = Runtime.getField(squad, "heroId", 138734197, true);
					if (( heroId == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:431: characters 44-63)");
					}
					
					heroStorage._delete(new HxArray(new object[]{"self", "heroes", Std.@string(((object) (Runtime.toInt(heroId)) )), "deathEndTime"}));
					this.storage._delete(new HxArray(new object[]{"self", "npcChains", eventId, "squads", squadId, "savedHeroHealth"}));
				}
				
				if (( Runtime.getField(squad, "units", 652700015, true) != null ))
				{
					object units = Runtime.getField(squad, "units", 652700015, true);
					if (( units == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:436: characters 29-47)");
					}
					
					if (( ((HxArray) (Runtime.getField(units, "savedHealthes", 742213041, true)) ) != null ))
					{
						this.storage._delete(new HxArray(new object[]{"self", "npcChains", eventId, "squads", squadId, "units", "savedHealthes"}));
					}
					
					object unitDef = this.defStorage._get(new HxArray(new object[]{"units", Runtime.toString(Runtime.getField(units, "defId", 1461859584, true))}));
					if (( unitDef == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:440: characters 31-72)");
					}
					
					// Capacity depends on the player's own squad with the same id; without a
					// trainingGroundLevel there it throws.
					object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object playerSquads = ( (self != null) ? Runtime.getField(self, "squads", 1492251769, true) : null );
					object playerSquad = ( (playerSquads != null) ? Reflect.field(playerSquads, squadId) : null );
					object trainingGroundLevel = ( (playerSquad != null) ? ((object) (Runtime.getField_f(playerSquad, "trainingGroundLevel", 1854885251, true)) ) : null );
					if (( trainingGroundLevel == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:441: characters 35-95)");
					}
					
					int capacity = this.unitModule.calculateUnitCapacity(Runtime.toInt(trainingGroundLevel), unitDef);
					// The count is set, not added: a squad of 5 with capacity 20 ends at 20, and
					// one already at 20 stays there.
					this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "squads", squadId, "units", "count"}), ((object) (capacity) ));
				}
				
			}
			
			this.resetEnergy(eventId);
		}
		
		
		/// <summary>
		/// Recovers the chain's squads, spending a pack or real currency, then, if the chain is
		/// stored, sets its state to 3 and releases its heroes through unlockHeroes. Note the
		/// pairing: this method unlocks heroes, while unlockEvent below locks them.
		/// </summary>
		public virtual void lockEvent(string eventId, bool spendReal, double time)
		{
			this.recoverSquads(eventId, spendReal, time);
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			if (( ( (chains != null) ? Reflect.field(chains, eventId) : null ) != null ))
			{
				this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "state"}), ((object) (3) ));
				this.unlockHeroes(eventId);
			}
			
		}
		
		
		/// <summary>
		/// For a stored chain, locks every squad hero through lockHeroes and then sets state 1; a
		/// missing chain changes nothing. lockHeroes runs first, so if a squad has no hero it
		/// throws and the state is not written.
		/// </summary>
		public virtual void unlockEvent(string eventId, double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			if (( ( (chains != null) ? Reflect.field(chains, eventId) : null ) != null ))
			{
				this.lockHeroes(eventId, time);
				this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "state"}), ((object) (1) ));
			}
			
		}
		
		
		/// <summary>
		/// Writes the announcement inbox message for the first regular, enabled event with an inbox
		/// definition, in orderedKeys order, and stops there. Events without an inbox, explicit
		/// events and disabled regular ones are passed over; if none qualifies it throws. The
		/// message is keyed by the event id, so posting again replaces that event's earlier
		/// message.
		/// </summary>
		public virtual void postNpcChainInboxMessage(double time)
		{
			object events = this.defStorage._get(new HxArray(new object[]{"npcChains", "events"}));
			int index = 0;
			HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(events);
			while (( index < keys.length ))
			{
				string id = Runtime.toString(keys.__get(index));
				index++;
				object eventParams = this.queries.getEventParameters(id);
				Event @event = this.queries.getEvent(id);
				object inbox = Runtime.getField(Reflect.field(events, id), "inbox", 1041440582, true);
				if (( inbox == null ))
				{
					continue;
				}
				
				object startType = Runtime.getField(eventParams, "startType", 100428860, true);
				if (( Runtime.toString(Reflect.fields(startType).__get(0)) == "regular" ))
				{
					object regularParams = Runtime.getField(startType, "regular", 42488412, true);
					if (( ! (this.isRegularEventEnabled(time, @event, regularParams)) ))
					{
						continue;
					}
					
					object startData = this.getRegularChainStartData(time, @event, regularParams);
					double periodStartTime = Runtime.getField_f(startData, "periodStartTime", 687742030, true);
					Activity activity = this.getEventActivity(@event);
					object stage = this.getActivityStage(this.getEventActivity(@event));
					int stageIndex = ((HxArray) (Runtime.getField(stage, "stageDurations", 957253633, true)) ).length - 2;
					double noViolentStart = ActivityTools.getStageStartTime(this.getActivityStage(activity), stageIndex);
					// If this period's actual start (period start plus the penultimate-stage
					// offset) is already before time, the next period is announced instead.
					// Example: periodStartTime 10000, offset 300, time 10400 and period 86400:
					// 10300 < 10400, so periodStartTime becomes 96400.
					if (( ( periodStartTime + ( noViolentStart - ActivityTools.getStartTime(this.getActivityStage(this.getEventActivity(@event))) ) ) < time ))
					{
						periodStartTime += Runtime.getField_f(regularParams, "period", 991650049, true);
					}
					
					double announcementPeriod = Runtime.toDouble(this.defStorage._get(new HxArray(new object[]{"npcChains", "misc", "announcementPeriod"})));
					// The message shows from announcementPeriod before the period start until the
					// actual start. Continuing the example with announcementPeriod 3600:
					// displayTime 92800 and displayDuration 3900, so it ends at 96700 = 96400 +
					// 300.
					double displayTime = periodStartTime - announcementPeriod;
					Activity activity1 = this.getEventActivity(@event);
					object stage1 = this.getActivityStage(this.getEventActivity(@event));
					int stageIndex1 = ((HxArray) (Runtime.getField(stage1, "stageDurations", 957253633, true)) ).length - 2;
					double noViolentStart1 = ActivityTools.getStageStartTime(this.getActivityStage(activity1), stageIndex1);
					double displayDuration = announcementPeriod + ( noViolentStart1 - ActivityTools.getStartTime(this.getActivityStage(this.getEventActivity(@event))) );
					string title = Runtime.toString(Runtime.getField(inbox, "title", 272307608, true));
					string body = Runtime.toString(Runtime.getField(inbox, "description", 1595738364, true));
					string icon = Runtime.toString(Runtime.getField(inbox, "iconUrl", 1444097398, true));
					string localeUrl = Runtime.toString(Runtime.getField(inbox, "localeUrl", 443337461, true));
					// Holds the event id twice, the title, localeUrl, the kind "npcChain", icon
					// and body as text, plus displayDuration and displayTime as numbers.
					object message = new DynamicObject(new int[]{23515, 272307608, 443337461, 1292432058, 1444097398, 1595738364, 1614650898}, new object[]{id, title, localeUrl, "npcChain", icon, body, id}, new int[]{344854356, 1291635725}, new double[]{displayDuration, displayTime});
					this.storage._set(new HxArray(new object[]{"self", "inboxMessages", Runtime.toString(Runtime.getField(message, "id", 23515, true))}), message);
					return;
				}
				
			}
			
			throw HaxeException.wrap("Нет дефа регулярной новости");
		}
		
		
		/// <summary>
		/// Pays a stored reward entry and then removes it. The entry's multiplier, reward id, event
		/// id and points go to addNpcChainReward with resourcesToDock set, reward type
		/// "TopPosition" and the position as value; position 3.0 becomes "3". The entry is deleted
		/// only after the payout returns, so a throw there keeps it. A missing entry throws.
		/// </summary>
		public virtual void collectChainReward(string rewardId, double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewards = ( (self != null) ? Runtime.getField(self, "npcChainRewards", 651198116, true) : null );
			object reward = ( (rewards != null) ? Reflect.field(rewards, rewardId) : null );
			if (( reward != null ))
			{
				this.addNpcChainReward(Runtime.getField_f(reward, "rewardMultiplier", 2099529680, true), Runtime.toString(Runtime.getField(reward, "reward", 186260335, true)), null, true, time, "TopPosition", Std.@string(((object) (((int) (Runtime.getField_f(reward, "position", 1257939113, true)) )) )), Runtime.toString(Runtime.getField(reward, "eventId", 110805653, true)), ((int) (Runtime.getField_f(reward, "points", 1999508003, true)) ));
				this.storage._delete(new HxArray(new object[]{"self", "npcChainRewards", rewardId}));
			}
			else
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Npc chain reward with id = ", rewardId), " not found"));
			}
			
		}
		
		
		/// <summary>
		/// Staffs a chain's squads from a troop buffer. The chain must still accept squad changes
		/// and have cells left, and ensureTroopAllowed checks every squad before any is touched.
		/// Each squad then gets its units, its previous hero sent to storage, the new hero moved to
		/// storage and set by hireSquadHero. All unit costs go into one UnitRecruitingTransaction
		/// submitted once at the end with the ChainTroopsRecruit reason.
		/// </summary>
		public virtual void hireTroop(string eventId, evtedor.TroopBuffer troopBuffer, bool spendReal, double commandTime)
		{
			if (( ! (this.queries.canChangeSquads(eventId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Cant change squads of npc chain (", eventId), ")"));
			}
			
			if (this.queries.allCellsCompleted(eventId))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Cant change squads of completed npc chain (", eventId), ")"));
			}
			
			this.ensureTroopAllowed(eventId, troopBuffer);
			UnitRecruitingTransaction transaction = new UnitRecruitingTransaction(spendReal);
			object iterator = troopBuffer.iterator();
			while (Runtime.toBool(Runtime.callField(iterator, "hasNext", 407283053, ((object[]) (null) ))))
			{
				evtedor.SquadBuffer squadBuffer = ((evtedor.SquadBuffer) (Runtime.callField(iterator, "next", 1224901875, ((object[]) (null) ))) );
				this.hireSquadUnits(eventId, squadBuffer.squadId, squadBuffer.unitDefId, transaction);
				// The old squad hero goes to storage before the new one is set, because
				// hireSquadHero overwrites heroId and the old id would otherwise no longer be
				// reachable from the squad.
				this.moveSquadHeroToStorage(eventId, squadBuffer.squadId, commandTime);
				this.heroesModule.moveHeroToStorage(commandTime, Runtime.toInt(squadBuffer.heroId), null);
				this.hireSquadHero(eventId, squadBuffer.squadId, Runtime.toInt(squadBuffer.heroId), commandTime);
			}
			
			transaction.submit(this.playerModule, ResourceChangeReason.ChainTroopsRecruit);
		}
		
		
		/// <summary>
		/// Validates a troop buffer without writing anything: it must be fully staffed, and for
		/// each squad the hero must have no reason listed by queries.checkHeroes, must have no
		/// deathEndTime, and its unit must be allowed in the chain. The first failure throws with
		/// the hero id, the reason string checkHeroes gave, or the unit id.
		/// </summary>
		public virtual void ensureTroopAllowed(string eventId, evtedor.TroopBuffer troopBuffer)
		{
			if (( ! (troopBuffer.get_isStaffed()) ))
			{
				throw HaxeException.wrap("troopBuffer is not staffed");
			}
			
			// checkHeroes gives a map from hero id string to a reason string; a non-null reason
			// marks the hero as not allowed.
			object busyHeroes = this.queries.checkHeroes(eventId);
			object iterator = troopBuffer.iterator();
			while (Runtime.toBool(Runtime.callField(iterator, "hasNext", 407283053, ((object[]) (null) ))))
			{
				evtedor.SquadBuffer squadBuffer = ((evtedor.SquadBuffer) (Runtime.callField(iterator, "next", 1224901875, ((object[]) (null) ))) );
				if (( Runtime.toString(Reflect.field(busyHeroes, Std.@string(((object) (Runtime.toInt(squadBuffer.heroId)) )))) != null ))
				{
					throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat("Hero (", Runtime.toString(squadBuffer.heroId)), ") is not allowed ("), Runtime.toString(Reflect.field(busyHeroes, Std.@string(((object) (Runtime.toInt(squadBuffer.heroId)) ))))), ") in chain "), eventId));
				}
				
				object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object heroes = ( (self != null) ? Runtime.getField(self, "heroes", 138740456, true) : null );
				object hero = ( (heroes != null) ? Reflect.field(heroes, Std.@string(((object) (Runtime.toInt(squadBuffer.heroId)) ))) : null );
				if (( ( (hero != null) ? Runtime.getField(hero, "deathEndTime", 823340212, true) : null ) != null ))
				{
					throw HaxeException.wrap(Runtime.concat(Runtime.concat("Cant hire dead hero (", Runtime.toString(squadBuffer.heroId)), ") to npc chain"));
				}
				
				if (( ! (this.queries.canUseUnit(eventId, squadBuffer.unitDefId)) ))
				{
					throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat("Unit (", squadBuffer.unitDefId), ") is not allowed in chain "), eventId));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Sends the hero currently set in one squad back to storage. Any missing level on the way
		/// (chain, squads, squad or heroId) means there is no hero and nothing happens. The squad's
		/// heroId itself is kept.
		/// </summary>
		public virtual void moveSquadHeroToStorage(string eventId, int squadId, double commandTime)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
			object squads = ( (chain != null) ? Runtime.getField(chain, "squads", 1492251769, true) : null );
			object squad = ( (squads != null) ? Reflect.field(squads, Std.@string(((object) (squadId) ))) : null );
			object heroId = ( (squad != null) ? Runtime.getField(squad, "heroId", 138734197, true) : null );
			if (( heroId != null ))
			{
				this.heroesModule.moveHeroToStorage(commandTime, Runtime.toInt(heroId), null);
			}
			
		}
		
		
		/// <summary>
		/// Clears a squad's heroId while squads can still change. It neither moves the hero nor
		/// clears its npcChainId.
		/// </summary>
		public virtual void deleteSquadHero(string eventId, int squadId)
		{
			if (( ! (this.queries.canChangeSquads(eventId)) ))
			{
				throw HaxeException.wrap("You can't change hero at started event.");
			}
			
			this.storage._delete(new HxArray(new object[]{"self", "npcChains", eventId, "squads", Std.@string(((object) (squadId) )), "heroId"}));
		}
		
		
		/// <summary>
		/// Checks, in order, that squads can change, that checkHeroes has no reason against this
		/// hero and that the chain still has cells to complete. HeroesModule then removes the hero
		/// from NPC chain events before setSquadHero stores it here.
		/// </summary>
		public virtual void hireSquadHero(string eventId, int squadId, int heroId, double time)
		{
			if (( ! (this.queries.canChangeSquads(eventId)) ))
			{
				throw HaxeException.wrap("You can't change hero at started event.");
			}
			
			if (( Runtime.toString(Reflect.field(this.queries.checkHeroes(eventId), Std.@string(((object) (heroId) )))) != null ))
			{
				throw HaxeException.wrap("Attempt to set unavailable hero.");
			}
			
			if (this.queries.allCellsCompleted(eventId))
			{
				throw HaxeException.wrap("Attempt to set hero for completed event");
			}
			
			this.heroesModule.removeHeroFromNpcChainEvents(heroId);
			this.setSquadHero(eventId, squadId, Std.@string(((object) (heroId) )), time);
		}
		
		
		/// <summary>
		/// Writes a hero into a squad. HeroesModule must accept the hero as available at time;
		/// updateSquads then refreshes the squad layout while the event has not started, and the
		/// heroId is stored as an int parsed from the string before the hero is pulled out of clan
		/// war.
		/// </summary>
		public virtual void setSquadHero(string eventId, int squadId, string heroId, double time)
		{
			if (( ! (this.queries.canChangeSquads(eventId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat("Can't set hero \"", heroId), "\" to squad \""), Runtime.toString(((object) (squadId) ))), "\" for npcChain \""), eventId), "\""));
			}
			
			this.heroesModule.ensureRentedHeroAvailable(Runtime.toInt(Std.parseInt(heroId)), time);
			this.updateSquads(eventId);
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "squads", Std.@string(((object) (squadId) )), "heroId"}), Std.parseInt(heroId));
			this.clan.removeClanWarHero(Runtime.toInt(Std.parseInt(heroId)));
		}
		
		
		/// <summary>
		/// Computes the recruit data for one squad and applies it, which writes the squad's units
		/// and adds the data to the transaction.
		/// </summary>
		public virtual void hireSquadUnits(string eventId, int squadId, string unitDefId, UnitRecruitingTransaction transaction)
		{
			this.applyRecruitData(this.calculateUnitRecruit(eventId, squadId, unitDefId), eventId, squadId, unitDefId, transaction);
		}
		
		
		/// <summary>
		/// Asks UnitsModule what recruiting unitDefId into a squad involves, given the units
		/// already in the chain squad (null when it has none) and the trainingGroundLevel of the
		/// player's squad with the same id. Only reads storage. Throws when that player squad has
		/// no training ground level.
		/// </summary>
		public virtual object calculateUnitRecruit(string eventId, int squadId, string unitDefId)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
			object squads = ( (chain != null) ? Runtime.getField(chain, "squads", 1492251769, true) : null );
			object squad = ( (squads != null) ? Reflect.field(squads, Std.@string(((object) (squadId) ))) : null );
			object busySquad = ( (squad != null) ? Runtime.getField(squad, "units", 652700015, true) : null );
			object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object playerSquads = ( (self1 != null) ? Runtime.getField(self1, "squads", 1492251769, true) : null );
			object playerSquad = ( (playerSquads != null) ? Reflect.field(playerSquads, Std.@string(((object) (squadId) ))) : null );
			object trainingGroundLevel = ( (playerSquad != null) ? ((object) (Runtime.getField_f(playerSquad, "trainingGroundLevel", 1854885251, true)) ) : null );
			if (( trainingGroundLevel == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:603: characters 27-87)");
			}
			
			return this.unitModule.calculateUnitRecruit(unitDefId, busySquad, Runtime.toInt(trainingGroundLevel));
		}
		
		
		/// <summary>
		/// Totals the price of a troop buffer without changing anything: costs of all squads that
		/// have units are summed, refunds are summed separately, and the result is cost minus
		/// refund. Squads without units add nothing. Example: costs of 100 and 50 with a refund of
		/// 30 give 120.
		/// </summary>
		public virtual object calculateTroopRecruit(string eventId, evtedor.TroopBuffer hireBuffer)
		{
			object result = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			object refund = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			object iterator = hireBuffer.iterator();
			while (Runtime.toBool(Runtime.callField(iterator, "hasNext", 407283053, ((object[]) (null) ))))
			{
				evtedor.SquadBuffer squadBuffer = ((evtedor.SquadBuffer) (Runtime.callField(iterator, "next", 1224901875, ((object[]) (null) ))) );
				if (( ! (squadBuffer.get_hasUnits()) ))
				{
					continue;
				}
				
				object unitRecruitData = this.calculateUnitRecruit(eventId, squadBuffer.squadId, squadBuffer.unitDefId);
				result = ResourceTools.add(result, Runtime.getField(unitRecruitData, "cost", 1103412813, true));
				object unitRefund = Runtime.getField(unitRecruitData, "refund", 2146215032, true);
				if (( unitRefund != null ))
				{
					refund = ResourceTools.add(refund, unitRefund);
				}
				
			}
			
			return ResourceTools.sub(result, refund);
		}
		
		
		/// <summary>
		/// Turns recruit data into a stored unit count and records the data in the transaction.
		/// RecruitType index 1 adds the recruited count to the count already stored for the squad
		/// and throws if none is stored; indexes 0 and 2 take the recruited count as is; any other
		/// index leaves the count at 0.
		/// </summary>
		public virtual void applyRecruitData(object recruitData, string eventId, int squadId, string unitDefId, UnitRecruitingTransaction transaction)
		{
			int count = 0;
			switch (((evtedor.modules._UnitsModule.RecruitType) (Runtime.getField(recruitData, "type", 1292432058, true)) )._hx_index)
			{
				case 0:
				{
					count = ((int) (Runtime.getField_f(recruitData, "count", 1248019663, true)) );
					break;
				}
				
				
				case 1:
				{
					object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
					object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
					object squads = ( (chain != null) ? Runtime.getField(chain, "squads", 1492251769, true) : null );
					object squad = ( (squads != null) ? Reflect.field(squads, Std.@string(((object) (squadId) ))) : null );
					object units = ( (squad != null) ? Runtime.getField(squad, "units", 652700015, true) : null );
					object currentCount = ( (units != null) ? ((object) (Runtime.getField_f(units, "count", 1248019663, true)) ) : null );
					if (( currentCount == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:629: characters 36-107)");
					}
					
					// Example: 8 units stored and a recruit count of 4 give 12.
					count = Runtime.toInt(currentCount) + ((int) (Runtime.getField_f(recruitData, "count", 1248019663, true)) );
					break;
				}
				
				
				case 2:
				{
					count = ((int) (Runtime.getField_f(recruitData, "count", 1248019663, true)) );
					break;
				}
				
				
			}
			
			// The squad is written before the transaction sees the data, so a setSquadUnits
			// failure keeps this cost out of the transaction.
			this.setSquadUnits(eventId, squadId, unitDefId, count);
			transaction.add(recruitData);
		}
		
		
		/// <summary>
		/// Replaces a squad's units with a fresh record of defId and count. Squads must still be
		/// changeable and the unit allowed; updateSquads refreshes the layout first. Because the
		/// whole units object is replaced, any savedHealthes on the old one are dropped.
		/// </summary>
		public virtual void setSquadUnits(string eventId, int squadId, string unitDefId, int numUnits)
		{
			if (( ! (this.queries.canChangeSquads(eventId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat("Can't set unit \"", unitDefId), "\" to squad \""), Runtime.toString(((object) (squadId) ))), "\" for npcChain \""), eventId), "\""));
			}
			
			if (( ! (this.queries.canUseUnit(eventId, unitDefId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat("Attempt to hire unavailable unit for npcChainEvent. EventId: ", eventId), " unitDefId: "), unitDefId));
			}
			
			this.updateSquads(eventId);
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "squads", Std.@string(((object) (squadId) )), "units"}), ((object) (new DynamicObject(new int[]{1461859584}, new object[]{unitDefId}, new int[]{1248019663}, new double[]{numUnits})) ));
		}
		
		
		/// <summary>
		/// Marks the rest of a chain set when one of its events starts: every other stored chain
		/// whose definition has the same chainsSetId gets state 4. The current event is skipped, an
		/// event with no set id changes nothing, and a stored chain whose definition is missing
		/// throws. Example: starting e1 of set s1 sets state 4 on e2 in s1 but not on e3 in s2.
		/// </summary>
		public virtual void updateSetChains(string currentEventId)
		{
			object current = this.defStorage._get(new HxArray(new object[]{"npcChains", "events", currentEventId}));
			if (( current == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:662: characters 9-64)");
			}
			
			string setId = Runtime.toString(Runtime.getField(current, "chainsSetId", 1041121899, true));
			if (( setId != null ))
			{
				object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
				if (( chains == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:664: characters 28-46)");
				}
				
				int index = 0;
				HxArray ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chains);
				while (( index < ids.length ))
				{
					string id = Runtime.toString(ids.__get(index));
					index++;
					if (( id == currentEventId ))
					{
						continue;
					}
					
					object chainDef = this.defStorage._get(new HxArray(new object[]{"npcChains", "events", id}));
					if (( chainDef == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:667: characters 27-75)");
					}
					
					string chainSetId = Runtime.toString(Runtime.getField(chainDef, "chainsSetId", 1041121899, true));
					if (( ( chainSetId != null ) && ( chainSetId == setId ) ))
					{
						this.storage._set(new HxArray(new object[]{"self", "npcChains", id, "state"}), ((object) (4) ));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Switches a chain's difficulty and resets its squads. Choosing the difficulty already
		/// stored returns at once. Otherwise the new value is written and, for every squad, the
		/// heroId is deleted and any units are refunded at their buy cost before the units entry is
		/// deleted. Heroes keep their npcChainId tag here.
		/// </summary>
		public virtual void setUpChainEventDifficulty(string eventId, string difficulty)
		{
			bool unchanged = false;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chain = ( (chains != null) ? Reflect.field(chains, eventId) : null );
			// With no stored difficulty the choice always counts as a change, so the first
			// selection also clears the squads.
			if (( ( (chain != null) ? Runtime.toString(Runtime.getField(chain, "difficulty", 1200508475, true)) : null ) != null ))
			{
				object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object chains1 = ( (self1 != null) ? Runtime.getField(self1, "npcChains", 714946835, true) : null );
				object chain1 = ( (chains1 != null) ? Reflect.field(chains1, eventId) : null );
				unchanged = ( ( (chain1 != null) ? Runtime.toString(Runtime.getField(chain1, "difficulty", 1200508475, true)) : null ) == difficulty );
			}
			else
			{
				unchanged = false;
			}
			
			if (unchanged)
			{
				return;
			}
			
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "difficulty"}), ((object) (difficulty) ));
			object self2 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains2 = ( (self2 != null) ? Runtime.getField(self2, "npcChains", 714946835, true) : null );
			object chain2 = ( (chains2 != null) ? Reflect.field(chains2, eventId) : null );
			object squads = ( (chain2 != null) ? Runtime.getField(chain2, "squads", 1492251769, true) : null );
			if (( squads != null ))
			{
				int index = 0;
				HxArray squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				while (( index < squadIds.length ))
				{
					string squadId = Runtime.toString(squadIds.__get(index));
					index++;
					this.storage._delete(new HxArray(new object[]{"self", "npcChains", eventId, "squads", squadId, "heroId"}));
					// The squad is read again from storage after the heroId deletion, so the units
					// come from the current data.
					object self3 = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object chains3 = ( (self3 != null) ? Runtime.getField(self3, "npcChains", 714946835, true) : null );
					object chain3 = ( (chains3 != null) ? Reflect.field(chains3, eventId) : null );
					object squads3 = ( (chain3 != null) ? Runtime.getField(chain3, "squads", 1492251769, true) : null );
					object squad = ( (squads3 != null) ? Reflect.field(squads3, squadId) : null );
					object squadUnits = ( (squad != null) ? Runtime.getField(squad, "units", 652700015, true) : null );
					if (( squadUnits != null ))
					{
						object unitDef = this.defStorage._get(new HxArray(new object[]{"units", Runtime.toString(Runtime.getField(squadUnits, "defId", 1461859584, true))}));
						if (( unitDef == null ))
						{
							throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:682: characters 36-77)");
						}
						
						// Refund is ResourceTools.mul of the buyCost at the unit level the
						// research module reports now and the stored count, credited through
						// addResources with the UnitRecruitAbort reason.
						object recruitUnitCost = ResourceTools.mul(Runtime.getField(((HxArray) (Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(this.researchModule.queries.getUnitLevel(Runtime.toString(Runtime.getField(squadUnits, "defId", 1461859584, true)))), "buyCost", 185780403, true), ((int) (Runtime.getField_f(squadUnits, "count", 1248019663, true)) ));
						this.playerModule.addResources(recruitUnitCost, ResourceChangeReason.UnitRecruitAbort(Runtime.toString(Runtime.getField(squadUnits, "defId", 1461859584, true))));
					}
					
					this.storage._delete(new HxArray(new object[]{"self", "npcChains", eventId, "squads", squadId, "units"}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Queues an npcChainChangeRank service change addressed to the current user, with the
		/// event id and the rank as payload. The user id must be stored or this throws.
		/// </summary>
		public virtual void sendRankChanges(string eventId, int rank)
		{
			TransactionManager servicesManager = this.services;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			string userId = ( (self != null) ? Runtime.toString(Runtime.getField(self, "userId", 1106197254, true)) : null );
			if (( userId == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:692: characters 71-102)");
			}
			
			servicesManager.changes.push(evtedor.core.Change.CreateService("npcChainChangeRank", "user", userId, new DynamicObject(new int[]{110805653}, new object[]{eventId}, new int[]{1269058988}, new double[]{rank})));
		}
		
		
		/// <summary>
		/// Resets the urns of a nightmare event's chest and reports whether it did: false for an
		/// event that is not nightmare or has no chest.
		/// </summary>
		public virtual bool tryResetNightmareChest(string eventId)
		{
			if (( ! (this.queries.isNightmareEvent(eventId)) ))
			{
				return false;
			}
			
			string chestId = this.queries.getNightmareChest(eventId);
			if (( chestId == null ))
			{
				return false;
			}
			
			this.chestsModule.resetUrns(chestId);
			return true;
		}
		
		
		/// <summary>
		/// Starts a chain: canStartEvent must answer "none", heroes are locked, the chain's state
		/// must be 0, then the rank goes to services, beginTime is stored, the nightmare chest is
		/// reset, state becomes 1, the other chains of the set get state 4 and the event's own
		/// record is replaced.
		/// </summary>
		public virtual void startChainEvent(string eventId, double time)
		{
			string startResult = this.queries.canStartEvent(eventId);
			if (( startResult != "none" ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat("Не выполнены условия для начала цепочки с айди ", eventId), ": "), startResult));
			}
			
			// lockHeroes runs before the state check below, so on a chain whose state is not 0 the
			// heroes are locked before that check throws.
			this.lockHeroes(eventId, time);
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains = ( (self != null) ? Runtime.getField(self, "npcChains", 714946835, true) : null );
			object chainState = ( (chains != null) ? Reflect.field(chains, eventId) : null );
			// A missing chain gives null, which does not equal 0, so it throws here with the same
			// message as a chain already running.
			if (( ! (Runtime.eq(( (chainState != null) ? ((object) (Runtime.getField_f(chainState, "state", 67859985, true)) ) : null ), ((object) (0) ))) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Ивент цепочек ", eventId), " уже запущен "));
			}
			
			object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object chains1 = ( (self1 != null) ? Runtime.getField(self1, "npcChains", 714946835, true) : null );
			object chain = ( (chains1 != null) ? Reflect.field(chains1, eventId) : null );
			if (( chain == null ))
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:721: characters 26-69)");
			}
			
			string difficulty = Runtime.toString(Runtime.getField(chain, "difficulty", 1200508475, true));
			int difficultyRank;
			if (( ( difficulty != null ) && ( difficulty == "hard" ) ))
			{
				difficultyRank = 1;
			}
			else
			{
				difficultyRank = 0;
			}
			
			haxe.Log.trace.__hx_invoke2_o(0d, Runtime.concat("difficultyRank= ", Runtime.toString(((object) (difficultyRank) ))), 0d, new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"startChainEvent", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx"}, new int[]{1981972957}, new double[]{723d}));
			// The rank packs stage and difficulty: stage index times 100 plus 1 for "hard" and 0
			// otherwise. Example: stage 2 on hard gives 201; stage 0 on any other difficulty gives
			// 0.
			int nextRank = this.queries.getCurrentStageIndex(eventId) * 100 + difficultyRank;
			haxe.Log.trace.__hx_invoke2_o(0d, Runtime.concat("nextRank= ", Runtime.toString(((object) (nextRank) ))), 0d, new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"startChainEvent", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx"}, new int[]{1981972957}, new double[]{725d}));
			this.sendRankChanges(eventId, nextRank);
			// addPoints reads this beginTime to measure the score time.
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "beginTime"}), ((object) (time) ));
			this.tryResetNightmareChest(eventId);
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "state"}), ((object) (1) ));
			this.updateSetChains(eventId);
			Event chainEvent = this.queries.getEvent(eventId);
			// Overwrites the event's record with a new object holding one numeric field at 0, so a
			// score and scoreChangeTime written by addPoints earlier are dropped.
			chainEvent.storage._set(new HxArray(new object[]{"self", "events", chainEvent.eventId}), ((object) (new DynamicObject(new int[0], new object[0], new int[]{2027516754}, new double[1])) ));
		}
		
		
		/// <summary>
		/// Chooses nightmare cells for a chain without storing them. Cells of the chain definition
		/// that have a nightmareGroupId are grouped by it; cells without one are never chosen. One
		/// cell per group is picked with random(), and each chosen cell id maps to a new object
		/// holding a false flag and a numeric 0. No grouped cells give an empty object.
		/// </summary>
		public virtual object createNightmareCells(string eventId)
		{
			HxArray stageParams = new HxArray(new object[]{Runtime.toString(Runtime.getField(this.queries.getCurrentStage(eventId), "chain", 1169396993, true))});
			object posInfo = new DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"createNightmareCells", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx", stageParams}, new int[]{1981972957}, new double[]{735d});
			// The trace calls log the chain, the groups and the picks; they change no state.
			haxe.Log.trace.__hx_invoke2_o(0d, "select nightmare cells from ", 0d, posInfo);
			object nightmareCells = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			haxe.ds.IntMap groups = new haxe.ds.IntMap();
			object chainDef = this.queries.getChainDef(eventId);
			int index = 0;
			HxArray cellIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chainDef);
			while (( index < cellIds.length ))
			{
				string cellId = Runtime.toString(cellIds.__get(index));
				index++;
				object nightmareGroupId = Runtime.getField(Reflect.field(chainDef, cellId), "nightmareGroupId", 909044955, true);
				if (( nightmareGroupId != null ))
				{
					int groupId = Runtime.toInt(nightmareGroupId);
					// A group's list is created with its first cell, so cells keep their
					// orderedKeys order inside each group.
					if (( ! (groups.exists(groupId)) ))
					{
						groups.set(groupId, ((object) (new HxArray(new object[0])) ));
					}
					
					((HxArray) (groups.get(groupId)) ).push(cellId);
				}
				
			}
			
			HxArray groupsParams = new HxArray(new object[]{groups.toString()});
			object posInfo1 = new DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"createNightmareCells", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx", groupsParams}, new int[]{1981972957}, new double[]{750d});
			haxe.Log.trace.__hx_invoke2_o(0d, "nightmare cells groups = ", 0d, posInfo1);
			object groupKeys = new haxe.ds._IntMap.IntMapKeyIterator(groups);
			// Each group uses one random() call, taken in the IntMap's key order.
			while (Runtime.toBool(Runtime.callField(groupKeys, "hasNext", 407283053, ((object[]) (null) ))))
			{
				HxArray group = ((HxArray) (groups.get(Runtime.toInt(Runtime.callField(groupKeys, "next", 1224901875, ((object[]) (null) ))))) );
				// The index is the truncated product random() * group.length. A group of one
				// cell always gives index 0, so its only cell is always chosen. A group of 5 with
				// random() = 0.6 gives (int)(0.6 * 5) = 3, the fourth cell. Each group writes a
				// different key, so groups cannot overwrite each other's pick.
				Reflect.setField(nightmareCells, Runtime.toString(group.__get(((int) (this.random.random() * group.length) ))), new DynamicObject(new int[]{1749832776}, new object[]{false}, new int[]{1919096196}, new double[1]));
			}
			
			HxArray createdParams = new HxArray(new object[]{haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(nightmareCells)});
			object posInfo2 = new DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"createNightmareCells", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx", createdParams}, new int[]{1981972957}, new double[]{761d});
			haxe.Log.trace.__hx_invoke2_o(0d, "created nightmare cells = ", 0d, posInfo2);
			return nightmareCells;
		}
		
		
		/// <summary>
		/// Sets a nightmare cell's upgraded flag back to false; a cell that queries do not report
		/// as nightmare throws.
		/// </summary>
		public virtual void resetNightmareCellUpgradeFlag(string eventId, string cellId)
		{
			if (( ! (this.queries.isNightmareCell(eventId, cellId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat("Can't reset upgrade flag for (", eventId), ", "), cellId), ")"));
			}
			
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "nightmareCells", cellId, "upgraded"}), ((object) (false) ));
		}
		
		
		/// <summary>
		/// The only condition is that every cell is completed; whether nightmare cells already
		/// exist is not checked.
		/// </summary>
		public virtual bool canStartNightmare(string eventId)
		{
			return this.queries.allCellsCompleted(eventId);
		}
		
		
		/// <summary>
		/// Stores the completed cells list and mirrors its length as the score's progress. Example:
		/// three cell ids give progress 3.
		/// </summary>
		public virtual void setCompletedCells(string eventId, HxArray completedCells)
		{
			this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "completedCells"}), ((object) (completedCells) ));
			this.storage._set(new HxArray(new object[]{"self", "npcChainScores", eventId, "progress"}), ((object) (completedCells.length) ));
		}
		
		
		/// <summary>
		/// Records a finished cell. A nightmare cell gets its level raised by one over what queries
		/// report and its upgraded flag set, and the score's nightmareProgress is refreshed from
		/// queries after those writes. Any other cell is appended to the completed list.
		/// </summary>
		public virtual void completeCell(string eventId, string cellId)
		{
			if (this.queries.isNightmareCell(eventId, cellId))
			{
				int nightmareLevel = this.queries.getNightmareLevel(eventId, cellId) + 1;
				this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "nightmareCells", cellId, "level"}), ((object) (nightmareLevel) ));
				this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "nightmareCells", cellId, "upgraded"}), ((object) (true) ));
				int progress = this.queries.getNightmareProgress(eventId);
				this.storage._set(new HxArray(new object[]{"self", "npcChainScores", eventId, "nightmareProgress"}), ((object) (progress) ));
				return;
			}
			
			// The append goes to the result of copyObjectDynamic, and setCompletedCells writes it
			// back with the new progress. There is no duplicate check: completing the same cell
			// twice appends it twice and progress counts it twice.
			HxArray cells = ((HxArray) (evtedor.core.CopyObject.copyObjectDynamic(((HxArray) (Runtime.getField(this.queries.getChainEvent(eventId), "completedCells", 1701356294, true)) ))) );
			cells.push(cellId);
			this.setCompletedCells(eventId, cells);
		}
		
		
		/// <summary>
		/// Starts nightmare mode for a chain: throws when queries do not know the chain, returns
		/// false while cells remain, otherwise stores a new set of nightmare cells and returns
		/// true. When no cell has a nightmare group nothing is stored and it returns false. A
		/// repeated successful call replaces the stored nightmareCells with a fresh random pick.
		/// </summary>
		public virtual bool tryStartNightmare(string eventId)
		{
			haxe.Log.trace.__hx_invoke2_o(0d, "starting nightmare", 0d, new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"tryStartNightmare", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx"}, new int[]{1981972957}, new double[]{799d}));
			if (( ! (this.queries.hasEvent(eventId)) ))
			{
				throw HaxeException.wrap(Runtime.concat(Runtime.concat("Цепочка ", eventId), " не найдена"));
			}
			
			if (( ! (this.canStartNightmare(eventId)) ))
			{
				haxe.Log.trace.__hx_invoke2_o(0d, "Can't start nightmare! Not all cells is completed or nightmare already started.", 0d, new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"tryStartNightmare", "rambo.modules.npcChains.NpcChainModule", "NpcChainModule.hx"}, new int[]{1981972957}, new double[]{806d}));
				return false;
			}
			
			object nightmareCells = this.createNightmareCells(eventId);
			if (( Reflect.fields(nightmareCells).length > 0 ))
			{
				this.storage._set(new HxArray(new object[]{"self", "npcChains", eventId, "nightmareCells"}), nightmareCells);
				return true;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Lets NpcEventCreator rebuild the chain's squads only before the event starts; afterwards
		/// it does nothing, so a started chain keeps its squad layout.
		/// </summary>
		public virtual void updateSquads(string eventId)
		{
			if (this.queries.isEventStarted(eventId))
			{
				return;
			}
			
			this.npcEventCreator.updateSquads(eventId);
		}
		
		
		/// <summary>
		/// True only when every squad is fully fit: no savedHeroHealth, a hero set and without
		/// deathEndTime, units present at no less than the capacity for the player's training
		/// ground level, and no non-empty savedHealthes. The first failing squad returns false; a
		/// chain with no squads returns true. Example: capacity 20 with count 18 fails, count 20
		/// passes.
		/// </summary>
		public virtual bool allSquadsIsHealthy(string eventId)
		{
			object squads = Runtime.getField(this.queries.getChainEvent(eventId), "squads", 1492251769, true);
			int index = 0;
			HxArray keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while (( index < keys.length ))
			{
				string squadId = Runtime.toString(keys.__get(index));
				index++;
				object squad = Reflect.field(squads, squadId);
				if (( Runtime.getField(squad, "savedHeroHealth", 518482333, true) != null ))
				{
					return false;
				}
				
				if (( Runtime.getField(squad, "heroId", 138734197, true) == null ))
				{
					return false;
				}
				
				object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object heroes = ( (self != null) ? Runtime.getField(self, "heroes", 138740456, true) : null );
				// A player without a heroes map leaves hero null, which passes the deathEndTime
				// check.
				object hero = null;
				if (( heroes != null ))
				{
					object heroId = Runtime.getField(squad, "heroId", 138734197, true);
					if (( heroId == null ))
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:886: characters 40-59)");
					}
					
					hero = Reflect.field(heroes, Std.@string(((object) (Runtime.toInt(heroId)) )));
				}
				
				if (( ( (hero != null) ? Runtime.getField(hero, "deathEndTime", 823340212, true) : null ) != null ))
				{
					return false;
				}
				
				if (( Runtime.getField(squad, "units", 652700015, true) == null ))
				{
					return false;
				}
				
				object units = Runtime.getField(squad, "units", 652700015, true);
				if (( units == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:890: characters 25-43)");
				}
				
				object unitDef = this.defStorage._get(new HxArray(new object[]{"units", Runtime.toString(Runtime.getField(units, "defId", 1461859584, true))}));
				if (( unitDef == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:891: characters 27-68)");
				}
				
				object self1 = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object playerSquads = ( (self1 != null) ? Runtime.getField(self1, "squads", 1492251769, true) : null );
				object playerSquad = ( (playerSquads != null) ? Reflect.field(playerSquads, squadId) : null );
				object trainingGroundLevel = ( (playerSquad != null) ? ((object) (Runtime.getField_f(playerSquad, "trainingGroundLevel", 1854885251, true)) ) : null );
				if (( trainingGroundLevel == null ))
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcChainModule.hx:892: characters 31-91)");
				}
				
				int capacity = this.unitModule.calculateUnitCapacity(Runtime.toInt(trainingGroundLevel), unitDef);
				if (( ((int) (Runtime.getField_f(units, "count", 1248019663, true)) ) < capacity ))
				{
					return false;
				}
				
				HxArray savedHealths = ((HxArray) (Runtime.getField(units, "savedHealthes", 742213041, true)) );
				if (( ( savedHealths != null ) && ( savedHealths.length > 0 ) ))
				{
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Assigns a field from its name hash for Haxe reflection. Each stored field has one case;
		/// an unknown hash goes to the base class, so a field added to this class needs a case here
		/// to be settable this way.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 955131365:
				{
					this.recoveryPacks = ((SquadsRecoveryPacks) (value) );
					return value;
				}
				
				
				case 932127235:
				{
					this.random = ((RandomModule) (value) );
					return value;
				}
				
				
				case 1103259606:
				{
					this.clan = ((ClanModule) (value) );
					return value;
				}
				
				
				case 380091925:
				{
					this.statReporter = ((TransactionManager) (value) );
					return value;
				}
				
				
				case 545457238:
				{
					this.clientEventDispatcher = ((TransactionManager) (value) );
					return value;
				}
				
				
				case 192656043:
				{
					this.serverCommands = ((TransactionManager) (value) );
					return value;
				}
				
				
				case 715552357:
				{
					this.timeZoneModule = ((TimeZoneModule) (value) );
					return value;
				}
				
				
				case 2106764590:
				{
					this.heroAbilities = ((evtedor.modules.heroes.HeroAbilitiesModule) (value) );
					return value;
				}
				
				
				case 1506658740:
				{
					this.heroesModule = ((evtedor.modules.heroes.HeroesModule) (value) );
					return value;
				}
				
				
				case 2092304188:
				{
					this.consumablesModule = ((evtedor.modules.ConsumablesModule) (value) );
					return value;
				}
				
				
				case 1973298398:
				{
					this.chestsModule = ((evtedor.modules.chests.ChestsModule) (value) );
					return value;
				}
				
				
				case 1530489447:
				{
					this.researchModule = ((evtedor.modules.ResearchModule) (value) );
					return value;
				}
				
				
				case 1217801808:
				{
					this.unitModule = ((UnitsModule) (value) );
					return value;
				}
				
				
				case 1019532013:
				{
					this.playerModule = ((PlayerModule) (value) );
					return value;
				}
				
				
				case 322283827:
				{
					this.npcEventCreator = ((NpcEventCreator) (value) );
					return value;
				}
				
				
				case 1699451550:
				{
					this.services = ((TransactionManager) (value) );
					return value;
				}
				
				
				case 845725686:
				{
					this.defStorage = ((DefStorage) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((DataStorage) (value) );
					return value;
				}
				
				
				case 366842214:
				{
					this.queries = ((NpcChainQueries) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reads a member by name hash: method hashes return a Closure bound to this instance,
		/// field hashes return the field value, and other hashes go to the base class. The field
		/// hashes match those in __hx_setField.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 203976121:
				{
					return new haxe.lang.Closure(this, "allSquadsIsHealthy", 203976121);
				}
				
				
				case 1488296802:
				{
					return new haxe.lang.Closure(this, "updateSquads", 1488296802);
				}
				
				
				case 988423096:
				{
					return new haxe.lang.Closure(this, "tryStartNightmare", 988423096);
				}
				
				
				case 897556219:
				{
					return new haxe.lang.Closure(this, "completeCell", 897556219);
				}
				
				
				case 2068458056:
				{
					return new haxe.lang.Closure(this, "setCompletedCells", 2068458056);
				}
				
				
				case 1740020045:
				{
					return new haxe.lang.Closure(this, "canStartNightmare", 1740020045);
				}
				
				
				case 1244630966:
				{
					return new haxe.lang.Closure(this, "resetNightmareCellUpgradeFlag", 1244630966);
				}
				
				
				case 1492650574:
				{
					return new haxe.lang.Closure(this, "createNightmareCells", 1492650574);
				}
				
				
				case 28862043:
				{
					return new haxe.lang.Closure(this, "startChainEvent", 28862043);
				}
				
				
				case 1540362774:
				{
					return new haxe.lang.Closure(this, "tryResetNightmareChest", 1540362774);
				}
				
				
				case 743168079:
				{
					return new haxe.lang.Closure(this, "sendRankChanges", 743168079);
				}
				
				
				case 1818957361:
				{
					return new haxe.lang.Closure(this, "setUpChainEventDifficulty", 1818957361);
				}
				
				
				case 1721832011:
				{
					return new haxe.lang.Closure(this, "updateSetChains", 1721832011);
				}
				
				
				case 988841623:
				{
					return new haxe.lang.Closure(this, "setSquadUnits", 988841623);
				}
				
				
				case 2026618426:
				{
					return new haxe.lang.Closure(this, "applyRecruitData", 2026618426);
				}
				
				
				case 592879570:
				{
					return new haxe.lang.Closure(this, "calculateTroopRecruit", 592879570);
				}
				
				
				case 1978432980:
				{
					return new haxe.lang.Closure(this, "calculateUnitRecruit", 1978432980);
				}
				
				
				case 1636157033:
				{
					return new haxe.lang.Closure(this, "hireSquadUnits", 1636157033);
				}
				
				
				case 870971346:
				{
					return new haxe.lang.Closure(this, "setSquadHero", 870971346);
				}
				
				
				case 1066473536:
				{
					return new haxe.lang.Closure(this, "hireSquadHero", 1066473536);
				}
				
				
				case 1375631913:
				{
					return new haxe.lang.Closure(this, "deleteSquadHero", 1375631913);
				}
				
				
				case 56116221:
				{
					return new haxe.lang.Closure(this, "moveSquadHeroToStorage", 56116221);
				}
				
				
				case 1465310612:
				{
					return new haxe.lang.Closure(this, "ensureTroopAllowed", 1465310612);
				}
				
				
				case 934638334:
				{
					return new haxe.lang.Closure(this, "hireTroop", 934638334);
				}
				
				
				case 854473158:
				{
					return new haxe.lang.Closure(this, "collectChainReward", 854473158);
				}
				
				
				case 107563809:
				{
					return new haxe.lang.Closure(this, "postNpcChainInboxMessage", 107563809);
				}
				
				
				case 911019702:
				{
					return new haxe.lang.Closure(this, "unlockEvent", 911019702);
				}
				
				
				case 816220207:
				{
					return new haxe.lang.Closure(this, "lockEvent", 816220207);
				}
				
				
				case 349064765:
				{
					return new haxe.lang.Closure(this, "recoverSquads", 349064765);
				}
				
				
				case 1286361153:
				{
					return new haxe.lang.Closure(this, "updateRecovertPacks", 1286361153);
				}
				
				
				case 991080688:
				{
					return new haxe.lang.Closure(this, "addNpcChainReward", 991080688);
				}
				
				
				case 1454916146:
				{
					return new haxe.lang.Closure(this, "addNightmareChestReward", 1454916146);
				}
				
				
				case 793921316:
				{
					return new haxe.lang.Closure(this, "addPoints", 793921316);
				}
				
				
				case 1224084086:
				{
					return new haxe.lang.Closure(this, "resetNpcChainCellBattleProgress", 1224084086);
				}
				
				
				case 458042359:
				{
					return new haxe.lang.Closure(this, "resetEnergy", 458042359);
				}
				
				
				case 371806554:
				{
					return new haxe.lang.Closure(this, "getChainLevels", 371806554);
				}
				
				
				case 1848706417:
				{
					return new haxe.lang.Closure(this, "getRegularChainStartData", 1848706417);
				}
				
				
				case 1111405772:
				{
					return new haxe.lang.Closure(this, "getSpoilTime", 1111405772);
				}
				
				
				case 700680523:
				{
					return new haxe.lang.Closure(this, "spawnExplicitEvent", 700680523);
				}
				
				
				case 287354617:
				{
					return new haxe.lang.Closure(this, "spawnRegularEvent", 287354617);
				}
				
				
				case 303128683:
				{
					return new haxe.lang.Closure(this, "isRegularEventEnabledById", 303128683);
				}
				
				
				case 2069965369:
				{
					return new haxe.lang.Closure(this, "isRegularEventEnabled", 2069965369);
				}
				
				
				case 2054575792:
				{
					return new haxe.lang.Closure(this, "getRegularParameters", 2054575792);
				}
				
				
				case 1386659053:
				{
					return new haxe.lang.Closure(this, "spawnChains", 1386659053);
				}
				
				
				case 887619845:
				{
					return new haxe.lang.Closure(this, "finishChains", 887619845);
				}
				
				
				case 1056605388:
				{
					return new haxe.lang.Closure(this, "unlockHeroes", 1056605388);
				}
				
				
				case 267630814:
				{
					return new haxe.lang.Closure(this, "unlockHero", 267630814);
				}
				
				
				case 621370482:
				{
					return new haxe.lang.Closure(this, "removeAllHeroesFromChain", 621370482);
				}
				
				
				case 157200633:
				{
					return new haxe.lang.Closure(this, "removeHeroFromChain", 157200633);
				}
				
				
				case 1391154483:
				{
					return new haxe.lang.Closure(this, "lockHeroes", 1391154483);
				}
				
				
				case 170905989:
				{
					return new haxe.lang.Closure(this, "lockHero", 170905989);
				}
				
				
				case 1566025765:
				{
					return new haxe.lang.Closure(this, "cleanupScores", 1566025765);
				}
				
				
				case 41848416:
				{
					return new haxe.lang.Closure(this, "cleanupRewards", 41848416);
				}
				
				
				case 926053179:
				{
					return new haxe.lang.Closure(this, "updateChains", 926053179);
				}
				
				
				case 955131365:
				{
					return this.recoveryPacks;
				}
				
				
				case 932127235:
				{
					return this.random;
				}
				
				
				case 1103259606:
				{
					return this.clan;
				}
				
				
				case 380091925:
				{
					return this.statReporter;
				}
				
				
				case 545457238:
				{
					return this.clientEventDispatcher;
				}
				
				
				case 192656043:
				{
					return this.serverCommands;
				}
				
				
				case 715552357:
				{
					return this.timeZoneModule;
				}
				
				
				case 2106764590:
				{
					return this.heroAbilities;
				}
				
				
				case 1506658740:
				{
					return this.heroesModule;
				}
				
				
				case 2092304188:
				{
					return this.consumablesModule;
				}
				
				
				case 1973298398:
				{
					return this.chestsModule;
				}
				
				
				case 1530489447:
				{
					return this.researchModule;
				}
				
				
				case 1217801808:
				{
					return this.unitModule;
				}
				
				
				case 1019532013:
				{
					return this.playerModule;
				}
				
				
				case 322283827:
				{
					return this.npcEventCreator;
				}
				
				
				case 1699451550:
				{
					return this.services;
				}
				
				
				case 845725686:
				{
					return this.defStorage;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 366842214:
				{
					return this.queries;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls a method by name hash, converting each dynargs entry with Runtime to the parameter
		/// type in declaration order. Methods with results return them directly; void ones break
		/// out and reach the null return below. Unknown hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 203976121:
				{
					return this.allSquadsIsHealthy(Runtime.toString(dynargs[0]));
				}
				
				
				case 1488296802:
				{
					this.updateSquads(Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 988423096:
				{
					return this.tryStartNightmare(Runtime.toString(dynargs[0]));
				}
				
				
				case 897556219:
				{
					this.completeCell(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 2068458056:
				{
					this.setCompletedCells(Runtime.toString(dynargs[0]), ((HxArray) (dynargs[1]) ));
					break;
				}
				
				
				case 1740020045:
				{
					return this.canStartNightmare(Runtime.toString(dynargs[0]));
				}
				
				
				case 1244630966:
				{
					this.resetNightmareCellUpgradeFlag(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 1492650574:
				{
					return this.createNightmareCells(Runtime.toString(dynargs[0]));
				}
				
				
				case 28862043:
				{
					this.startChainEvent(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 1540362774:
				{
					return this.tryResetNightmareChest(Runtime.toString(dynargs[0]));
				}
				
				
				case 743168079:
				{
					this.sendRankChanges(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1818957361:
				{
					this.setUpChainEventDifficulty(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 1721832011:
				{
					this.updateSetChains(Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 988841623:
				{
					this.setSquadUnits(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]), Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 2026618426:
				{
					this.applyRecruitData(dynargs[0], Runtime.toString(dynargs[1]), Runtime.toInt(dynargs[2]), Runtime.toString(dynargs[3]), ((UnitRecruitingTransaction) (dynargs[4]) ));
					break;
				}
				
				
				case 592879570:
				{
					return this.calculateTroopRecruit(Runtime.toString(dynargs[0]), ((evtedor.TroopBuffer) (dynargs[1]) ));
				}
				
				
				case 1978432980:
				{
					return this.calculateUnitRecruit(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]));
				}
				
				
				case 1636157033:
				{
					this.hireSquadUnits(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]), ((UnitRecruitingTransaction) (dynargs[3]) ));
					break;
				}
				
				
				case 870971346:
				{
					this.setSquadHero(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]), Runtime.toDouble(dynargs[3]));
					break;
				}
				
				
				case 1066473536:
				{
					this.hireSquadHero(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toInt(dynargs[2]), Runtime.toDouble(dynargs[3]));
					break;
				}
				
				
				case 1375631913:
				{
					this.deleteSquadHero(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 56116221:
				{
					this.moveSquadHeroToStorage(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 1465310612:
				{
					this.ensureTroopAllowed(Runtime.toString(dynargs[0]), ((evtedor.TroopBuffer) (dynargs[1]) ));
					break;
				}
				
				
				case 934638334:
				{
					this.hireTroop(Runtime.toString(dynargs[0]), ((evtedor.TroopBuffer) (dynargs[1]) ), Runtime.toBool(dynargs[2]), Runtime.toDouble(dynargs[3]));
					break;
				}
				
				
				case 854473158:
				{
					this.collectChainReward(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 107563809:
				{
					this.postNpcChainInboxMessage(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 911019702:
				{
					this.unlockEvent(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 816220207:
				{
					this.lockEvent(Runtime.toString(dynargs[0]), Runtime.toBool(dynargs[1]), Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 349064765:
				{
					this.recoverSquads(Runtime.toString(dynargs[0]), Runtime.toBool(dynargs[1]), Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 1286361153:
				{
					this.updateRecovertPacks(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 991080688:
				{
					this.addNpcChainReward(Runtime.toDouble(dynargs[0]), Runtime.toString(dynargs[1]), Runtime.toString(dynargs[2]), Runtime.toBool(dynargs[3]), Runtime.toDouble(dynargs[4]), Runtime.toString(dynargs[5]), Runtime.toString(dynargs[6]), Runtime.toString(dynargs[7]), Runtime.toInt(dynargs[8]));
					break;
				}
				
				
				case 1454916146:
				{
					return this.addNightmareChestReward(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
				}
				
				
				case 793921316:
				{
					this.addPoints(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 1224084086:
				{
					this.resetNpcChainCellBattleProgress(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 458042359:
				{
					this.resetEnergy(Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 371806554:
				{
					return this.getChainLevels(Runtime.toString(dynargs[0]));
				}
				
				
				case 1848706417:
				{
					return this.getRegularChainStartData(Runtime.toDouble(dynargs[0]), ((Event) (dynargs[1]) ), dynargs[2]);
				}
				
				
				case 1111405772:
				{
					return this.getSpoilTime(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
				}
				
				
				case 700680523:
				{
					return this.spawnExplicitEvent(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]), Runtime.toInt(dynargs[2]));
				}
				
				
				case 287354617:
				{
					return this.spawnRegularEvent(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]), Runtime.toInt(dynargs[2]), dynargs[3]);
				}
				
				
				case 303128683:
				{
					return this.isRegularEventEnabledById(Runtime.toDouble(dynargs[0]), Runtime.toString(dynargs[1]));
				}
				
				
				case 2069965369:
				{
					return this.isRegularEventEnabled(Runtime.toDouble(dynargs[0]), ((Event) (dynargs[1]) ), dynargs[2]);
				}
				
				
				case 2054575792:
				{
					return this.getRegularParameters(dynargs[0]);
				}
				
				
				case 1386659053:
				{
					this.spawnChains(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 887619845:
				{
					this.finishChains(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 1056605388:
				{
					this.unlockHeroes(Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 267630814:
				{
					this.unlockHero(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 621370482:
				{
					this.removeAllHeroesFromChain(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 157200633:
				{
					this.removeHeroFromChain(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]), Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 1391154483:
				{
					this.lockHeroes(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 170905989:
				{
					this.lockHero(Runtime.toString(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]), Runtime.toDouble(dynargs[3]));
					break;
				}
				
				
				case 1566025765:
				{
					this.cleanupScores(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 41848416:
				{
					this.cleanupRewards(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 926053179:
				{
					this.updateChains(Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Result for every void method reached through the switch.
			return null;
		}
		
		
		/// <summary>
		/// Appends the names of the 19 stored fields, then the base class's, so reflection over
		/// field names sees all of them; methods are not listed.
		/// </summary>
		public override void __hx_getFields(HxArray baseArr)
		{
			baseArr.push("recoveryPacks");
			baseArr.push("random");
			baseArr.push("clan");
			baseArr.push("statReporter");
			baseArr.push("clientEventDispatcher");
			baseArr.push("serverCommands");
			baseArr.push("timeZoneModule");
			baseArr.push("heroAbilities");
			baseArr.push("heroesModule");
			baseArr.push("consumablesModule");
			baseArr.push("chestsModule");
			baseArr.push("researchModule");
			baseArr.push("unitModule");
			baseArr.push("playerModule");
			baseArr.push("npcEventCreator");
			baseArr.push("services");
			baseArr.push("defStorage");
			baseArr.push("storage");
			baseArr.push("queries");
			base.__hx_getFields(baseArr);
		}
	}
}
