/*
 * Keeps the player's hero records under self.heroes in context.storage and changes them through
 * storage._set and storage._delete, each call taking an array that is the key path. It covers
 * adding heroes (plain, boosted, rentable, or assembled from parts), placing them on a map or in a
 * squad, taking them off again, removing them for good, and death cooldowns. Most methods read
 * nested dynamic data with null-checked field lookups and throw a wrapped exception when a
 * required value is missing. All additions go through addBoostedHeroInternal, which checks
 * rentable rules, creates the record through heroManager, pushes an AddHero event and calls each
 * heroAdded listener. Taking a placed hero off a map settles resource-generator bonuses in
 * removeHeroFromMap before the map fields are cleared, so placeTime and mapId must still be
 * present at that point.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.modules.heroes
{
	/// <summary>
	/// Works as a facade over heroManager (creates records), queries (availability checks) and
	/// heroesRent (rent state), all built in the initializer from one shared context, and reads
	/// other modules through context.modules.
	/// </summary>
	public class HeroesModule : haxe.lang.HxObject
	{
		/// <summary>
		/// Builds an instance without running the initializer, so all five fields stay null until
		/// they are assigned, for example through __hx_setField.
		/// </summary>
		public HeroesModule(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Normal construction: all setup is done by the static initializer below, which receives
		/// this instance.
		/// </summary>
		public HeroesModule(evtedor.Context context, evtedor.modules.npcChains.NpcChainQueries chainQueries)
		{
			evtedor.modules.heroes.HeroesModule.__hx_ctor_rambo_modules_heroes_HeroesModule(this, context, chainQueries);
		}
		
		
		/// <summary>
		/// The order of steps matters: heroesRent is created before queries because HeroesQueries
		/// takes it as an argument, and context.modules.player must already exist because its
		/// playerQueries is read here. heroAdded starts as an empty listener list.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroesModule(evtedor.modules.heroes.HeroesModule __hx_this, evtedor.Context context, evtedor.modules.npcChains.NpcChainQueries chainQueries)
		{
			haxe.root.Array initialHeroAdded = new haxe.root.Array(new object[]{});
			__hx_this.heroAdded = initialHeroAdded;
			__hx_this.context = context;
			__hx_this.heroManager = new evtedor.modules.heroes.HeroManager(context);
			__hx_this.heroesRent = new evtedor.modules.heroes.HeroesRentModule(context.@storage, context.@defs);
			__hx_this.queries = new evtedor.modules.heroes.HeroesQueries(context.@storage, context.@defs, chainQueries, context.@modules.player.playerQueries, __hx_this.heroesRent);
		}
		
		
		/// <summary>
		/// Adds an ordinary hero and reports a reveal stat for it. Rentable hero defs are refused
		/// here, because they need rent data and must come through addRentableHero. The time
		/// argument is passed in the randomSeed position of addBoostedHeroInternal, and the new
		/// record's heroId is returned.
		/// </summary>
		public virtual int addHero(string heroDefId, object reason, double time, object boost)
		{
			if (this.heroesRent.isHeroRentableByDef(heroDefId)) 
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Cant add rentable hero ", heroDefId), " as common hero"));
			}
			
			// No rent data is passed, so ensureCanAddHero inside this call only checks the
			// rentable rules, and those have already been ruled out above.
			object addedHero = this.addBoostedHeroInternal(heroDefId, time, boost, null);
			// The stat is built only after the record exists, because it reads defId, level and
			// fusionCounter from that record.
			this.reportAddHeroStat(addedHero, reason);
			return ((int) (haxe.lang.Runtime.getField_f(addedHero, "heroId", 138734197, true)) );
		}
		
		
		/// <summary>
		/// Builds a HeroRevealStat from the hero's defId, level and fusionCounter, together with
		/// the reason, the storage and the player module. The value that is created is not kept or
		/// returned here.
		/// </summary>
		public virtual void reportAddHeroStat(object hero, object reason)
		{
			evtedor.modules.stats._HeroRevealStat.HeroRevealStat_Impl_._new(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), ((object) (((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )) ), ((object) (((int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) )) ), reason, this.context.@storage, this.context.@modules.player);
		}
		
		
		/// <summary>
		/// Adds a hero with no boost and no rent data. For a rentable def this always throws,
		/// because ensureCanAddRentableHero rejects a null rentData.
		/// </summary>
		public virtual object addHeroInternal(string heroDefId, double randomSeed)
		{
			return this.addBoostedHeroInternal(heroDefId, randomSeed, null, null);
		}
		
		
		/// <summary>
		/// The common path for every addition. It validates the def, lets heroManager create and
		/// store the record, pushes an AddHero command event, calls every heroAdded listener with
		/// the new record, and then returns the record. If validation throws, nothing is created
		/// and no event is pushed.
		/// </summary>
		public virtual object addBoostedHeroInternal(string heroDefId, double randomSeed, object boost, object rentData)
		{
			this.ensureCanAddHero(heroDefId, rentData);
			
			object addedHero = this.heroManager.addHero(heroDefId, randomSeed, boost, rentData);
			// The event is pushed before the listeners run, so a listener that throws leaves the
			// event already queued.
			this.context.@modules.commandEvents.events.push(evtedor.Event.AddHero(heroDefId));
			
			// The listener list is read from the field once, but its length is checked again on
			// each pass. A listener added to that same array during the loop is therefore also
			// called in this round.
			int index = 0;
			haxe.root.Array listeners = this.heroAdded;
			while (index < listeners.length)
			{
				haxe.lang.Function listener = ((haxe.lang.Function) (listeners.__get(index)) );
				// The index moves forward before the call, so the loop ends normally even if a
				// listener removes entries.
				index = index + 1;
				listener.__hx_invoke1_o(0.0, addedHero);
			}
			
			return addedHero;
		}
		
		
		/// <summary>
		/// Only rentable defs are checked. Any other def passes without checks, and rentData is
		/// ignored for it.
		/// </summary>
		public virtual void ensureCanAddHero(string heroDefId, object rentData)
		{
			if (this.heroesRent.isHeroRentableByDef(heroDefId)) 
			{
				this.ensureCanAddRentableHero(heroDefId, rentData);
			}
		}
		
		
		/// <summary>
		/// A player may hold at most one hero of a rentable def, and that hero must start with rent
		/// data. With the same def already owned, it throws even when rentData is given.
		/// hasHeroByDef itself throws if self.heroes is missing.
		/// </summary>
		public virtual void ensureCanAddRentableHero(string heroDefId, object rentData)
		{
			if (this.hasHeroByDef(heroDefId)) 
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("Already has rentable hero ", heroDefId));
			}
			
			if (rentData == null) 
			{
				throw haxe.lang.HaxeException.wrap("Rentable hero requires initial HeroRentData");
			}
		}
		
		
		/// <summary>
		/// Clears the isNew flag of a hero. A missing self, heroes map or hero record, or an isNew
		/// that is null or false, all leave storage untouched without an error.
		/// </summary>
		public virtual void markHeroAsViewed(int heroId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			object isNew = ( hero != null ) ? haxe.lang.Runtime.getField(hero, "isNew", 1095891606, true) : null;
			if (isNew != null && haxe.lang.Runtime.toBool(isNew)) 
			{
				// The isNew field is deleted rather than set to false, so a flag that has been
				// viewed is simply absent from the record.
				this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "isNew"}));
			}
		}
		
		
		/// <summary>
		/// Returns true only when the player has a clanId and the hero record has a mapItemId but
		/// no mapId. If there is no clan, or no hero record, it returns false.
		/// </summary>
		public virtual bool isClanMapHero(int heroId)
		{
			bool ret = false;
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			// The clan check comes first, so a player without a clan never has the hero record
			// looked up.
			if (( ( selfData != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(selfData, "clanId", 84724049, true)) : null ) == null) 
			{
				return false;
			}
			
			object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			if (hero != null) 
			{
				ret = haxe.lang.Runtime.getField(hero, "mapItemId", 1810434954, true) != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)) == null;
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Places a hero on the current map at cell position x, y. It checks availability and that
		/// the hero is not dead, creates a hero-place map item, then records mapItemId, placeTime
		/// and mapId on the hero. If the current map is tied to a global-map cell of type mine, it
		/// also stores the last placement on that open cell.
		/// </summary>
		public virtual void placeHero(double time, int heroId, int x, int y)
		{
			// Runs before any write, so a hero that is unavailable leaves both the map and the
			// hero record unchanged.
			this.queries.checkHeroAvailability(heroId, time);
			
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			// A hero that still has a deathEndTime cannot be placed; tickHeroDeath or
			// speedUpHeroDeath clear that field first.
			if (( ( hero != null ) ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null ) != null) 
			{
				throw haxe.lang.HaxeException.wrap("Нельзя поставить мёртвого героя");
			}
			
			// The map module creates the item and returns its id. That id is what
			// moveHeroToStorage later uses to delete the item again.
			int mapItemId = this.context.@modules.map.createHeroPlace(time, heroId, x, y);
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}), ((object) (mapItemId) ));
			// placeTime is the earliest moment counted by getResGeneratorHeroBonus when bonuses
			// are settled later.
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}), ((object) (time) ));
			evtedor.core.DataStorage dataStorage = this.context.@storage;
			haxe.root.Array mapIdKey = new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapId"});
			object mapData = haxe.lang.Runtime.getField(this.context.@storage.data, "map", 5442204, true);
			string currentMapId = ( mapData != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapData, "id", 23515, true)) : null;
			string mapIdValue = null;
			// The map id must be present. If it is missing, the method throws after the map item,
			// mapItemId and placeTime have already been written.
			if (currentMapId != null) 
			{
				mapIdValue = currentMapId;
			}
			else 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:114: characters 56-90)");
			}
			
			dataStorage._set(mapIdKey, ((object) (mapIdValue) ));
			object mapData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "map", 5442204, true);
			// A map with no cellId is not tied to a global-map cell, and placement ends after the
			// mapId write.
			string cellId = ( mapData1 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapData1, "cellId", 75664925, true)) : null;
			if (cellId != null) 
			{
				object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
				object globalMap = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "globalMap", 1487753465, true) : null;
				object openCells = ( globalMap != null ) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object openCell = null;
				if (openCells != null) 
				{
					openCell = haxe.root.Reflect.field(openCells, cellId);
				}
				
				// When the map names a cell, that cell must be open in self.globalMap.openCells
				// and defined under defs globalMap.cells, otherwise the method throws.
				if (openCell == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:118: characters 24-91)");
				}
				
				object cellDef = this.context.@defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
				if (cellDef == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:119: characters 27-82)");
				}
				
				// Only cells whose def type is "mine" get lastHeroPlaceData. Other cell types
				// record nothing more.
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "mine") 
				{
					evtedor.core.DataStorage cellStorage = this.context.@storage;
					// The record holds the placement coordinates as doubles, wrapped with the hero
					// id, and replaces any earlier placement data on that cell.
					object position = new haxe.lang.DynamicObject(new int[0], new object[0], new int[]{120, 121}, new double[]{((double) (x) ), ((double) (y) )});
					object placeData = new haxe.lang.DynamicObject(new int[]{1216652318}, new object[]{position}, new int[]{138734197}, new double[]{((double) (heroId) )});
					cellStorage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "lastHeroPlaceData"}), placeData);
				}
			}
		}
		
		
		/// <summary>
		/// Throws unless heroesRent reports the hero as available at the given time. It changes
		/// nothing.
		/// </summary>
		public virtual void ensureRentedHeroAvailable(int heroId, double time)
		{
			if ((! (this.heroesRent.heroAvailable(heroId, time)) )) 
			{
				throw haxe.lang.HaxeException.wrap("Rented hero unavailable");
			}
		}
		
		
		/// <summary>
		/// Sends the hero assigned to a squad back to storage through moveHeroToStorage. If the
		/// squad, or its heroId, is missing, nothing happens.
		/// </summary>
		public virtual void moveSquadHeroToStorage(int squadId, double time)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object squads = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "squads", 1492251769, true) : null;
			object squad = ( squads != null ) ? haxe.root.Reflect.field(squads, haxe.root.Std.@string(((object) (squadId) ))) : null;
			object squadHeroId = ( squad != null ) ? haxe.lang.Runtime.getField(squad, "heroId", 138734197, true) : null;
			if (squadHeroId != null) 
			{
				this.moveHeroToStorage(time, haxe.lang.Runtime.toInt(squadHeroId), null);
			}
		}
		
		
		/// <summary>
		/// Puts a hero into a squad after the availability check and stamps placeTime on the hero.
		/// A hero already in that squad is replaced, and that hero's own record is not touched.
		/// </summary>
		public virtual void setHeroToSquad(double time, int squadId, int heroId)
		{
			this.queries.checkHeroAvailability(heroId, time);
			
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}), ((object) (time) ));
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "squads", haxe.root.Std.@string(((object) (squadId) )), "heroId"}), ((object) (heroId) ));
		}
		
		
		/// <summary>
		/// Takes off every hero whose mapId equals the given id, each through removeHeroFromMap, so
		/// their bonuses are settled one by one. It throws if self.heroes is missing.
		/// </summary>
		public virtual void clearHeroesFromMap(double time, string mapId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			if (heroes == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:143: characters 22-61)");
			}
			
			int index = 0;
			// The keys are collected once before the loop. removeHeroFromMap only deletes fields
			// inside a record, so the key list stays valid while the loop runs.
			haxe.root.Array heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			while (index < heroIds.length)
			{
				string id = haxe.lang.Runtime.toString(heroIds.__get(index));
				index = index + 1;
				string heroMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.field(heroes, id), "mapId", 52439447, true));
				if (heroMapId != null && heroMapId == mapId) 
				{
					// Hero keys are string forms of integer ids, so they are parsed back to int
					// for the call.
					this.removeHeroFromMap(time, haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(id)));
				}
			}
		}
		
		
		/// <summary>
		/// A null labelId removes the label field. Any other value overwrites it.
		/// </summary>
		public virtual void setHeroLabel(int heroId, string labelId)
		{
			if (labelId == null) 
			{
				this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "label"}));
			}
			else 
			{
				this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "label"}), ((object) (labelId) ));
			}
		}
		
		
		/// <summary>
		/// Sums the bonus that one skill adds to a mine for a given resource type. A hero without
		/// placeTime yields 0. Each resGenIncrease effect of the skill counts if its resourceId is
		/// null, meaning any resource, or equals resType. The skill's effects list must exist in
		/// defs or it throws.
		/// </summary>
		public virtual int calculateHeroSkillMineBonus(object hero, string skillId, int slotLevel, string resType, int capacity, int rate, double commandTime, double lastTributeTime)
		{
			int bonus = 0;
			if (haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true) != null) 
			{
				int index = 0;
				haxe.root.Array effects = ((haxe.root.Array) (this.context.@defs._get(new haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
				if (effects == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:163: characters 28-80)");
				}
				
				while (index < effects.length)
				{
					object skillEffect = effects.__get(index);
					index = index + 1;
					// An effect's kind is taken from the name of its first field, so each effect
					// entry is read as an object with the kind as its leading key.
					if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(skillEffect).__get(0)) == "resGenIncrease") 
					{
						object resIncrease = haxe.lang.Runtime.getField(skillEffect, "resGenIncrease", 664142578, true);
						string resourceId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true));
						// A null resourceId counts as a match, so an effect with no resourceId
						// adds its bonus for every resource type asked for.
						if (( resourceId != null ) ? ( resourceId == resType ) : true) 
						{
							// lastTributeTime is passed as the start of the period and commandTime
							// as its end. The int rate and capacity are widened to double for the
							// shared formula.
							bonus += this.getResGeneratorHeroBonus(commandTime, lastTributeTime, ((double) (rate) ), ((double) (capacity) ), hero, resIncrease, slotLevel);
						}
					}
				}
			}
			
			return bonus;
		}
		
		
		/// <summary>
		/// Computes the whole-number bonus a hero adds to a generator between timeToCalc and time,
		/// capped at capacity scaled by the multiplier. The multiplier comes from fuseMultiplier,
		/// indexed by fusionCounter, when slotLevel is -1, and from slotLevelMultipliers, indexed
		/// by slotLevel, otherwise.
		/// </summary>
		public virtual int getResGeneratorHeroBonus(double time, double timeToCalc, double rate, double capacity, object hero, object resIncrease, int slotLevel)
		{
			double multiplier = 1.0;
			if (slotLevel == -1) 
			{
				int fusionCounter = ((int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
				// An index past the end of the array takes the last entry. Example: fuseMultiplier
				// [1, 1.2, 1.5] with fusionCounter 5 gives 1.5, and with fusionCounter 1 gives
				// 1.2.
				multiplier = ( (( fusionCounter >= ((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "fuseMultiplier", 1251020418, true)) ).length )) ? (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "fuseMultiplier", 1251020418, true)) ).__get(( ((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "fuseMultiplier", 1251020418, true)) ).length - 1 )))) : (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "fuseMultiplier", 1251020418, true)) ).__get(fusionCounter))) );
			}
			else 
			{
				multiplier = ( (( slotLevel >= ((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "slotLevelMultipliers", 815327436, true)) ).length )) ? (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "slotLevelMultipliers", 815327436, true)) ).__get(( ((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "slotLevelMultipliers", 815327436, true)) ).length - 1 )))) : (haxe.lang.Runtime.toDouble(((haxe.root.Array) (haxe.lang.Runtime.getField(resIncrease, "slotLevelMultipliers", 815327436, true)) ).__get(slotLevel))) );
			}
			
			// placeTime is required here, so this must run before removeHeroFromMap or
			// moveHeroToStorage deletes it.
			object placeTimeValue = haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true);
			double placeTime = 0.0;
			if (placeTimeValue != null) 
			{
				placeTime = haxe.lang.Runtime.toDouble(placeTimeValue);
			}
			else 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:184: characters 26-47)");
			}
			
			// The start is raised to placeTime, so only the span after the hero was placed counts.
			// Example: timeToCalc 1000 and placeTime 4000 make the span start at 4000.
			if (timeToCalc < placeTime) 
			{
				object placeTimeValue1 = haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true);
				if (placeTimeValue1 != null) 
				{
					timeToCalc = haxe.lang.Runtime.toDouble(placeTimeValue1);
				}
				else 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:185: characters 26-47)");
				}
			}
			
			// Example: time 7600000, start 400000, rate 50 and multiplier 1.5 give 7200000 × 50 /
			// 3600000 × 1.5 = 150. The cast to int truncates toward zero. The result has only an
			// upper cap, so a time earlier than the start gives a negative value.
			int result = ((int) ((time - timeToCalc) * rate / 3600000 * multiplier) );
			// Example: capacity 100 with multiplier 1.5 caps the result at 150. The capped value
			// is also truncated toward zero.
			int multipliedCapacity = ((int) (capacity * multiplier) );
			if (result > multipliedCapacity) 
			{
				result = multipliedCapacity;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Settles one resGenIncrease effect of a hero on whatever map the hero stands on. On the
		/// player's primaryMap it works on generator items, but only when the map module reports
		/// the primary map as owned. On any other map it works on mine cells. It throws if the hero
		/// record or its mapId is missing.
		/// </summary>
		public virtual void applyResGeneratorHeroBonus(double time, int heroId, object resIncrease, int slotLevel)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			if (hero == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:194: characters 20-67)");
			}
			
			string mapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
			if (mapId == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:195: characters 13-30)");
			}
			
			object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			// A hero on the primary map while isPrimaryOwnedMap is false gets no bonus at all,
			// because neither branch runs.
			if (mapId == ( ( selfData1 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(selfData1, "primaryMap", 1995130874, true)) : null )) 
			{
				if (this.context.@modules.map.isPrimaryOwnedMap()) 
				{
					this.applyPrimaryMapResGeneratorHeroBonus(time, hero, resIncrease, slotLevel);
				}
			}
			else 
			{
				this.applyMinesHeroBonus(time, hero, resIncrease, slotLevel);
			}
		}
		
		
		/// <summary>
		/// For each map item that CastTools.as_ResGenerator accepts, it computes a per-resource
		/// bonus from the item's level data. The bonus starts at the item's state.startTime, and is
		/// added onto the item's accumulatedBonus in storage. Items for which the cast gives null
		/// are skipped. It throws if map.items or an item's def is missing.
		/// </summary>
		public virtual void applyPrimaryMapResGeneratorHeroBonus(double time, object hero, object resIncrease, int slotLevel)
		{
			object mapData = haxe.lang.Runtime.getField(this.context.@storage.data, "map", 5442204, true);
			object items = ( mapData != null ) ? haxe.lang.Runtime.getField(mapData, "items", 1108126720, true) : null;
			if (items == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:206: characters 24-61)");
			}
			
			int index = 0;
			// The keys are read once. Only accumulatedBonus is written inside the loop, so the
			// item set does not change while it runs.
			haxe.root.Array itemIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (index < itemIds.length)
			{
				string mapItemId = haxe.lang.Runtime.toString(itemIds.__get(index));
				index = index + 1;
				object item = CastTools.as_ResGenerator(haxe.root.Reflect.field(items, mapItemId));
				if (item == null) 
				{
					continue;
				}
				
				// A fresh result object for each item keeps one generator's bonuses from leaking
				// into the next.
				object result = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
				object itemDef = this.context.@defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				if (itemDef == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:212: characters 27-72)");
				}
				
				object generatorDef = CastTools.as_ResGeneratorDef(itemDef);
				int resIndex = 0;
				// The resources come from the rate table of the level entry at the item's level
				// index.
				haxe.root.Array resIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(generatorDef, "levels", 609205871, true)) ).__get(((int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "rate", 1269060320, true));
				while (resIndex < resIds.length)
				{
					string resId = haxe.lang.Runtime.toString(resIds.__get(resIndex));
					resIndex = resIndex + 1;
					// With a resourceId set on the effect, only that resource is computed. With
					// none, every resource in the rate table is computed.
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)) != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)) != resId) 
					{
						continue;
					}
					
					// The span starts when the generator state started, and
					// getResGeneratorHeroBonus then raises it to the hero's placeTime if that is
					// later.
					double startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true);
					double rate = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(generatorDef, "levels", 609205871, true)) ).__get(((int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "rate", 1269060320, true), resId));
					double capacity = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(generatorDef, "levels", 609205871, true)) ).__get(((int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "capacity", 1136329018, true), resId));
					haxe.root.Reflect.setField(result, resId, ((object) (this.getResGeneratorHeroBonus(time, startTime, rate, capacity, hero, resIncrease, slotLevel)) ));
				}
				
				// If the resource filter excluded every resource, nothing is written for this
				// item.
				if (haxe.root.Reflect.fields(result).length == 0) 
				{
					continue;
				}
				
				object accumulatedBonus = haxe.lang.Runtime.getField(item, "accumulatedBonus", 1245937341, true);
				// ResourceTools.add combines the existing accumulatedBonus, or an empty object
				// when there is none, with this result. Repeated settlements therefore accumulate.
				object totalBonus = ResourceTools.@add(( accumulatedBonus != null ) ? accumulatedBonus : new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]), result);
				this.context.@storage._set(new haxe.root.Array(new object[]{"map", "items", mapItemId, "accumulatedBonus"}), totalBonus);
			}
		}
		
		
		/// <summary>
		/// Adds the hero's bonus to open mine cells whose playerMapId equals the hero's mapId. The
		/// bonus starts at the later of lastTributeTime and takeoverTime, and is added to the
		/// cell's accumulatedBonus. Cells that CastTools.as_MineMapCell rejects are skipped. It
		/// throws if openCells or a cell def is missing.
		/// </summary>
		public virtual void applyMinesHeroBonus(double time, object hero, object resIncrease, int slotLevel)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object globalMap = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "globalMap", 1487753465, true) : null;
			object cells = ( globalMap != null ) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
			if (cells == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:230: characters 25-77)");
			}
			
			int index = 0;
			haxe.root.Array cellKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
			while (index < cellKeys.length)
			{
				string cellKey = haxe.lang.Runtime.toString(cellKeys.__get(index));
				index = index + 1;
				object item = CastTools.as_MineMapCell(haxe.root.Reflect.field(cells, cellKey));
				if (item == null) 
				{
					continue;
				}
				
				// The cell def is required even for cells that do not belong to the hero's map,
				// because this lookup runs before the map check.
				object globalItem = this.context.@defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellKey}));
				if (globalItem == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:236: characters 31-79)");
				}
				
				object mineDef = CastTools.as_GlobalMapCellMineDef(globalItem);
				string playerMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "playerMapId", 167693942, true));
				if (playerMapId != null && playerMapId == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "mapId", 52439447, true))) 
				{
					object result = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
					int resIndex = 0;
					haxe.root.Array resIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true));
					while (resIndex < resIds.length)
					{
						string resId = haxe.lang.Runtime.toString(resIds.__get(resIndex));
						resIndex = resIndex + 1;
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)) != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)) != resId) 
						{
							continue;
						}
						
						object lastTributeTime = haxe.lang.Runtime.getField(item, "lastTributeTime", 1418071462, true);
						// A missing lastTributeTime counts as 0, so without it the span starts at
						// the takeover or at placeTime.
						double fromTime = ( lastTributeTime != null ) ? haxe.lang.Runtime.toDouble(lastTributeTime) : 0.0;
						object takeoverTime = haxe.lang.Runtime.getField(item, "takeoverTime", 1823906504, true);
						if (takeoverTime != null) 
						{
							double takeover = haxe.lang.Runtime.toDouble(takeoverTime);
							// The later time wins. Example: lastTributeTime 1000 and takeoverTime
							// 5000 give a start of 5000, and getResGeneratorHeroBonus may raise it
							// further to placeTime.
							if (takeover > fromTime) 
							{
								fromTime = takeover;
							}
						}
						
						double rate = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(haxe.lang.Runtime.getField(mineDef, "rate", 1269060320, true), resId));
						double capacity = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(haxe.lang.Runtime.getField(mineDef, "capacity", 1136329018, true), resId));
						int resultValue = this.getResGeneratorHeroBonus(time, fromTime, rate, capacity, hero, resIncrease, slotLevel);
						haxe.root.Reflect.setField(result, resId, ((object) (resultValue) ));
					}
					
					// When the filter leaves no resource, this returns from the whole method, so
					// cells later in key order are not visited.
					if (haxe.root.Reflect.fields(result).length == 0) 
					{
						return;
					}
					
					object accumulatedBonus = haxe.lang.Runtime.getField(item, "accumulatedBonus", 1245937341, true);
					object totalBonus = ResourceTools.@add(( accumulatedBonus != null ) ? accumulatedBonus : new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]), result);
					// The merged total replaces the cell's accumulatedBonus in player storage.
					this.context.@storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellKey, "accumulatedBonus"}), totalBonus);
				}
			}
		}
		
		
		/// <summary>
		/// Takes a hero off its map. First it settles every resGenIncrease effect: the hero def's
		/// base skill and any rareSkillId at slot level -1, and each skill slot at that slot's
		/// level. After that it deletes mapItemId, mapId and placeTime. The map item itself is not
		/// deleted here. Missing hero, hero def or skill defs throw.
		/// </summary>
		public virtual void removeHeroFromMap(double time, int heroId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			if (hero == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:263: characters 20-67)");
			}
			
			// The hero's def supplies the base skillId. Both the def and the skill must exist in
			// defs.
			object heroDef = this.context.@defs._get(new haxe.root.Array(new object[]{"heroes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
			if (heroDef == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:264: characters 23-66)");
			}
			
			object skill = this.context.@defs._get(new haxe.root.Array(new object[]{"heroSkills", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))}));
			if (skill == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:265: characters 24-76)");
			}
			
			int index = 0;
			haxe.root.Array effects = ((haxe.root.Array) (haxe.lang.Runtime.getField(skill, "effects", 776725698, true)) );
			while (index < effects.length)
			{
				object skillEffect = effects.__get(index);
				index = index + 1;
				if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(skillEffect).__get(0)) == "resGenIncrease") 
				{
					// -1 selects the fusion-based multiplier in getResGeneratorHeroBonus rather
					// than a slot level.
					this.applyResGeneratorHeroBonus(time, heroId, haxe.lang.Runtime.getField(skillEffect, "resGenIncrease", 664142578, true), -1);
				}
			}
			
			// The rare skill is optional; without rareSkillId this step is skipped.
			string rareSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
			if (rareSkillId != null) 
			{
				object rareSkill = this.context.@defs._get(new haxe.root.Array(new object[]{"heroSkills", rareSkillId}));
				if (rareSkill == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:273: characters 28-76)");
				}
				
				int rareIndex = 0;
				haxe.root.Array rareEffects = ((haxe.root.Array) (haxe.lang.Runtime.getField(rareSkill, "effects", 776725698, true)) );
				while (rareIndex < rareEffects.length)
				{
					object skillEffect = rareEffects.__get(rareIndex);
					rareIndex = rareIndex + 1;
					if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(skillEffect).__get(0)) == "resGenIncrease") 
					{
						this.applyResGeneratorHeroBonus(time, heroId, haxe.lang.Runtime.getField(skillEffect, "resGenIncrease", 664142578, true), -1);
					}
				}
			}
			
			// Slots are optional. Each slot's skillId must have an effects list in defs, otherwise
			// it throws.
			haxe.root.Array skillSlots = ((haxe.root.Array) (haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
			if (skillSlots != null) 
			{
				int slotIndex = 0;
				while (slotIndex < skillSlots.length)
				{
					object slot = skillSlots.__get(slotIndex);
					slotIndex = slotIndex + 1;
					int effectIndex = 0;
					haxe.root.Array slotEffects = ((haxe.root.Array) (this.context.@defs._get(new haxe.root.Array(new object[]{"heroSkills", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slot, "skillId", 857480140, true)), "effects"}))) );
					if (slotEffects == null) 
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:283: characters 32-98)");
					}
					
					while (effectIndex < slotEffects.length)
					{
						object skillEffect = slotEffects.__get(effectIndex);
						effectIndex = effectIndex + 1;
						if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(skillEffect).__get(0)) == "resGenIncrease") 
						{
							// Slot effects use the slot's own level, so they draw on
							// slotLevelMultipliers.
							this.applyResGeneratorHeroBonus(time, heroId, haxe.lang.Runtime.getField(skillEffect, "resGenIncrease", 664142578, true), ((int) (haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true)) ));
						}
					}
				}
			}
			
			// These deletes come after all settlements, because applyResGeneratorHeroBonus needs
			// mapId and getResGeneratorHeroBonus needs placeTime.
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}));
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapId"}));
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
		}
		
		
		/// <summary>
		/// Removes the hero from every squad of every NPC chain it is assigned to. For each match
		/// it clears the squad's heroId and the hero's placeTime. If the hero is linked to a chain,
		/// it also clears npcChainId and deathEndTime. Without npcChains nothing happens.
		/// </summary>
		public virtual void removeHeroFromNpcChainEvents(int heroId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object npcChains = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "npcChains", 714946835, true) : null;
			if (npcChains != null) 
			{
				int index = 0;
				haxe.root.Array chainIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(npcChains);
				while (index < chainIds.length)
				{
					string chainId = haxe.lang.Runtime.toString(chainIds.__get(index));
					index = index + 1;
					int squadIndex = 0;
					// Each chain must have a squads object; the chain and squad keys are read once
					// per loop.
					haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(haxe.root.Reflect.field(npcChains, chainId), "squads", 1492251769, true));
					while (squadIndex < squadIds.length)
					{
						string squadId = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
						squadIndex = squadIndex + 1;
						// The comparison goes through the haxe.lang.Runtime.eq runtime equality
						// between the stored heroId and the boxed int heroId.
						if ((( (( haxe.lang.Runtime.getField(haxe.root.Reflect.field(haxe.lang.Runtime.getField(haxe.root.Reflect.field(npcChains, chainId), "squads", 1492251769, true), squadId), "heroId", 138734197, true) != null )) && (haxe.lang.Runtime.eq(haxe.lang.Runtime.getField(haxe.root.Reflect.field(haxe.lang.Runtime.getField(haxe.root.Reflect.field(npcChains, chainId), "squads", 1492251769, true), squadId), "heroId", 138734197, true), ((object) (heroId) ))) ))) 
						{
							this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "npcChains", chainId, "squads", squadId, "heroId"}));
							this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
							object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
							object heroes = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "heroes", 138740456, true) : null;
							object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
							// The hero record must exist once a matching squad is found, otherwise
							// it throws after the squad entry has already been deleted.
							if (hero == null) 
							{
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:303: characters 29-76)");
							}
							
							// Clearing deathEndTime here also ends any death cooldown that
							// markHeroDead set for a hero linked to a chain.
							if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true)) != null) 
							{
								this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "npcChainId"}));
								this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
							}
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Sends heroes off the primary map into storage until the placement limit is met, and
		/// returns their ids. The count defaults to the number of heroPlace items minus their
		/// limit. Example: 7 placed with a limit of 5 gives 2. A count below 1 returns an empty
		/// array and changes nothing.
		/// </summary>
		public virtual haxe.root.Array moveRedundantHeroesToStorage(double time, object redundantNumber)
		{
			redundantNumber = ( redundantNumber == null ) ? ((object) (this.context.@modules.mapStorage.getMapItemsCount("heroPlace") - this.context.@modules.mapStorage.getMapItemLimit("heroPlace")) ) : redundantNumber;
			if (haxe.lang.Runtime.toInt(redundantNumber) < 1) 
			{
				return new haxe.root.Array(new object[]{});
			}
			
			haxe.root.Array result = new haxe.root.Array(new object[]{});
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			if (heroes == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:322: characters 38-79)");
			}
			
			// Selection runs on a copy, so removing picked heroes from it does not touch storage
			// before the actual moves.
			object heroesCopy = evtedor.core.CopyObject.copyObjectDynamic(heroes);
			object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			string mapId = ( selfData1 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(selfData1, "primaryMap", 1995130874, true)) : null;
			int step = 0;
			int stepCount = haxe.lang.Runtime.toInt(redundantNumber);
			// Each step picks one hero. When fewer primary-map heroes remain than the count, later
			// steps find none and add nothing.
			while (step < stepCount)
			{
				step = step + 1;
				int redundantHeroId = -1;
				int index = 0;
				haxe.root.Array heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroesCopy);
				while (index < heroIds.length)
				{
					string heroId = haxe.lang.Runtime.toString(heroIds.__get(index));
					index = index + 1;
					string heroMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.field(heroesCopy, heroId), "mapId", 52439447, true));
					// Only heroes whose mapId equals self.primaryMap are candidates. If primaryMap
					// is null, no hero qualifies.
					if (heroMapId != null && heroMapId == mapId) 
					{
						if (redundantHeroId == -1) 
						{
							redundantHeroId = haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(heroId));
						}
						else 
						{
							// Both candidates' defs must exist in defs or it throws, even though
							// only fusionCounter decides between them.
							if (this.context.@defs._get(new haxe.root.Array(new object[]{"heroes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.field(heroesCopy, heroId), "defId", 1461859584, true))})) == null) 
							{
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:334: characters 43-100)");
							}
							
							if (this.context.@defs._get(new haxe.root.Array(new object[]{"heroes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.field(heroesCopy, haxe.root.Std.@string(((object) (redundantHeroId) ))), "defId", 1461859584, true))})) == null) 
							{
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:335: characters 52-116)");
							}
							
							// The lowest fusionCounter wins. Because the comparison is strict, a
							// tie keeps the hero that came first in key order. Example: counters
							// 2, 0, 0 select the second hero.
							if (((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(heroesCopy, heroId), "fusionCounter", 245947224, true)) ) < ((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(heroesCopy, haxe.root.Std.@string(((object) (redundantHeroId) ))), "fusionCounter", 245947224, true)) )) 
							{
								redundantHeroId = haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(heroId));
							}
						}
					}
				}
				
				if (redundantHeroId != -1) 
				{
					result.push(((object) (redundantHeroId) ));
					// Deleting the pick from the copy keeps the next step from choosing the same
					// hero.
					haxe.root.Reflect.deleteField(heroesCopy, haxe.root.Std.@string(((object) (redundantHeroId) )));
				}
			}
			
			int resultIndex = 0;
			while (resultIndex < result.length)
			{
				object heroId = result.__get(resultIndex);
				resultIndex = resultIndex + 1;
				// The moves run only after all picks are made, and they go through
				// context.modules.heroes rather than this instance.
				this.context.@modules.heroes.moveHeroToStorage(time, haxe.lang.Runtime.toInt(heroId), null);
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Detaches a hero from everything it is placed on: a map, player squads and NPC chain
		/// squads. The hero record must exist and the player must have a userId, otherwise it
		/// throws. createHobo only matters for a hero with a mapItemId but no mapId, and null
		/// counts as false.
		/// </summary>
		public virtual void moveHeroToStorage(double time, int heroId, object createHobo)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			if (hero == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:358: characters 20-67)");
			}
			
			object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			if (( ( selfData1 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(selfData1, "userId", 1106197254, true)) : null ) == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:359: characters 22-61)");
			}
			
			object item = haxe.lang.Runtime.getField(hero, "mapItemId", 1810434954, true);
			// A hero without mapItemId skips the map handling and goes straight to squad cleanup.
			if (item != null) 
			{
				int mapItemId = haxe.lang.Runtime.toInt(item);
				object selfData2 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
				object heroes2 = ( selfData2 != null ) ? haxe.lang.Runtime.getField(selfData2, "heroes", 138740456, true) : null;
				object hero2 = ( heroes2 != null ) ? haxe.root.Reflect.field(heroes2, haxe.root.Std.@string(((object) (heroId) ))) : null;
				// With a mapId, the hero stands on a known map. Without one, the item is handled
				// by a server command.
				if (( ( hero2 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero2, "mapId", 52439447, true)) : null ) != null) 
				{
					object selfData3 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
					object heroes3 = ( selfData3 != null ) ? haxe.lang.Runtime.getField(selfData3, "heroes", 138740456, true) : null;
					object hero3 = ( heroes3 != null ) ? haxe.root.Reflect.field(heroes3, haxe.root.Std.@string(((object) (heroId) ))) : null;
					string storedMapId = ( hero3 != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero3, "mapId", 52439447, true)) : null;
					string heroMapId = null;
					if (storedMapId != null) 
					{
						heroMapId = storedMapId;
					}
					else 
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:364: characters 29-82)");
					}
					
					// The loaded map is read from mapStorage's own storage, not from
					// context.storage.
					object mapData = haxe.lang.Runtime.getField(this.context.@modules.mapStorage.@storage.data, "map", 5442204, true);
					string loadedMapId = ( mapData != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapData, "id", 23515, true)) : null;
					string id = null;
					if (loadedMapId != null) 
					{
						id = loadedMapId;
					}
					else 
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:366: characters 30-71)");
					}
					
					// If the hero's map is the one loaded in mapStorage, the item and its layout
					// entry are removed locally. For any other map, a clearHero service change
					// aimed at that map is queued, carrying the item id.
					if (heroMapId == id) 
					{
						this.context.@modules.mapStorage.deleteItem(mapItemId);
						this.context.@modules.mapLayouts.layoutManager.removeItem(haxe.root.Std.@string(((object) (mapItemId) )));
					}
					else 
					{
						this.context.@modules.transaction.changes.push(evtedor.core.Change.CreateService("clearHero", "map", heroMapId, new haxe.lang.DynamicObject(new int[0], new object[0], new int[]{2069636348}, new double[]{((double) (mapItemId) )})));
					}
					
					// Bonuses are settled and the map fields cleared only after the item is dealt
					// with. removeHeroFromMap needs mapId and placeTime, which are still set at
					// this point.
					this.removeHeroFromMap(time, heroId);
				}
				else 
				{
					// true queues removeUnavailableCarrierHero, and false or null queues
					// removeCarrierHero. Either way the fields are deleted directly without
					// settling bonuses, because that needs a mapId.
					if (haxe.lang.Runtime.toBool(( createHobo == null ) ? ((object) (false) ) : createHobo)) 
					{
						this.context.@modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("removeUnavailableCarrierHero", new haxe.root.Array(new object[]{mapItemId})));
					}
					else 
					{
						this.context.@modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("removeCarrierHero", new haxe.root.Array(new object[]{mapItemId})));
					}
					
					this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}));
					this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "mapId"}));
					this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
				}
			}
			
			object selfData4 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object squads = ( selfData4 != null ) ? haxe.lang.Runtime.getField(selfData4, "squads", 1492251769, true) : null;
			if (squads != null) 
			{
				int index = 0;
				haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				while (index < squadIds.length)
				{
					string squadId = haxe.lang.Runtime.toString(squadIds.__get(index));
					index = index + 1;
					object squadHeroId = haxe.lang.Runtime.getField(haxe.root.Reflect.field(squads, squadId), "heroId", 138734197, true);
					// Every squad holding the hero is cleared, not just the first. The hero's
					// placeTime is deleted again for each match.
					if (squadHeroId != null && haxe.lang.Runtime.toInt(squadHeroId) == heroId) 
					{
						this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "squads", squadId, "heroId"}));
						this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
					}
				}
			}
			
			// NPC chain squads are cleared last, and that can also remove npcChainId and
			// deathEndTime.
			this.removeHeroFromNpcChainEvents(heroId);
		}
		
		
		/// <summary>
		/// Deletes a hero for good, counting it as a sacrifice. Locked heroes and rentable heroes
		/// are refused before any change. Otherwise it detaches the hero, clears its first matching
		/// clan-war squad slot, removes its abilities and template uses, deletes the record, and
		/// increments sacrificedHeroesCount.
		/// </summary>
		public virtual void removeHero(int heroId, double time)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			object locked = ( hero != null ) ? haxe.lang.Runtime.getField(hero, "locked", 1506215178, true) : null;
			if (locked != null && haxe.lang.Runtime.toBool(locked)) 
			{
				throw haxe.lang.HaxeException.wrap("Попытка удалить залоченного героя");
			}
			
			if (this.heroesRent.isHeroRentableById(heroId)) 
			{
				throw haxe.lang.HaxeException.wrap("Trying to remove rented hero");
			}
			
			// This runs before the record is deleted, because moveHeroToStorage and
			// removeHeroFromMap read it.
			this.moveHeroToStorage(time, heroId, null);
			object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object clanWarSquads = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "clanWarSquads", 414590219, true) : null;
			if (clanWarSquads != null) 
			{
				// After the first clan-war squad found holding the hero, both loops stop, so at
				// most one clan-war slot is cleared.
				bool shouldBreak = false;
				int index = 0;
				haxe.root.Array playerIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(clanWarSquads);
				while (index < playerIds.length)
				{
					string playerId = haxe.lang.Runtime.toString(playerIds.__get(index));
					index = index + 1;
					object squads = haxe.root.Reflect.field(clanWarSquads, playerId);
					int squadIndex = 0;
					haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
					while (squadIndex < squadIds.length)
					{
						string squadId = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
						squadIndex = squadIndex + 1;
						object squadHeroId = haxe.lang.Runtime.getField(haxe.root.Reflect.field(squads, squadId), "heroId", 138734197, true);
						if (squadHeroId != null && haxe.lang.Runtime.toInt(squadHeroId) == heroId) 
						{
							shouldBreak = true;
							this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "clanWarSquads", playerId, squadId, "heroId"}));
						}
						
						if (shouldBreak) 
						{
							break;
						}
					}
					
					if (shouldBreak) 
					{
						break;
					}
				}
			}
			
			// Abilities are removed with the HeroSacrifice reason while the record still exists.
			this.context.@modules.heroAbilities.removeHeroAbilities(heroId, ResourceChangeReason.HeroSacrifice);
			this.context.@modules.troopsTemplates.removeHeroFromTemplates(heroId);
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) ))}));
			object selfData2 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object storedCount = ( selfData2 != null ) ? haxe.lang.Runtime.getField(selfData2, "sacrificedHeroesCount", 79233012, true) : null;
			// A missing counter counts as 0, so the first sacrifice stores 1.
			int sacrificeCount = ( storedCount != null ) ? haxe.lang.Runtime.toInt(storedCount) : 0;
			sacrificeCount++;
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "sacrificedHeroesCount"}), ((object) (sacrificeCount) ));
		}
		
		
		/// <summary>
		/// Adds addedAmount parts of a hero def. Whenever the stored plus added total reaches the
		/// def's partCount, it spends that many and creates a hero. The remainder is stored, and a
		/// result with kind, heroId and amount is returned. Example: 3 stored, 10 added, partCount
		/// 5 gives 13, then 8 with a hero, then 3 with a hero, and 3 is stored. The result has kind
		/// AddedHero and the last hero's id.
		/// </summary>
		public virtual object addHeroParts(string heroDefId, int addedAmount, object reason, double time)
		{
			// Rentable defs are refused before anything is read or written.
			this.ensureCanAddHeroPart(heroDefId);
			
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroParts = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroParts", 2041093830, true) : null;
			object storedParts = ( heroParts != null ) ? haxe.root.Reflect.field(heroParts, heroDefId) : null;
			int heroDefPart = ( storedParts != null ) ? haxe.lang.Runtime.toInt(storedParts) : 0;
			int storedAmount = heroDefPart + addedAmount;
			this.context.@defs._get(new haxe.root.Array(new object[]{"heroPartSettings"}));
			// The default result has kind AddedParts, heroId -1 and amount equal to addedAmount.
			// heroId stays -1 when no hero is made.
			object result = new haxe.lang.DynamicObject(new int[]{1191829844}, new object[]{AddHeroPartsResultKind.AddedParts}, new int[]{138734197, 1426264536}, new double[]{-1.0, ((double) (addedAmount) )});
			while (storedAmount > 0)
			{
				// partCount is read from defs on each pass and must exist, otherwise it throws.
				object partCount = this.context.@defs._get(new haxe.root.Array(new object[]{"heroes", heroDefId, "partCount"}));
				int fullPartCount = 0;
				if (partCount != null) 
				{
					fullPartCount = haxe.lang.Runtime.toInt(partCount);
				}
				else 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:472: characters 28-80)");
				}
				
				// A remainder smaller than partCount stops the loop and is kept as stored parts.
				if (storedAmount < fullPartCount) 
				{
					break;
				}
				
				storedAmount -= fullPartCount;
				// Each hero comes through addHeroInternal with time as the seed, so the AddHero
				// event and the heroAdded listeners fire, but no reportAddHeroStat is made. The
				// result keeps only the last hero's id.
				haxe.lang.Runtime.setField_f(result, "heroId", 138734197, ((double) (((int) (haxe.lang.Runtime.getField_f(this.addHeroInternal(heroDefId, time), "heroId", 138734197, true)) )) ));
				haxe.lang.Runtime.setField(result, "kind", 1191829844, ((object) (AddHeroPartsResultKind.AddedHero) ));
			}
			
			// A remainder of exactly 0 removes the stored entry if one existed before. With no
			// earlier entry, nothing is written.
			if (storedAmount == 0) 
			{
				if (heroDefPart > 0) 
				{
					this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroParts", heroDefId}));
				}
			}
			else 
			{
				this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroParts", heroDefId}), ((object) (storedAmount) ));
			}
			
			this.context.@modules.commandEvents.events.push(evtedor.Event.AddHeroParts(heroDefId, addedAmount));
			// The part stat is built with level and fusion counter both 0, and with the amount
			// added, not the amount stored.
			evtedor.modules.stats._HeroPartRevealStat.HeroPartRevealStat_Impl_._new(heroDefId, ((object) (0) ), ((object) (0) ), addedAmount, reason, this.context.@storage, this.context.@modules.player);
			return result;
		}
		
		
		/// <summary>
		/// Throws for defs that heroesRent marks as rentable, because those heroes cannot be
		/// assembled from parts.
		/// </summary>
		public virtual void ensureCanAddHeroPart(string heroDefId)
		{
			if (this.heroesRent.isHeroRentableByDef(heroDefId)) 
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Adding parts of rentable hero ", heroDefId), " is not allowed"));
			}
		}
		
		
		/// <summary>
		/// Reshapes an addHeroParts result into an object with the given heroId, the defId, the
		/// result's amount and a bonus object. The bonus holds a single true flag chosen by the
		/// kind's index, 0 or 1. Any other kind index leaves bonus null. The heroId inside the
		/// result is ignored.
		/// </summary>
		public virtual object convertAddHeroPartsResult(object heroId, string defId, object result)
		{
			object bonus = null;
			switch (((AddHeroPartsResultKind) (haxe.lang.Runtime.getField(result, "kind", 1191829844, true)) )._hx_index){
				case 0:
				{
					bonus = new haxe.lang.DynamicObject(new int[]{1315173440}, new object[]{true}, new int[0], new double[0]);
					break;
				}
				
				
				case 1:
				{
					bonus = new haxe.lang.DynamicObject(new int[]{697407706}, new object[]{true}, new int[0], new double[0]);
					break;
				}
				
				
			}
			
			int amount = ((int) (haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) );
			return new haxe.lang.DynamicObject(new int[]{138734197, 142895325, 1461859584}, new object[]{heroId, bonus, defId}, new int[]{1426264536}, new double[]{((double) (amount) )});
		}
		
		
		/// <summary>
		/// Sets a hero's deathEndTime. A hero linked to an NPC chain that still has uncompleted
		/// cells stays dead until that chain's end time. Otherwise the cooldown is deathCooldown
		/// from heroFuses at the hero's fusionCounter. Example: time 1000 and deathCooldown 600
		/// give 1600. It throws if the hero is missing.
		/// </summary>
		public virtual void markHeroDead(double time, int heroId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			if (hero == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:518: characters 20-67)");
			}
			
			int fusionCounter = ((int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
			// heroFuses is indexed directly by fusionCounter, with no clamp to the last entry like
			// the multiplier arrays in getResGeneratorHeroBonus.
			haxe.root.Array heroFuses = ((haxe.root.Array) (this.context.@defs._get(new haxe.root.Array(new object[]{"heroFuses"}))) );
			double cooldownEnd = 0.0;
			bool chainInProgress = false;
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true)) != null) 
			{
				evtedor.modules.npcChains.NpcChainQueries chainQueries = this.context.@modules.npcChain.queries;
				string chainId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true));
				if (chainId == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:523: characters 92-114)");
				}
				
				// A chain whose cells are all completed falls through to the fusion cooldown.
				chainInProgress = ! (chainQueries.allCellsCompleted(chainId));
			}
			else 
			{
				chainInProgress = false;
			}
			
			if (chainInProgress) 
			{
				evtedor.modules.npcChains.NpcChainQueries chainQueries1 = this.context.@modules.npcChain.queries;
				string chainId1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, true));
				if (chainId1 == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:524: characters 74-96)");
				}
				
				cooldownEnd = chainQueries1.getChainEndTime(chainId1);
			}
			else 
			{
				cooldownEnd = time + haxe.lang.Runtime.getField_f(heroFuses.__get(fusionCounter), "deathCooldown", 723708671, true);
			}
			
			this.context.@storage._set(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}), ((object) (cooldownEnd) ));
		}
		
		
		/// <summary>
		/// Ends a hero's death early. InstantType.None returns without changes. Otherwise
		/// deathEndTime must exist or it throws. Only ForReal with time still remaining charges a
		/// cost in "real". Other types, or an expired cooldown, just clear deathEndTime.
		/// </summary>
		public virtual void speedUpHeroDeath(double time, int heroId, InstantType instantType)
		{
			if (instantType == InstantType.None) 
			{
				return;
			}
			
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			object deathEndValue = ( hero != null ) ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null;
			double deathEndTime = 0;
			if (deathEndValue != null) 
			{
				deathEndTime = haxe.lang.Runtime.toDouble(deathEndValue);
			}
			else 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:533: characters 23-83)");
			}
			
			// Example: deathEndTime 1600 at time 1000 leaves 600, which is passed to the exchange
			// along with the full deathCooldown for the hero's fusion level.
			double remainingTime = deathEndTime - time;
			if (remainingTime > 0 && instantType == InstantType.ForReal) 
			{
				object selfData1 = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
				object heroes1 = ( selfData1 != null ) ? haxe.lang.Runtime.getField(selfData1, "heroes", 138740456, true) : null;
				object deadHero = ( heroes1 != null ) ? haxe.root.Reflect.field(heroes1, haxe.root.Std.@string(((object) (heroId) ))) : null;
				if (deadHero == null) 
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:536: characters 24-71)");
				}
				
				int fusionCounter = ((int) (haxe.lang.Runtime.getField_f(deadHero, "fusionCounter", 245947224, true)) );
				haxe.root.Array heroFuses = ((haxe.root.Array) (this.context.@defs._get(new haxe.root.Array(new object[]{"heroFuses"}))) );
				int cost = this.context.@modules.resourceExchange.exchangeTime(remainingTime, haxe.lang.Runtime.getField_f(heroFuses.__get(fusionCounter), "deathCooldown", 723708671, true), "hero");
				ResourceChangeReason reason = ResourceChangeReason.HeroDeathSpeedup(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(deadHero, "defId", 1461859584, true)));
				// The spend runs before deathEndTime is deleted, so if it throws the hero stays
				// dead.
				this.context.@modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (cost) )), reason, ((object) (false) ), null);
			}
			
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
		}
		
		
		/// <summary>
		/// Clears deathEndTime once it has passed. It throws if the field is missing, and also if
		/// time is earlier than deathEndTime. At exactly deathEndTime the death ends.
		/// </summary>
		public virtual void tickHeroDeath(double time, int heroId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			object deathEndValue = ( hero != null ) ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null;
			double deathEndTime = 0;
			if (deathEndValue != null) 
			{
				deathEndTime = haxe.lang.Runtime.toDouble(deathEndValue);
			}
			else 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:550: characters 23-83)");
			}
			
			if (time < deathEndTime) 
			{
				throw haxe.lang.HaxeException.wrap("Время истечения смерти героя ещё не пришло");
			}
			
			this.context.@storage._delete(new haxe.root.Array(new object[]{"self", "heroes", haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
		}
		
		
		/// <summary>
		/// Rent availability is held entirely in heroesRent.
		/// </summary>
		public virtual void makeRentableHeroesAvailable(haxe.root.Array heroDefIds, double time)
		{
			this.heroesRent.makeHeroesAvailable(heroDefIds, time);
		}
		
		
		/// <summary>
		/// Marks the given rentable defs unavailable in heroesRent. It then fully resets every
		/// owned hero of those defs through resetHeroUsage, so they leave maps, squads, clan wars
		/// and abilities. It throws if self.heroes is missing.
		/// </summary>
		public virtual void makeRentableHeroesUnavailable(haxe.root.Array heroDefIds, double time)
		{
			this.heroesRent.makeHeroesUnavailable(heroDefIds, time);
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			if (heroes == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:562: characters 26-65)");
			}
			
			int index = 0;
			haxe.root.Array heroesIds = HeroesTools.getHeroesIds(heroes, heroDefIds);
			while (index < heroesIds.length)
			{
				object heroId = heroesIds.__get(index);
				index = index + 1;
				// The ids are converted to a string, parsed to int, and then converted to int
				// again.
				this.resetHeroUsage(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(haxe.lang.Runtime.toString(heroId))), time);
			}
		}
		
		
		/// <summary>
		/// Detaches a hero and strips its usage while keeping the record. moveHeroToStorage is
		/// called with createHobo true, so a carrier hero with no mapId gets
		/// removeUnavailableCarrierHero. The hero record must still exist afterward to supply the
		/// defId for the ability-removal reason, otherwise it throws.
		/// </summary>
		public virtual void resetHeroUsage(int heroId, double time)
		{
			this.moveHeroToStorage(time, heroId, ((object) (true) ));
			this.context.@modules.clan.removeClanWarHero(heroId);
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			object hero = ( heroes != null ) ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string(((object) (heroId) ))) : null;
			string storedDefId = ( hero != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) : null;
			string heroDefId = null;
			if (storedDefId != null) 
			{
				heroDefId = storedDefId;
			}
			else 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:572: characters 25-78)");
			}
			
			this.context.@modules.heroAbilities.removeHeroAbilities(heroId, ResourceChangeReason.SicarioExpired(heroDefId));
		}
		
		
		/// <summary>
		/// Delegates the update of rent waiting state at the given time to heroesRent.
		/// </summary>
		public virtual void updateRentableHeroesWaitingData(double time)
		{
			this.heroesRent.updateHeroesWaitingData(time);
		}
		
		
		/// <summary>
		/// Creates the initial rent data first and adds the hero with it, which lets
		/// ensureCanAddRentableHero pass for the first copy and throw for a second. Unlike addHero,
		/// no reveal stat is reported. It returns the new heroId.
		/// </summary>
		public virtual int addRentableHero(string heroDefId, bool isAvailable, double timePassed, double unlockSpeed, double time, double randomSeed)
		{
			object rentData = this.heroesRent.createInitialRentData(isAvailable, timePassed, unlockSpeed, time);
			object addedHero = this.addBoostedHeroInternal(heroDefId, randomSeed, null, rentData);
			return ((int) (haxe.lang.Runtime.getField_f(addedHero, "heroId", 138734197, true)) );
		}
		
		
		/// <summary>
		/// A linear scan over all hero records comparing defId. It returns on the first match and
		/// throws if self.heroes is missing.
		/// </summary>
		public virtual bool hasHeroByDef(string heroDefId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			if (heroes == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:587: characters 26-65)");
			}
			
			int index = 0;
			haxe.root.Array keys = haxe.root.Reflect.fields(heroes);
			while (index < keys.length)
			{
				string key = haxe.lang.Runtime.toString(keys.__get(index));
				index = index + 1;
				object hero = haxe.root.Reflect.field(heroes, key);
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) == heroDefId) 
				{
					return true;
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Returns the heroId, as a boxed int, of the first hero whose defId matches, checked in
		/// Reflect.fields order. It returns null when none match and throws if self.heroes is
		/// missing. Any hero of that def matches, rentable or not.
		/// </summary>
		public virtual object getRentableHeroStateId(string heroDefId)
		{
			object selfData = haxe.lang.Runtime.getField(this.context.@storage.data, "self", 1280347020, true);
			object heroes = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "heroes", 138740456, true) : null;
			if (heroes == null) 
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesModule.hx:596: characters 26-65)");
			}
			
			int index = 0;
			haxe.root.Array keys = haxe.root.Reflect.fields(heroes);
			while (index < keys.length)
			{
				string key = haxe.lang.Runtime.toString(keys.__get(index));
				index = index + 1;
				object hero = haxe.root.Reflect.field(heroes, key);
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) == heroDefId) 
				{
					return ((int) (haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) );
				}
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Availability is decided by heroesRent at the given time.
		/// </summary>
		public virtual bool isHeroAvailable(int heroId, double time)
		{
			return this.heroesRent.heroAvailable(heroId, time);
		}
		
		
		/// <summary>
		/// Returns whatever heroesRent reports as the remaining unlock time, which may be null.
		/// </summary>
		public virtual object getRentableHeroRemainingUnlockTime(int heroId, double time)
		{
			return this.heroesRent.getRemainingUnlockTime(heroId, time);
		}
		
		
		/// <summary>
		/// Same as the method above, but reads heroesRent's owner-side remaining unlock time.
		/// </summary>
		public virtual object getOwnerRentableHeroRemainingUnlockTime(int heroId, double time)
		{
			return this.heroesRent.getOwnerRemainingUnlockTime(heroId, time);
		}
		
		
		/// <summary>
		/// Assigns one of the five fields by its name hash. Any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 660937153:
				{
					this.heroesRent = ((evtedor.modules.heroes.HeroesRentModule) (value) );
					return value;
				}
				
				
				case 366842214:
				{
					this.queries = ((evtedor.modules.heroes.HeroesQueries) (value) );
					return value;
				}
				
				
				case 1486283366:
				{
					this.heroAdded = ((haxe.root.Array) (value) );
					return value;
				}
				
				
				case 1429198227:
				{
					this.heroManager = ((evtedor.modules.heroes.HeroManager) (value) );
					return value;
				}
				
				
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method hashes return a new Closure bound to this instance, so each lookup creates a
		/// fresh object. Field hashes return the current field value, and unknown hashes go to the
		/// base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1028893661:
				{
					return new haxe.lang.Closure(this, "getOwnerRentableHeroRemainingUnlockTime", 1028893661);
				}
				
				
				case 384691492:
				{
					return new haxe.lang.Closure(this, "getRentableHeroRemainingUnlockTime", 384691492);
				}
				
				
				case 2053536805:
				{
					return new haxe.lang.Closure(this, "isHeroAvailable", 2053536805);
				}
				
				
				case 324938345:
				{
					return new haxe.lang.Closure(this, "getRentableHeroStateId", 324938345);
				}
				
				
				case 119050010:
				{
					return new haxe.lang.Closure(this, "hasHeroByDef", 119050010);
				}
				
				
				case 2012105262:
				{
					return new haxe.lang.Closure(this, "addRentableHero", 2012105262);
				}
				
				
				case 2061492403:
				{
					return new haxe.lang.Closure(this, "updateRentableHeroesWaitingData", 2061492403);
				}
				
				
				case 1089654520:
				{
					return new haxe.lang.Closure(this, "resetHeroUsage", 1089654520);
				}
				
				
				case 348067879:
				{
					return new haxe.lang.Closure(this, "makeRentableHeroesUnavailable", 348067879);
				}
				
				
				case 1406016992:
				{
					return new haxe.lang.Closure(this, "makeRentableHeroesAvailable", 1406016992);
				}
				
				
				case 2099570109:
				{
					return new haxe.lang.Closure(this, "tickHeroDeath", 2099570109);
				}
				
				
				case 1250239160:
				{
					return new haxe.lang.Closure(this, "speedUpHeroDeath", 1250239160);
				}
				
				
				case 1214875883:
				{
					return new haxe.lang.Closure(this, "markHeroDead", 1214875883);
				}
				
				
				case 152506869:
				{
					return new haxe.lang.Closure(this, "convertAddHeroPartsResult", 152506869);
				}
				
				
				case 927358076:
				{
					return new haxe.lang.Closure(this, "ensureCanAddHeroPart", 927358076);
				}
				
				
				case 2029830245:
				{
					return new haxe.lang.Closure(this, "addHeroParts", 2029830245);
				}
				
				
				case 1110078046:
				{
					return new haxe.lang.Closure(this, "removeHero", 1110078046);
				}
				
				
				case 35587541:
				{
					return new haxe.lang.Closure(this, "moveHeroToStorage", 35587541);
				}
				
				
				case 429070268:
				{
					return new haxe.lang.Closure(this, "moveRedundantHeroesToStorage", 429070268);
				}
				
				
				case 239987617:
				{
					return new haxe.lang.Closure(this, "removeHeroFromNpcChainEvents", 239987617);
				}
				
				
				case 1404876948:
				{
					return new haxe.lang.Closure(this, "removeHeroFromMap", 1404876948);
				}
				
				
				case 1816203187:
				{
					return new haxe.lang.Closure(this, "applyMinesHeroBonus", 1816203187);
				}
				
				
				case 2006256330:
				{
					return new haxe.lang.Closure(this, "applyPrimaryMapResGeneratorHeroBonus", 2006256330);
				}
				
				
				case 1008504484:
				{
					return new haxe.lang.Closure(this, "applyResGeneratorHeroBonus", 1008504484);
				}
				
				
				case 166810236:
				{
					return new haxe.lang.Closure(this, "getResGeneratorHeroBonus", 166810236);
				}
				
				
				case 400849883:
				{
					return new haxe.lang.Closure(this, "calculateHeroSkillMineBonus", 400849883);
				}
				
				
				case 1347541912:
				{
					return new haxe.lang.Closure(this, "setHeroLabel", 1347541912);
				}
				
				
				case 2017384317:
				{
					return new haxe.lang.Closure(this, "clearHeroesFromMap", 2017384317);
				}
				
				
				case 936360419:
				{
					return new haxe.lang.Closure(this, "setHeroToSquad", 936360419);
				}
				
				
				case 56116221:
				{
					return new haxe.lang.Closure(this, "moveSquadHeroToStorage", 56116221);
				}
				
				
				case 153619673:
				{
					return new haxe.lang.Closure(this, "ensureRentedHeroAvailable", 153619673);
				}
				
				
				case 423217249:
				{
					return new haxe.lang.Closure(this, "placeHero", 423217249);
				}
				
				
				case 1997554614:
				{
					return new haxe.lang.Closure(this, "isClanMapHero", 1997554614);
				}
				
				
				case 1472078429:
				{
					return new haxe.lang.Closure(this, "markHeroAsViewed", 1472078429);
				}
				
				
				case 1627935068:
				{
					return new haxe.lang.Closure(this, "ensureCanAddRentableHero", 1627935068);
				}
				
				
				case 825271273:
				{
					return new haxe.lang.Closure(this, "ensureCanAddHero", 825271273);
				}
				
				
				case 1344887064:
				{
					return new haxe.lang.Closure(this, "addBoostedHeroInternal", 1344887064);
				}
				
				
				case 768758040:
				{
					return new haxe.lang.Closure(this, "addHeroInternal", 768758040);
				}
				
				
				case 1202320347:
				{
					return new haxe.lang.Closure(this, "reportAddHeroStat", 1202320347);
				}
				
				
				case 21527227:
				{
					return new haxe.lang.Closure(this, "addHero", 21527227);
				}
				
				
				case 660937153:
				{
					return this.heroesRent;
				}
				
				
				case 366842214:
				{
					return this.queries;
				}
				
				
				case 1486283366:
				{
					return this.heroAdded;
				}
				
				
				case 1429198227:
				{
					return this.heroManager;
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls a method by name hash, converting each dynargs entry to the declared parameter
		/// type. Methods that return nothing break out of the switch and end with null. Unknown
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1028893661:
				{
					return this.getOwnerRentableHeroRemainingUnlockTime(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 384691492:
				{
					return this.getRentableHeroRemainingUnlockTime(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 2053536805:
				{
					return this.isHeroAvailable(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 324938345:
				{
					return this.getRentableHeroStateId(haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 119050010:
				{
					return this.hasHeroByDef(haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 2012105262:
				{
					return this.addRentableHero(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toBool(dynargs[1]), haxe.lang.Runtime.toDouble(dynargs[2]), haxe.lang.Runtime.toDouble(dynargs[3]), haxe.lang.Runtime.toDouble(dynargs[4]), haxe.lang.Runtime.toDouble(dynargs[5]));
				}
				
				
				case 2061492403:
				{
					this.updateRentableHeroesWaitingData(haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 1089654520:
				{
					this.resetHeroUsage(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 348067879:
				{
					this.makeRentableHeroesUnavailable(((haxe.root.Array) (dynargs[0]) ), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 1406016992:
				{
					this.makeRentableHeroesAvailable(((haxe.root.Array) (dynargs[0]) ), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 2099570109:
				{
					this.tickHeroDeath(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1250239160:
				{
					this.speedUpHeroDeath(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), ((InstantType) (dynargs[2]) ));
					break;
				}
				
				
				case 1214875883:
				{
					this.markHeroDead(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 152506869:
				{
					return this.convertAddHeroPartsResult(dynargs[0], haxe.lang.Runtime.toString(dynargs[1]), dynargs[2]);
				}
				
				
				case 927358076:
				{
					this.ensureCanAddHeroPart(haxe.lang.Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 2029830245:
				{
					return this.addHeroParts(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2], haxe.lang.Runtime.toDouble(dynargs[3]));
				}
				
				
				case 1110078046:
				{
					this.removeHero(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 35587541:
				{
					this.moveHeroToStorage(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2]);
					break;
				}
				
				
				case 429070268:
				{
					return this.moveRedundantHeroesToStorage(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
				}
				
				
				case 239987617:
				{
					this.removeHeroFromNpcChainEvents(haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				case 1404876948:
				{
					this.removeHeroFromMap(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1816203187:
				{
					this.applyMinesHeroBonus(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], haxe.lang.Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 2006256330:
				{
					this.applyPrimaryMapResGeneratorHeroBonus(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], haxe.lang.Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 1008504484:
				{
					this.applyResGeneratorHeroBonus(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2], haxe.lang.Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 166810236:
				{
					return this.getResGeneratorHeroBonus(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]), haxe.lang.Runtime.toDouble(dynargs[2]), haxe.lang.Runtime.toDouble(dynargs[3]), dynargs[4], dynargs[5], haxe.lang.Runtime.toInt(dynargs[6]));
				}
				
				
				case 400849883:
				{
					return this.calculateHeroSkillMineBonus(dynargs[0], haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]), haxe.lang.Runtime.toString(dynargs[3]), haxe.lang.Runtime.toInt(dynargs[4]), haxe.lang.Runtime.toInt(dynargs[5]), haxe.lang.Runtime.toDouble(dynargs[6]), haxe.lang.Runtime.toDouble(dynargs[7]));
				}
				
				
				case 1347541912:
				{
					this.setHeroLabel(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 2017384317:
				{
					this.clearHeroesFromMap(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]));
					break;
				}
				
				
				case 936360419:
				{
					this.setHeroToSquad(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]));
					break;
				}
				
				
				case 56116221:
				{
					this.moveSquadHeroToStorage(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 153619673:
				{
					this.ensureRentedHeroAvailable(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 423217249:
				{
					this.placeHero(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]), haxe.lang.Runtime.toInt(dynargs[3]));
					break;
				}
				
				
				case 1997554614:
				{
					return this.isClanMapHero(haxe.lang.Runtime.toInt(dynargs[0]));
				}
				
				
				case 1472078429:
				{
					this.markHeroAsViewed(haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				case 1627935068:
				{
					this.ensureCanAddRentableHero(haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
					break;
				}
				
				
				case 825271273:
				{
					this.ensureCanAddHero(haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
					break;
				}
				
				
				case 1344887064:
				{
					return this.addBoostedHeroInternal(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]), dynargs[2], dynargs[3]);
				}
				
				
				case 768758040:
				{
					return this.addHeroInternal(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1202320347:
				{
					this.reportAddHeroStat(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 21527227:
				{
					return this.addHero(haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], haxe.lang.Runtime.toDouble(dynargs[2]), dynargs[3]);
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Reached only by the cases for methods that return nothing.
			return null;
		}
		
		
		/// <summary>
		/// Appends the five field names ahead of the base class's names.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			baseArr.push("heroesRent");
			baseArr.push("queries");
			baseArr.push("heroAdded");
			baseArr.push("heroManager");
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Shared access point to storage, defs and the other modules. Almost every method reads
		/// from it.
		/// </summary>
		public evtedor.Context context;
		
		/// <summary>
		/// Creates and stores new hero records for addBoostedHeroInternal.
		/// </summary>
		public evtedor.modules.heroes.HeroManager heroManager;
		
		/// <summary>
		/// Functions called with each newly added hero record. It starts empty; callers may push to
		/// it directly.
		/// </summary>
		public haxe.root.Array heroAdded;
		
		/// <summary>
		/// Availability checks used before placing a hero or assigning one to a squad.
		/// </summary>
		public evtedor.modules.heroes.HeroesQueries queries;
		
		/// <summary>
		/// Holds rentable-hero rules and rent state. The constructor creates it before queries,
		/// which also receives it.
		/// </summary>
		public evtedor.modules.heroes.HeroesRentModule heroesRent;
	}
}
