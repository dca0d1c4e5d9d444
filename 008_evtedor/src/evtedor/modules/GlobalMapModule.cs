using System;
using Array = System.Array;
using haxe.lang;
using haxe.root;

namespace evtedor.modules
{
	/// <summary>
	/// Holds no map state of its own: every method reads and writes through context.storage and
	/// context.defs. The class derives from HxObject so the override block at the end can reach its
	/// fields and methods dynamically.
	/// </summary>
	public class GlobalMapModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Builds an instance with no setup at all, so context and matchmaking stay null and no
		/// map-storage listener is registered. They can be filled in later through __hx_setField.
		/// </summary>
		public GlobalMapModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// The real setup runs in the static helper below, so any path that needs a fully wired
		/// module should go through this constructor.
		/// </summary>
		public GlobalMapModule(global::evtedor.Context context, global::evtedor.matchmaking.Matchmaking matchmaking) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.GlobalMapModule.__hx_ctor_rambo_modules_GlobalMapModule(this, context, matchmaking);
		}
		
		
		/// <summary>
		/// Stores both collaborators before registering the listener, because the listener receives
		/// this module and may call into it once map storage changes.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_GlobalMapModule(global::evtedor.modules.GlobalMapModule __hx_this, global::evtedor.Context context, global::evtedor.matchmaking.Matchmaking matchmaking)
		{
			__hx_this.context = context;
			__hx_this.matchmaking = matchmaking;
			// Adds one CellBaseListener per construction. Building two modules on the same context
			// registers two listeners on the same changeHandler.
			context.modules.mapStorage.changeHandler.addListener(new global::evtedor.modules._GlobalMapModule.CellBaseListener(context.modules.mapStorage, __hx_this));
		}
		
		
		/// <summary>
		/// Shared game context. Every method reaches storage, defs, random, player, transaction and
		/// the other modules through it.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// Set at construction and readable or writable through __hx_getField and __hx_setField.
		/// </summary>
		public global::evtedor.matchmaking.Matchmaking matchmaking;
		
		/// <summary>
		/// Lets the player swap the opponent on one cell. Story-mission cells are refused first.
		/// Each allowed type then enforces its own cooldown, counted from the open cell's stored
		/// time plus a period read from defs. The new opponent is either requested from the server
		/// as a queued ExecuteServerCommand change, or, for NPC-owned zone and story cells, picked
		/// locally through spawnNpcBase.
		/// </summary>
		public virtual void changeEnemy(double time, string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			// The cell definition must exist. A cellId that is unknown to defs throws before any
			// check on the player's state.
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:33: characters 23-71)");
			}
			
			// The type string drives the switch below and must be present in defs.
			string t = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId, "type"})) )));
			if (( t != default(string) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:34: characters 24-77)");
			}
			
			// This check runs before the type switch, so a "story" cell that counts as a story
			// mission never reaches the story/zone branch.
			if (this.context.modules.missions.checkStoryMission(global::evtedor.CastTools.as_GlobalMapCellStoryDef(((object) (cellDef) )))) {
				throw global::haxe.lang.HaxeException.wrap("Попытка сменить соперника для ячейки сюжетной миссии");
			}
			
			switch (t) {
				// Hero-parts cells use the general changeEnemyPeriod cooldown and ask the server
				// for new zone opponents.
				case "heroPartsCell":
				{
					// The cooldown in ms comes from commonVariables. When the open cell has no
					// stored time, the base is 0, so only time ≥ timeout is needed.
					double timeout = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"commonVariables", "changeEnemyPeriod"})) )));
					object t1 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
					object t2 = ( (t1 != null) ? global::haxe.lang.Runtime.getField(t1, "globalMap", 1487753465, true) : default(object) );
					object t3 = ( (t2 != null) ? global::haxe.lang.Runtime.getField(t2, "openCells", 921025639, true) : default(object) );
					object t4 = ( (t3 != null) ? global::haxe.root.Reflect.field(t3, cellId) : default(object) );
					object t5 = ( (t4 != null) ? global::haxe.lang.Runtime.getField(t4, "time", 1291635725, true) : default(object) );
					// Example: cell time 10 000 and period 60 000 means a request at 69 999 throws
					// and one at 70 000 passes.
					if (( time < ( ( (t5 != null) ? global::haxe.lang.Runtime.toDouble(t5) : 0.0 ) + timeout ) )) {
						throw global::haxe.lang.HaxeException.wrap("Прошло недостаточно времени для смены соперника");
					}
					
					// The command is queued, not run here. Its arguments are a one-element array
					// holding cellId and the flag false.
					this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findZoneOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{((global::haxe.root.Array<string>) (new global::haxe.root.Array<string>(new string[]{cellId})) ), false})) )));
					break;
				}
				
				
				// Mines have their own cooldown, changeEnemyPeriodForMines, and ask the server for
				// mine opponents.
				case "mine":
				{
					double timeout1 = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"commonVariables", "changeEnemyPeriodForMines"})) )));
					object t6 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
					object t7 = ( (t6 != null) ? global::haxe.lang.Runtime.getField(t6, "globalMap", 1487753465, true) : default(object) );
					object t8 = ( (t7 != null) ? global::haxe.lang.Runtime.getField(t7, "openCells", 921025639, true) : default(object) );
					object t9 = ( (t8 != null) ? global::haxe.root.Reflect.field(t8, cellId) : default(object) );
					object t10 = ( (t9 != null) ? global::haxe.lang.Runtime.getField(t9, "time", 1291635725, true) : default(object) );
					if (( time < ( ( (t10 != null) ? global::haxe.lang.Runtime.toDouble(t10) : 0.0 ) + timeout1 ) )) {
						throw global::haxe.lang.HaxeException.wrap("Прошло недостаточно времени для смены соперника");
					}
					
					// One random roll against changeEnemyNewMineChance decides findNewVictim. For
					// example, with a chance of 0.3, a roll of 0.25 sets it true and a roll of 0.5
					// sets it false.
					double chanceToFind = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"commonVariables", "changeEnemyNewMineChance"})) )));
					bool findNewVictim = ( this.context.modules.random.random() < chanceToFind );
					// The arguments are cellId, false and the rolled flag, in that order.
					this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findMineOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{cellId, false, findNewVictim})) )));
					break;
				}
				
				
				// Story and zone cells share this branch. Which path runs depends on the owner
				// recorded in the cell definition.
				case "story":
				case "zone":
				{
					// owner is required in the cell definition, and a missing owner throws.
					string owner = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId, "owner"})) )));
					if (( owner != default(string) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:42: characters 33-87)");
					}
					
					// NPC-owned cells are re-rolled locally instead of through the server, and use
					// the changeNpcPeriod cooldown.
					if (( owner == "npc" )) {
						double timeout2 = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"commonVariables", "changeNpcPeriod"})) )));
						object t11 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
						object t12 = ( (t11 != null) ? global::haxe.lang.Runtime.getField(t11, "globalMap", 1487753465, true) : default(object) );
						object t13 = ( (t12 != null) ? global::haxe.lang.Runtime.getField(t12, "openCells", 921025639, true) : default(object) );
						object t14 = ( (t13 != null) ? global::haxe.root.Reflect.field(t13, cellId) : default(object) );
						object t15 = ( (t14 != null) ? global::haxe.lang.Runtime.getField(t14, "time", 1291635725, true) : default(object) );
						if (( time < ( ( (t15 != null) ? global::haxe.lang.Runtime.toDouble(t15) : 0.0 ) + timeout2 ) )) {
							throw global::haxe.lang.HaxeException.wrap("Прошло недостаточно времени для смены соперника");
						}
						
						// The rating loss from spawnSettings is negated before it is passed to
						// changeNpcRating, so a def value of 5 lowers the NPC rating by 5.
						this.context.modules.player.changeNpcRating( - (global::haxe.lang.Runtime.toInt(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "changeEnemyNpcRatingLoss"})) )))) );
						// Passes intervalStartTime 0, no battle report and lostRating 0. The
						// rating has already been lowered above, so spawnNpcBase reads the new
						// npcRating when it picks candidates.
						this.spawnNpcBase(time, 0.0, cellId, false, 0);
					}
					else {
						// Zone or story cells whose owner is not "npc" get the same server search
						// and cooldown as hero-parts cells.
						double timeout3 = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"commonVariables", "changeEnemyPeriod"})) )));
						object t16 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
						object t17 = ( (t16 != null) ? global::haxe.lang.Runtime.getField(t16, "globalMap", 1487753465, true) : default(object) );
						object t18 = ( (t17 != null) ? global::haxe.lang.Runtime.getField(t17, "openCells", 921025639, true) : default(object) );
						object t19 = ( (t18 != null) ? global::haxe.root.Reflect.field(t18, cellId) : default(object) );
						object t20 = ( (t19 != null) ? global::haxe.lang.Runtime.getField(t19, "time", 1291635725, true) : default(object) );
						if (( time < ( ( (t20 != null) ? global::haxe.lang.Runtime.toDouble(t20) : 0.0 ) + timeout3 ) )) {
							throw global::haxe.lang.HaxeException.wrap("Прошло недостаточно времени для смены соперника");
						}
						
						this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findZoneOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{((global::haxe.root.Array<string>) (new global::haxe.root.Array<string>(new string[]{cellId})) ), false})) )));
					}
					
					break;
				}
				
				
				// Any other cell type cannot have its enemy changed and throws with the type in
				// the message.
				default:
				{
					throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("Попытка сменить соперника для ячейки типа ", t) );
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Works out how many spawn attempts are due since the last spawn and hands them to
		/// spawnBases. On the very first call, which has no lastSpawnTime or a stored 0, it only
		/// records the time and spawns nothing.
		/// </summary>
		public virtual void spawnBase(double time)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "lastSpawnTime", 717269682, true) : default(object) );
			// A missing value reads as 0.0, which is the same as the first-run marker.
			double lastSpawnTime = ( (t != null) ? global::haxe.lang.Runtime.toDouble(t) : 0.0 );
			if (( lastSpawnTime == 0.0 )) {
				global::haxe.Log.trace.__hx_invoke2_o(0.0, "first time skip", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBase", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{68}) );
				// Only the clock is set here. The next call measures from this time.
				this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "lastSpawnTime"})) ), time);
				return;
			}
			
			// Whole seconds elapsed, truncated, treating times as ms. Example: last 1 000 000 and
			// now 1 600 000 give 600.
			int needSpawnCount = ((int) ((( time - lastSpawnTime )) / 1000) );
			
			// secondsToSpawn is the interval per attempt. With 600 seconds elapsed and an interval
			// of 60, spawnBases gets 10 attempts, and NPC report times are drawn from last + 60
			// 000 onward.
			double timeout = global::haxe.lang.Runtime.toDouble(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "secondsToSpawn"})) )));
			this.spawnBases(time, ( lastSpawnTime + ( timeout * 1000 ) ), ((int) ((((double) (needSpawnCount) ) / timeout)) ));
		}
		
		
		/// <summary>
		/// Puts an NPC on a random mission cell held by this player that is not in usedCellIds, and
		/// returns that cell id so the caller can add it to usedCellIds for the next call. It
		/// throws when no such cell is left.
		/// </summary>
		public virtual string spawnMissionNpc(double time, global::haxe.root.Array<object> usedCellIds)
		{
			global::haxe.root.Array<string> availableCellIds = new global::haxe.root.Array<string>(new string[]{});
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			// The user id is required. Ownership below is matched against each open cell's
			// playerId.
			string playerId = ( (s != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s, "userId", 1106197254, true)) : null );
			string t;
			if (( playerId != default(string) )) {
				t = playerId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:88: characters 22-61)");
			}
			
			object s1 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s2 = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "globalMap", 1487753465, true) : default(object) );
			object t1 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t1 != null )) {
				openCells = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:89: characters 21-73)");
			}
			
			int i = 0;
			// orderedKeys fixes the iteration order of openCells, so the candidate list is built
			// in the same order each time for the same storage.
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cellId), "playerId", 1213433244, true));
				// A cell without playerId is skipped, as is one held by someone else.
				if (( ( ( mapId != default(string) ) && ( mapId == playerId ) ) )) {
					object t2 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
					if (( t2 != default(object) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:92: characters 21-69)");
					}
					
					// Only cells whose definition type is "mission" count. usedCellIds lets one
					// caller spread several spawns over different cells.
					if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "mission" ) && ( usedCellIds.indexOf(((string) (cellId) ), default(object)) == -1 ) )) {
						availableCellIds.push(cellId);
					}
					
				}
				
			}
			
			// With no mission cells left, the call throws instead of returning null.
			if (( availableCellIds.length == 0 )) {
				throw global::haxe.lang.HaxeException.wrap("Невозможно найти ячейку для спауна сложного противника");
			}
			
			int len = availableCellIds.length;
			// The index is random() times the count, truncated. With 3 cells, a roll of 0.7 gives
			// index 2.
			string cellId1 = global::haxe.lang.Runtime.toString(availableCellIds.__get(((int) ((this.context.modules.random.random() * (((double) (len) )))) )));
			// intervalStartTime equals time and createReport is false, so no battle report is made
			// for this spawn.
			this.spawnNpcBase(time, time, cellId1, false, 0);
			return cellId1;
		}
		
		
		/// <summary>
		/// limitDef maps numeric string keys to limits. The method picks the value under the
		/// largest key that does not exceed takenCount. Example: keys "0", "3", "6" with takenCount
		/// 4 choose "3"; with takenCount 6 they choose "6".
		/// </summary>
		public virtual int getSpawnLimit(object limitDef, int takenCount)
		{
			int limitKey = -1;
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(limitDef);
			while (( i < keys.length )) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				// Keys are parsed as integers. The >= against the running limitKey keeps the
				// largest qualifying key whatever order the keys arrive in.
				int intKey = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key));
				if (( ( ( takenCount >= intKey ) && ( intKey >= limitKey ) ) )) {
					limitKey = intKey;
				}
				
			}
			
			// This throws when every key is greater than takenCount, for instance when the table
			// has no "0" key and takenCount is 0.
			if (( limitKey == -1 )) {
				throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("Не удалось получить лимит из дефа для значения takenCount = ", Convert.ToString(takenCount)) );
			}
			
			// The chosen key is turned back into a string to read the limit.
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(limitDef, global::haxe.root.Std.@string(limitKey)));
		}
		
		
		/// <summary>
		/// Runs up to spawnCount spawn attempts. First it counts the current zone/story enemies and
		/// the player's own zone/story cells. Each attempt draws a chance that shrinks as enemies
		/// approach enemiesLimit, then gives a chosen own cell either to a real player (collected
		/// into one server request at the end) or to a local NPC base. It stops early when the
		/// per-call cap is reached, when no owned cell is left, or when the chance falls to zero.
		/// </summary>
		public virtual void spawnBases(double time, double npcSpawnIntervalStartTime, int spawnCount)
		{
			// The spawn clock moves before anything else. Even a call that ends up spawning
			// nothing counts as a spawn tick.
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "lastSpawnTime"})) ), time);
			global::haxe.root.Array<string> spawnAtZoneCellIds = new global::haxe.root.Array<string>(new string[]{});
			global::haxe.root.Array<string> spawnAtPlayerCellIds = new global::haxe.root.Array<string>(new string[]{});
			// enemiesNow counts zone/story cells not held by this player, and enemiesNpcNow counts
			// those among them that carry an npcMapId. takenEnemiesNow counts cells with
			// takenCount > 0 and picks the limit tier.
			int enemiesNow = 0;
			int enemiesNpcNow = 0;
			int takenEnemiesNow = 0;
			// spawnRnd is the base percent chance used in the shrinking formula below.
			int spawnRnd = global::haxe.lang.Runtime.toInt(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "spawnRnd"})) )));
			int currentLevel = this.context.modules.player.getCurrentLevel();
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string playerId = ( (s != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s, "userId", 1106197254, true)) : null );
			string t;
			if (( playerId != default(string) )) {
				t = playerId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:130: characters 22-61)");
			}
			
			object s1 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s2 = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "globalMap", 1487753465, true) : default(object) );
			object t1 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t1 != null )) {
				openCells = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:132: characters 21-73)");
			}
			
			global::haxe.root.Array<string> spawnedArrs = new global::haxe.root.Array<string>(new string[]{});
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cell = global::haxe.root.Reflect.field(openCells, cellId);
				object t2 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
				if (( t2 != default(object) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:136: characters 27-75)");
				}
				
				// Only zone and story cells take part in spawning. Other types are ignored for
				// both the counts and the targets.
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "zone" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "story" ) )) {
					string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true));
					// True when the cell belongs to this player, which makes it a spawn target.
					bool isReal1 = ( ( ( mapId != default(string) ) && ( mapId == playerId ) ) );
					// True when the cell carries an npcMapId.
					bool isPlayer = ! (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "npcMapId", 1890799606, true)) == null ));
					// Own zone and story cells can get an NPC base. Only own "zone" cells can also
					// go to a real player, so the second list is a subset of the first.
					if (( isReal1 )) {
						spawnAtZoneCellIds.push(cellId);
						if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "zone" )) {
							spawnAtPlayerCellIds.push(cellId);
						}
						
					}
					else if (( ! (( isReal1 )) || isPlayer )) {
						// A cell not held by the player counts as a current enemy, and one that
						// also has an NPC map counts as an NPC enemy.
						enemiesNow++;
						if (( isPlayer )) {
							enemiesNpcNow++;
						}
						
					}
					
					// takenCount is checked on every zone/story cell whether or not the player
					// owns it. A missing value counts as 0.
					object takenCount = global::haxe.lang.Runtime.getField(cell, "takenCount", 941034760, true);
					if (( ( (( takenCount != default(object) )) ? (global::haxe.lang.Runtime.toInt(takenCount)) : (default(int)) ) > 0 )) {
						takenEnemiesNow++;
					}
					
				}
				
			}
			
			// Both limits come from the same tiered table lookup, keyed by how many cells have
			// been taken.
			int enemiesLimit = this.getSpawnLimit(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "enemiesLimit"})) )), takenEnemiesNow);
			int enemiesLimitInSession = this.getSpawnLimit(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "enemiesLimitInSession"})) )), takenEnemiesNow);
			// Logs the counts and limits that drive the loop.
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("enemiesNow: ", Convert.ToString(enemiesNow)), " | enemiesLimitInSession: "), Convert.ToString(enemiesLimitInSession)), " | enemiesLimit: "), Convert.ToString(enemiesLimit)), " | magicGdNumber: "), Convert.ToString(spawnRnd)), " | spawnForPlayers: "), Convert.ToString(spawnAtPlayerCellIds.length)), " | spawnForNpc: "), Convert.ToString(spawnAtZoneCellIds.length)), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{156}) );
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("count to spawn:", Convert.ToString(spawnCount)), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{162}) );
			// Saved so the loop can count how many enemies this call alone has added.
			int enemiesNowPrevious = enemiesNow;
			int spawnIndex = 0;
			while (( spawnIndex < spawnCount )) {
				// The counter rises before any break or roll, so an attempt whose roll fails still
				// uses up one of spawnCount.
				spawnIndex = ( spawnIndex + 1 );
				// Caps spawns per call. With enemiesLimitInSession 2, the third attempt stops once
				// two spawns have happened.
				if (( ( enemiesNow - enemiesNowPrevious ) >= enemiesLimitInSession )) {
					break;
				}
				
				// No own zone or story cell is left to give away.
				if (( ( ( spawnAtPlayerCellIds.length == 0 ) && ( spawnAtZoneCellIds.length == 0 ) ) )) {
					global::haxe.Log.trace.__hx_invoke2_o(0.0, "no free zones", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{170}) );
					break;
				}
				
				// The chance shrinks linearly with current enemies. Example: spawnRnd 50,
				// enemiesNow 2, enemiesLimit 8 give 50 × (1 − 0.25) = 37.5, truncated to 37.
				int needSpawnRnd = ((int) (( ((double) (spawnRnd) ) * ( 1.0 - ( ((double) (enemiesNow) ) / ((double) (enemiesLimit) ) ) ) )) );
				global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("needSpawnRnd: ", Convert.ToString(needSpawnRnd)), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{175}) );
				// Once enemiesNow reaches enemiesLimit, the chance is 0 or less and spawning ends
				// for this call.
				if (( needSpawnRnd <= 0 )) {
					break;
				}
				
				// Spawns when the chance is at least random() × 100 truncated. With 37, a roll of
				// 0.42 gives 42, so this attempt passes without a spawn.
				if (( needSpawnRnd >= ((int) ((this.context.modules.random.random() * 100)) ) )) {
					global::haxe.Log.trace.__hx_invoke2_o(0.0, "one spawn going...", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{180}) );
					// spawnPerLevel is walked in order and stops at the first entry whose minLevel
					// is above the current level. The last entry it accepts sets pvp and pve, and
					// 1/1 stays when even the first entry is too high.
					global::haxe.root.Array<object> arrPvpPve = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "spawnPerLevel"})) ))) );
					int pvp = 1;
					int pve = 1;
					int i1 = 0;
					while (( i1 < arrPvpPve.length )) {
						object item = arrPvpPve.__get(i1);
						i1 = ( i1 + 1 );
						if (( currentLevel >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(item, "minLevel", 1771733650, true)) )) {
							pvp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(item, "pvp", 5596074, true));
							pve = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(item, "pve", 5596063, true));
						}
						else {
							break;
						}
						
					}
					
					// The real-player percent is the pvp share times twice the NPC share of
					// current enemies. Example: pvp 1, pve 3, enemiesNpcNow 2, enemiesNow 4 give
					// 0.25 × 1 × 100 = 25. It stays 0 when there are no enemies.
					int realPlayerRnd = 0;
					if (( enemiesNow > 0 )) {
						realPlayerRnd = ((int) (( ( ((double) (pvp) ) / ((double) (( pvp + pve )) ) ) * ( ((double) (2 * enemiesNpcNow) ) / ((double) (enemiesNow) ) ) * 100.0 )) );
					}
					
					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("realPlayerRnd: ", Convert.ToString(realPlayerRnd)), " | pvp: "), Convert.ToString(pvp)), " | pve: "), Convert.ToString(pve)), " | enemiesNpcNow: "), Convert.ToString(enemiesNpcNow)), " | enemiesNow: "), Convert.ToString(enemiesNow)), " | (2*enemiesNpcNow/enemiesNow): "), global::haxe.lang.Runtime.toString(( ((double) (2 * enemiesNpcNow) ) / ((double) (enemiesNow) ) ))), " | (pvp/(pvp + pve)"), global::haxe.lang.Runtime.toString(( ((double) (pvp) ) / ((double) (( pvp + pve )) ) ))), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{200}) );
					// Below levelToRealSpawn the percent becomes −1, so the real-player branch is
					// not chosen for any non-negative roll.
					if (( currentLevel < global::haxe.lang.Runtime.toInt(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"spawnSettings", "levelToRealSpawn"})) )) ) )) {
						global::haxe.Log.trace.__hx_invoke2_o(0.0, "level less then 5", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{210}) );
						realPlayerRnd = -1;
					}
					
					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("real player rnd : ", Convert.ToString(realPlayerRnd)), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{213}) );
					string spawnedId = default(string);
					// The real-player branch needs an own zone cell and a second roll under
					// realPlayerRnd. Otherwise it falls back to an NPC base on any own zone or
					// story cell.
					if (( ( ( spawnAtPlayerCellIds.length > 0 ) && ( realPlayerRnd > ((int) ((this.context.modules.random.random() * 100)) ) ) ) )) {
						int len1 = spawnAtPlayerCellIds.length;
						spawnedId = global::haxe.lang.Runtime.toString(spawnAtPlayerCellIds.__get(((int) ((this.context.modules.random.random() * (((double) (len1) )))) )));
						// The id is removed from both lists so the same cell cannot be picked
						// twice in one call.
						spawnAtPlayerCellIds.@remove(spawnedId);
						spawnAtZoneCellIds.@remove(spawnedId);
						global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("spawn real player on ", spawnedId), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{219}) );
						spawnedArrs.push(spawnedId);
						// Clears npcMapId on that open cell in storage. The cell waits for the
						// batched server search queued after the loop.
						this.context.storage._delete(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", spawnedId, "npcMapId"})) ));
					}
					else if (( spawnAtZoneCellIds.length > 0 )) {
						int len2 = spawnAtZoneCellIds.length;
						spawnedId = global::haxe.lang.Runtime.toString(spawnAtZoneCellIds.__get(((int) ((this.context.modules.random.random() * (((double) (len2) )))) )));
						spawnAtZoneCellIds.@remove(spawnedId);
						spawnAtPlayerCellIds.@remove(spawnedId);
						global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("spawn npc on ", spawnedId), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{227}) );
						// The NPC spawn gets a battle report whose time falls between
						// npcSpawnIntervalStartTime and time, with a lost rating of −1.
						this.spawnNpcBase(time, npcSpawnIntervalStartTime, spawnedId, true, -1);
						// Each NPC spawn on an own cell costs the player one rating point and
						// raises a LoseCell event for that cell.
						this.context.modules.player.changeRating(-1);
						this.context.modules.commandEvents.events.push(global::evtedor.Event.LoseCell(spawnedId));
						// Counting the new NPC enemy raises realPlayerRnd for later attempts in
						// the same call.
						enemiesNpcNow++;
					}
					
					// enemiesNow rises only when one branch actually used a cell, which lowers
					// needSpawnRnd for later attempts.
					if (( spawnedId != default(string) )) {
						enemiesNow++;
					}
					
				}
				
			}
			
			// All real-player cells picked in this call go out in one findZoneOpponents command
			// with the flag true.
			if (( spawnedArrs.length > 0 )) {
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findZoneOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{spawnedArrs, true})) )));
			}
			
		}
		
		
		/// <summary>
		/// Replaces whatever holds cellId with an NPC base and returns the chosen NPC map id.
		/// Mission and informersBase cells take from the "normal" maps of an NPC pack, the mission
		/// one pack higher. Other types use the hard/normal choice of getNpcMapCandidates. If the
		/// player held a zone or story cell, accrued zone tribute is banked and capturedZoneCount
		/// is lowered. The cell record is rewritten, its battle reward reset, and a report is added
		/// optionally.
		/// </summary>
		public virtual string spawnNpcBase(double time, double intervalStartTime, string cellId, bool createReport, int lostRating)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "player", 934865761, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "npcRating", 783851742, true) : default(object) );
			// A missing npcRating reads as 0, which selects the pack whose range contains 0.
			int npcRating = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			global::haxe.root.Array<object> candidates = default(global::haxe.root.Array<object>);
			bool isMapHard = false;
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:248: characters 23-71)");
			}
			
			// npcPackShift 1 moves mission cells to the next NPC pack up, unless the matched pack
			// is the last one.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "mission" )) {
				candidates = ((global::haxe.root.Array<object>) (this.getNormalMapCandidates(cellId, npcRating, 1)) );
				isMapHard = false;
			}
			else if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "informersBase" )) {
				candidates = ((global::haxe.root.Array<object>) (this.getNormalMapCandidates(cellId, npcRating, 0)) );
				isMapHard = false;
			}
			else {
				object npcMapCandidates = this.getNpcMapCandidates(cellId, npcRating);
				candidates = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(npcMapCandidates, "maps", 1213611607, true)) );
				isMapHard = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(npcMapCandidates, "hard", 1158164203, true));
			}
			
			// Maps already used by other open cells are avoided where possible.
			string npcMapId = this.chooseNpcMapFromCandidates(candidates);
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
			object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "openCells", 921025639, true) : default(object) );
			object t2 = ( (t1 != null) ? global::haxe.root.Reflect.field(t1, cellId) : default(object) );
			object t3;
			if (( t2 != null )) {
				t3 = t2;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:263: characters 31-91)");
			}
			
			// Works on the object returned by copyObjectDynamic and writes that object back whole
			// to openCells further down. The open cell record must exist and throws when missing.
			object copy = global::evtedor.core.CopyObject.copyObjectDynamic(t3);
			string playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(copy, "playerId", 1213433244, true));
			object s4 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s4 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s4, "userId", 1106197254, true)) : null );
			string t4;
			if (( userId != default(string) )) {
				t4 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:264: characters 50-89)");
			}
			
			// Only a cell held by this player changes the player's zone count.
			if (( ( ( (playerId != default(string)) ) ? (playerId) : (default(string)) ) == t4 )) {
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "zone" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "story" ) )) {
					// Banks tribute at the old zone count before lowering it. Otherwise the
					// elapsed time would later be paid at the lower count's rate.
					this.context.modules.globalMap.updateZoneTribute(time);
					object s5 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object s6 = ( (s5 != null) ? global::haxe.lang.Runtime.getField(s5, "globalMap", 1487753465, true) : default(object) );
					object t5 = ( (s6 != null) ? global::haxe.lang.Runtime.getField(s6, "capturedZoneCount", 852253189, true) : default(object) );
					// A missing count reads as 0 before the decrement.
					this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "capturedZoneCount"})) ), ( ( (t5 != default(object)) ? global::haxe.lang.Runtime.toInt(t5) : default(int) ) - 1 ));
				}
				
			}
			
			object obj = copy;
			// Removing the owner fields turns the cell into an unowned NPC cell. Other fields,
			// such as takeoverTime, are kept.
			global::haxe.root.Reflect.deleteField(obj, "playerMapId");
			global::haxe.root.Reflect.deleteField(obj, "playerId");
			// Sets level, name, npcMapId, time and npcMapHard on the record before it is stored.
			this.setNpcMapData(time, copy, cellDef, npcMapId, isMapHard);
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId})) ), copy);
			// The cell's battle reward is rebuilt for the new NPC map.
			this.context.modules.battle.setCellBattleReward(time, cellId, ((object) (false) ));
			if (createReport) {
				// The report time is drawn from [intervalStartTime, intervalStartTime + (time −
				// intervalStartTime)). Example: start 1 000 and time 5 000 give 1 000 + floor(r ×
				// 4 000). A start after time clamps the span to 0, so the report time is the
				// start.
				double rndMax = global::System.Math.Max(( time - intervalStartTime ), 0.0);
				double rndTime = ( intervalStartTime + global::System.Math.Floor(( this.context.modules.random.random() * rndMax )) );
				string t6 = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId, "type"})) )));
				if (( t6 != default(string) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:282: characters 28-81)");
				}
				
				// The cell type is read again and must exist for the report.
				this.context.modules.battleReports.addReport(global::evtedor.modules.BattleReportFactory.createNpcBaseSpawnBattleReport(rndTime, cellId, t6, npcMapId, lostRating));
			}
			
			return npcMapId;
		}
		
		
		/// <summary>
		/// Picks a random bonus hero for a temporary-buff cell, from the tier set by the
		/// headquarters level. The level indexes bonusHeroes directly and is clamped to the last
		/// tier: with 3 tiers, level 5 uses index 2, and a missing level reads as 0 and uses index
		/// 0.
		/// </summary>
		public virtual void setupTemporaryBuffCellBonusHero(object cell)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "levels", 609205871, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.root.Reflect.field(s1, "headquarters") : default(object) );
			int hqLevel = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			global::haxe.root.Array<object> rangs = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"temporaryBuffCellSettings", "bonusHeroes"})) ))) );
			global::haxe.root.Array<object> heroes = ((global::haxe.root.Array<object>) (rangs.__get(( ( (( hqLevel < rangs.length )) ? (hqLevel) : ((rangs.length - 1)) ) ))) );
			int len = heroes.length;
			// The hero id is written into the passed cell object and is not stored here. Callers
			// store the cell afterwards.
			global::haxe.lang.Runtime.setField(cell, "bonusHero", 440206905, global::haxe.lang.Runtime.toString(heroes.__get(((int) ((this.context.modules.random.random() * (((double) (len) )))) ))));
		}
		
		
		/// <summary>
		/// Draws one entry from the cell definition's rewardConsumables through the random module's
		/// weightedRandom, together with the function object built here. It returns a new object
		/// holding the consumable id and the amount truncated to an integer.
		/// </summary>
		public virtual object chooseTemporaryBuffCellRewardConsumable(object cellDef)
		{
			object obj = this.context.modules.random.weightedRandom(global::haxe.lang.Runtime.getField(cellDef, "rewardConsumables", 1254608705, true), ((object) (((global::haxe.lang.Function) (new global::evtedor.modules.GlobalMapModule_chooseTemporaryBuffCellRewardConsumable_297__Fun()) )) ));
			string consumableId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(obj, "consumableId", 103682910, true));
			int amount = ((int) (global::haxe.lang.Runtime.getField_f(obj, "amount", 1426264536, true)) );
			return new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{consumableId}, new int[]{1248019663}, new double[]{amount});
		}
		
		
		/// <summary>
		/// Gives a mine cell to this player at the given level. It works on the result of
		/// copyObjectDynamic, sets playerId and mineLevel, and writes it back whole. The open cell
		/// must exist.
		/// </summary>
		public virtual void captureMine(double commandTime, string cellId, int mineLevel)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object t1 = ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) );
			object cell;
			if (( t1 != null )) {
				cell = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:302: characters 32-92)");
			}
			
			object copyCell = global::evtedor.core.CopyObject.copyObjectDynamic(global::evtedor.CastTools.as_MineMapCell(cell));
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s2, "userId", 1106197254, true)) : null );
			string t2;
			if (( userId != default(string) )) {
				t2 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:304: characters 25-64)");
			}
			
			global::haxe.lang.Runtime.setField(copyCell, "playerId", 1213433244, t2);
			global::haxe.lang.Runtime.setField(copyCell, "mineLevel", 206537201, mineLevel);
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId})) ), copyCell);
			// The current battle reward is removed once the mine is taken.
			this.context.modules.battle.removeCurrentBattleReward();
			// The name field is removed after the record is stored, so the deletion acts on the
			// stored cell.
			this.context.storage._delete(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "name"})) ));
		}
		
		
		/// <summary>
		/// Finds the first open cell, in ordered-key order, whose playerMapId equals mapId, and
		/// returns heroLimit from its definition, read as a mine definition. It returns 0 when no
		/// cell matches.
		/// </summary>
		public virtual int getHeroLimit(string mapId)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:313: characters 21-73)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				string t1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cellId), "playerMapId", 167693942, true));
				if (( ( ( t1 != default(string) ) && ( t1 == mapId ) ) )) {
					object t2 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
					if (( t2 != default(object) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:316: characters 31-79)");
					}
					
					// The value is read as a number and truncated to int.
					return ((int) (global::haxe.lang.Runtime.getField_f(global::evtedor.CastTools.to_GlobalMapCellMineDef(t2), "heroLimit", 827600097, true)) );
				}
				
			}
			
			return 0;
		}
		
		
		/// <summary>
		/// Fills in the player's own id on open playerBase and mission cells that have no playerId
		/// yet. It leaves alone cells that already carry an id, including another player's.
		/// </summary>
		public virtual void initOwnCellsPlayerId()
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:327: characters 21-73)");
			}
			
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s2, "userId", 1106197254, true)) : null );
			string t1;
			if (( userId != default(string) )) {
				t1 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:328: characters 24-65)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object t2 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
				if (( t2 != default(object) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:331: characters 27-75)");
				}
				
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "playerBase" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "type", 1292432058, true)) == "mission" ) )) {
					// Only a missing playerId is filled, so running this again changes nothing.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cellId), "playerId", 1213433244, true)) == default(string) )) {
						this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "playerId"})) ), t1);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Sets level on the first open cell owned by this player whose definition is a player
		/// base, then stops. If no such cell exists, nothing is written.
		/// </summary>
		public virtual void setOwnBaseLevel(int level)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:342: characters 21-73)");
			}
			
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s2, "userId", 1106197254, true)) : null );
			string t1;
			if (( userId != default(string) )) {
				t1 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:343: characters 24-65)");
			}
			
			bool isFound = false;
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				string t2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cellId), "playerId", 1213433244, true));
				if (( ( ( t2 != default(string) ) && ( t2 == userId ) ) )) {
					object t21 = _gthis.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
					if (( t21 != default(object) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:348: characters 35-83)");
					}
					
					// Owned cells of other definition types are skipped, and the search goes on.
					if (( global::evtedor.CastTools.as_GlobalMapCellPlayerBaseDef(t21) != null )) {
						_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "level"})) ), level);
						isFound = true;
					}
					
				}
				
				// isFound is only set inside the match, so the loop ends right after the first
				// player-base cell is updated.
				if (isFound) {
					break;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Copies three values from the current map data into the open cell record: mineLevel and
		/// owner from the storage's map object, and the name from owner.player. Each value is
		/// written only when present, so missing ones leave the old cell fields in place.
		/// </summary>
		public virtual void updateMineLevel(string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
			object level = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "mineLevel", 206537201, true) : default(object) );
			if (( level != default(object) )) {
				_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "mineLevel"})) ), level);
			}
			
			object s1 = global::haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
			string owner = ( (s1 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s1, "owner", 947296307, true)) : null );
			if (( owner != default(string) )) {
				// The map's owner id becomes the cell's playerId.
				_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "playerId"})) ), owner);
			}
			
			object t = global::haxe.lang.Runtime.getField(this.context.storage.data, "owner", 947296307, true);
			object t1 = ( (t != null) ? global::haxe.lang.Runtime.getField(t, "player", 934865761, true) : default(object) );
			string name = ( (t1 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t1, "name", 1224700491, true)) : null );
			if (( name != default(string) )) {
				_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "name"})) ), name);
			}
			
		}
		
		
		/// <summary>
		/// Sets the cell level from owner.player.exp, turned into a level through player.getLevel.
		/// When exp is missing, nothing changes.
		/// </summary>
		public virtual void updateCellLevel(string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object t = global::haxe.lang.Runtime.getField(this.context.storage.data, "owner", 947296307, true);
			object t1 = ( (t != null) ? global::haxe.lang.Runtime.getField(t, "player", 934865761, true) : default(object) );
			object t2 = ( (t1 != null) ? global::haxe.lang.Runtime.getField(t1, "exp", 5049501, true) : default(object) );
			if (( t2 != default(object) )) {
				// exp is read as a double and truncated to int before the lookup.
				_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "level"})) ), _gthis.context.modules.player.getLevel(((int) (global::haxe.lang.Runtime.toDouble(t2)) )));
			}
			
		}
		
		
		/// <summary>
		/// A cell counts as open exactly when openCells has an entry for it. A missing self,
		/// globalMap or openCells reads as closed.
		/// </summary>
		public virtual bool isCellOpen(string cellId)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			return ! (( ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) ) == null ));
		}
		
		
		/// <summary>
		/// True when the open cell has a takeoverTime field at all, whatever its value. Closed
		/// cells give false.
		/// </summary>
		public virtual bool isCellEverTakenOver(string cellId)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object t1 = ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) );
			if (( t1 != null )) {
				return ! (( global::haxe.lang.Runtime.getField(t1, "takeoverTime", 1823906504, true) == null ));
			}
			
			return false;
		}
		
		
		/// <summary>
		/// True only when the definition has a fogRestriction and that restriction is not met. A
		/// cell without fogRestriction is never locked.
		/// </summary>
		public virtual bool isCellLocked(string cellId)
		{
			bool restrictionsMet = false;
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:379: characters 23-71)");
			}
			
			object t = global::haxe.lang.Runtime.getField(cellDef, "fogRestriction", 1663583662, true);
			if (( t != null )) {
				restrictionsMet = ! (this.context.modules.restrictions.areRestrictionsMet(t));
			}
			
			return restrictionsMet;
		}
		
		
		/// <summary>
		/// A cell can be bought only when its definition has a cost, its buy restrictions hold and
		/// an orthogonal neighbour is open. Without buyRestriction, a "decor" type makes it
		/// unbuyable.
		/// </summary>
		public virtual bool isCellBuyable(string cellId)
		{
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:387: characters 23-71)");
			}
			
			// The type test sets the default, and a present buyRestriction below replaces it with
			// the restriction result.
			bool restrictionsMet = ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) != "decor" );
			// A cell without cost gives false before any restriction is checked.
			if (( global::haxe.lang.Runtime.getField(cellDef, "cost", 1103412813, true) == default(object) )) {
				return false;
			}
			
			object t = global::haxe.lang.Runtime.getField(cellDef, "buyRestriction", 443260518, true);
			if (( t != null )) {
				restrictionsMet = this.context.modules.restrictions.areRestrictionsMet(t);
			}
			
			if (restrictionsMet) {
				return this.isNeighbourCellOpen(cellId);
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Checks the four side neighbours, not the diagonals, through the globalMapCellIndex
		/// table. A neighbour counts only if it is open and is not a clanBase cell.
		/// </summary>
		public virtual bool isNeighbourCellOpen(string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:398: characters 23-71)");
			}
			
			// dix and diy each take −1, 0 and 1. The skip below drops the centre and the four
			// diagonals, which leaves (−1,0), (0,−1), (0,1) and (1,0).
			int ix = -1;
			while (( ix < 2 )) {
				int dix = ix++;
				int iy = -1;
				while (( iy < 2 )) {
					int diy = iy++;
					if (( ( ( dix == 0 ) && ( diy == 0 ) ) || ( ( dix != 0 ) && ( diy != 0 ) ) )) {
						continue;
					}
					
					bool neighbourIsOpenMapCell = false;
					// The index key is "<x>x<y>". For coords (3,5) and dix = −1 the key is "2x5".
					// A missing entry reads as null and means there is no neighbour.
					string cellId1 = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMapCellIndex", global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(cellDef, "coords", 1216652318, true), "x", 120, true)) + dix )), "x"), global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(cellDef, "coords", 1216652318, true), "y", 121, true)) + diy )))})) )));
					if (( cellId1 != default(string) )) {
						object s = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
						object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
						object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
						if (( ( (t != null) ? global::haxe.root.Reflect.field(t, cellId1) : default(object) ) != default(object) )) {
							string t1 = global::haxe.lang.Runtime.toString(_gthis.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId1, "type"})) )));
							if (( t1 != default(string) )) {
								
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:406: characters 34-83)");
							}
							
							// An open clanBase next to a cell does not make that cell openable.
							neighbourIsOpenMapCell = ( t1 != "clanBase" );
						}
						
					}
					
					if (neighbourIsOpenMapCell) {
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Opens a cell bought by the player. It refuses already-open cells, checks fog and buy
		/// restrictions, needs an open side neighbour, spends the cost, and only then hands over to
		/// doOpenCell. The checks come before spending, so a throw in them leaves resources
		/// untouched.
		/// </summary>
		public virtual void openCell(double commandTime, string cellId, bool spendReal)
		{
			if (this.isCellOpen(cellId)) {
				throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("Ячейка ", global::haxe.lang.Runtime.concat(cellId, " уже открыта!")) );
			}
			
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:420: characters 23-71)");
			}
			
			// Each restriction goes to ensureRestrictionsMet through a closure, and the return
			// value is thrown away.
			object fogRestriction = global::haxe.lang.Runtime.getField(cellDef, "fogRestriction", 1663583662, true);
			if (( fogRestriction != null )) {
				((global::haxe.lang.Function) (new global::haxe.lang.Closure(this.context.modules.restrictions, "ensureRestrictionsMet", 607808855)) ).__hx_invoke1_o(0.0, fogRestriction);
			}
			
			object buyRestriction = global::haxe.lang.Runtime.getField(cellDef, "buyRestriction", 443260518, true);
			if (( buyRestriction != null )) {
				((global::haxe.lang.Function) (new global::haxe.lang.Closure(this.context.modules.restrictions, "ensureRestrictionsMet", 607808855)) ).__hx_invoke1_o(0.0, buyRestriction);
			}
			
			if (! (this.isNeighbourCellOpen(cellId))) {
				throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("Не можем открыть ячейку ", global::haxe.lang.Runtime.concat(cellId, ", так как не открыта хотя бы одна соседняя ячейка")) );
			}
			
			// spendReal is passed on to spendResources with the CellOpen reason. A cell without
			// cost opens free.
			object cellCost = global::haxe.lang.Runtime.getField(cellDef, "cost", 1103412813, true);
			if (( cellCost != default(object) )) {
				this.context.modules.player.spendResources(cellCost, global::evtedor.ResourceChangeReason.CellOpen(cellId), ((object) (spendReal) ), default(string));
			}
			
			this.doOpenCell(commandTime, cellId, cellDef);
		}
		
		
		/// <summary>
		/// Marks the cell open, then opens every cell listed in its definition's openCells that is
		/// not open yet, then records lastOpenedCell and raises an OpenCell event. Both openCell
		/// and tryOpenClanBaseCell end here.
		/// </summary>
		public virtual void doOpenCell(double time, string cellId, object cellDef)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			// The target cell is set first, so an already-open target is not tested here. openCell
			// checks that before calling.
			this.setOpenCell(time, cellId);
			// The openCells list in the definition may be missing, and then only the target cell
			// opens.
			global::haxe.root.Array<string> openCellIds = ((global::haxe.root.Array<string>) (global::haxe.lang.Runtime.getField(cellDef, "openCells", 921025639, true)) );
			if (( openCellIds != null )) {
				int i = 0;
				while (( i < openCellIds.length )) {
					string openCellId = global::haxe.lang.Runtime.toString(openCellIds.__get(i));
					i = ( i + 1 );
					if (! (this.isCellOpen(openCellId))) {
						this.setOpenCell(time, openCellId);
					}
					
				}
				
			}
			
			// lastOpenedCell and the event name the target cell, not the cells it pulled open.
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "lastOpenedCell"})) ), cellId);
			this.context.modules.commandEvents.events.push(global::evtedor.Event.OpenCell(cellId));
		}
		
		
		/// <summary>
		/// Looks for the clanBase cell in ordered definition order. If it is still closed and its
		/// restrictions hold, it is opened without cost or neighbour checks. Only the first
		/// clanBase definition found is considered.
		/// </summary>
		public virtual void tryOpenClanBaseCell()
		{
			object cellTable = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells"})) ));
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cellTable);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cellDef = global::haxe.root.Reflect.field(cellTable, cellId);
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "clanBase" )) {
					if (! (this.isCellOpen(cellId))) {
						object fogRestriction = global::haxe.lang.Runtime.getField(cellDef, "fogRestriction", 1663583662, true);
						// A missing fogRestriction counts as met.
						bool restrictionsMet = ( ( (fogRestriction != null) ) ? (this.context.modules.restrictions.areRestrictionsMet(fogRestriction)) : (true) );
						if (restrictionsMet) {
							object buyRestriction = global::haxe.lang.Runtime.getField(cellDef, "buyRestriction", 443260518, true);
							// The buy restriction uses ensureRestrictionsMet, and its boolean
							// result decides whether the cell opens.
							restrictionsMet = ( ( (buyRestriction != null) ) ? (this.context.modules.restrictions.ensureRestrictionsMet(buyRestriction)) : (true) );
						}
						
						if (restrictionsMet) {
							// Time 0 is passed, so any cell time set during the opening is 0.
							this.doOpenCell(default(double), cellId, cellDef);
						}
						
					}
					
					// The loop stops after the first clanBase, open or not.
					break;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Builds the stored record for a newly opened cell and writes it to openCells. Mines
		/// record cellId and mineLevel, and missions record cellId and the player's id. When the
		/// definition has an owner, the cell gets either a queued server opponent search or an NPC
		/// map.
		/// </summary>
		public virtual void setOpenCell(double time, string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:484: characters 23-71)");
			}
			
			// The record that goes into storage. Its fields depend on the cell type.
			object adittionalInfo = default(object);
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true))) {
				// The mine level comes from the mine definition.
				case "mine":
				{
					object s = null;
					object mineLevel = global::haxe.lang.Runtime.getField_f(global::evtedor.CastTools.to_GlobalMapCellMineDef(cellDef), "mineLevel", 206537201, true);
					s = new global::haxe.lang.DynamicObject(new int[]{75664925, 206537201}, new object[]{cellId, mineLevel}, new int[]{}, new double[]{});
					adittionalInfo = s;
					break;
				}
				
				
				// Mission cells start owned by the player, so the user id is required here.
				case "mission":
				{
					object s1 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					string userId = ( (s1 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s1, "userId", 1106197254, true)) : null );
					string t;
					if (( userId != default(string) )) {
						t = userId;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:491: characters 48-87)");
					}
					
					adittionalInfo = new global::haxe.lang.DynamicObject(new int[]{75664925, 1213433244}, new object[]{cellId, t}, new int[]{}, new double[]{});
					break;
				}
				
				
				default:
				{
					adittionalInfo = new global::haxe.lang.DynamicObject(new int[]{75664925}, new object[]{cellId}, new int[]{}, new double[]{});
					break;
				}
				
			}
			
			// Becomes true only when an NPC map is placed. Only then is the cell's battle reward
			// set after storing.
			bool spawnMapOpenCell = false;
			string owner = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "owner", 947296307, true));
			if (( owner != default(string) )) {
				// Only owner "player" asks the server for real opponents, and any other owner
				// value falls to NPC placement.
				bool switchPlayerMap = ( owner == "player" );
				// Zone cells use NPC maps until getCurrentLevel reaches 4.
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "zone" ) && ( _gthis.context.modules.player.getCurrentLevel() < 4 ) )) {
					switchPlayerMap = false;
				}
				
				if (switchPlayerMap) {
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "mine" )) {
						// Mines pass cellId, true, false. Other cells pass a one-element id array
						// and true.
						_gthis.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findMineOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{cellId, true, false})) )));
					}
					else {
						_gthis.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findZoneOpponents", ((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new object[]{((global::haxe.root.Array<string>) (new global::haxe.root.Array<string>(new string[]{cellId})) ), true})) )));
					}
					
				}
				else {
					object s2 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
					object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "player", 934865761, true) : default(object) );
					object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "npcRating", 783851742, true) : default(object) );
					// The NPC map is chosen at the player's current npcRating, and a missing
					// rating reads as 0.
					_gthis.setNpcMapState(time, adittionalInfo, cellDef, ( (t1 != null) ? global::haxe.lang.Runtime.toInt(t1) : default(int) ));
					spawnMapOpenCell = true;
				}
				
			}
			
			// The record is stored after NPC data is written into it, so the stored cell already
			// carries npcMapId, level and name.
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId})) ), adittionalInfo);
			if (spawnMapOpenCell) {
				// setCellBattleReward runs after the store so it finds the cell in openCells.
				_gthis.context.modules.battle.setCellBattleReward(time, cellId, ((object) (false) ));
			}
			
		}
		
		
		/// <summary>
		/// Returns the "normal" map list for cellId from the first NPC pack whose rating range
		/// contains npcRating, moved up by npcPackShift packs while still inside the table.
		/// Example: five packs, match at index 2 and shift 1 uses pack 3; a match at index 4 stays
		/// at 4.
		/// </summary>
		public virtual global::haxe.root.Array<object> getNormalMapCandidates(string cellId, int npcRating, int npcPackShift)
		{
			global::haxe.root.Array<object> npcPacks = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"npcPacks"})) ))) );
			int i = 0;
			int len = npcPacks.length;
			while (( i < len )) {
				int j = i++;
				object pack = npcPacks.__get(j);
				// Both bounds are inclusive, and the first matching pack in table order wins.
				if (( ( npcRating >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(pack, "minNpcRating", 1246145772, true)) ) && ( npcRating <= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(pack, "maxNpcRating", 1178337690, true)) ) )) {
					if (( j < ( npcPacks.length - npcPackShift ) )) {
						pack = npcPacks.__get(( j + npcPackShift ));
					}
					
					// The cell's npcPack key picks which map set inside the pack is used.
					string normalMapKey = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId, "npcPack"})) )));
					if (( normalMapKey != default(string) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:527: characters 31-87)");
					}
					
					return ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(pack, "maps", 1213611607, true), normalMapKey), "normal", 812216871, true)) );
				}
				
			}
			
			// Throws when no pack range contains npcRating.
			throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("No npc map for cell ", cellId), " and npcRating "), Convert.ToString(npcRating)) );
		}
		
		
		/// <summary>
		/// Returns the first NPC pack whose inclusive [minNpcRating, maxNpcRating] range contains
		/// npcRating. It throws when none does.
		/// </summary>
		public virtual object getNpcPack(int npcRating)
		{
			global::haxe.root.Array<object> npcPacks = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"npcPacks"})) ))) );
			int i = 0;
			while (( i < npcPacks.length )) {
				object pack = npcPacks.__get(i);
				i = ( i + 1 );
				if (( ( npcRating >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(pack, "minNpcRating", 1246145772, true)) ) && ( npcRating <= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(pack, "maxNpcRating", 1178337690, true)) ) )) {
					return pack;
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("No NPC pack found for rating ", Convert.ToString(npcRating)) );
		}
		
		
		/// <summary>
		/// Removes the npcMapHard flag from every open cell that has it. No other field is touched.
		/// </summary>
		public virtual void unsetNpcMapHard()
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:544: characters 21-73)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				if (( global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cellId), "npcMapHard", 2138349510, true) != default(object) )) {
					this.context.storage._delete(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId, "npcMapHard"})) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Picks between the "hard" and "normal" map lists of the player's NPC pack for cellId. It
		/// aims to keep the share of hard NPC zone and story cells at or below the pack's
		/// hardMapsRatio. It returns an object with hard (bool) and maps (the chosen list).
		/// </summary>
		public virtual object getNpcMapCandidates(string cellId, int npcRating)
		{
			int possibleMapsCount = 0;
			int hardMapsCount = 0;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:557: characters 25-77)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string entryCellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cell = global::haxe.root.Reflect.field(openCells, entryCellId);
				// Only cells currently holding an NPC map are counted.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "npcMapId", 1890799606, true)) != default(string) )) {
					string entryType = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", entryCellId, "type"})) )));
					if (( entryType != default(string) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:561: characters 29-82)");
					}
					
					// Only zone and story cells count toward the hard ratio. Other types with NPC
					// maps are ignored.
					switch (entryType) {
						case "zone":
						case "story":
						{
							possibleMapsCount++;
							object npcMapHard = global::haxe.lang.Runtime.getField(cell, "npcMapHard", 2138349510, true);
							if (( ( npcMapHard != default(object) ) && global::haxe.lang.Runtime.toBool(npcMapHard) )) {
								hardMapsCount++;
							}
							
							break;
						}
						
					}
					
				}
				
			}
			
			object pack = this.getNpcPack(npcRating);
			string normalMapKey = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId, "npcPack"})) )));
			if (( normalMapKey != default(string) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:574: characters 23-79)");
			}
			
			object maps = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(pack, "maps", 1213611607, true), normalMapKey);
			// Both counts get +1 for the cell being chosen. Example: 1 hard of 4 and ratio 0.3
			// give 2/5 = 0.4 > 0.3, so normal; 0 hard of 4 gives 1/5 = 0.2, so hard.
			if (( ( ((double) (( hardMapsCount + 1 )) ) / ((double) (( possibleMapsCount + 1 )) ) ) > global::haxe.lang.Runtime.getField_f(pack, "hardMapsRatio", 39323337, true) )) {
				global::haxe.root.Array<object> normals = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(maps, "normal", 812216871, true)) );
				return new global::haxe.lang.DynamicObject(new int[]{1158164203, 1213611607}, new object[]{false, normals}, new int[]{}, new double[]{});
			}
			
			// Hard is chosen when the ratio after adding this cell would not go above
			// hardMapsRatio.
			global::haxe.root.Array<object> hards = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(maps, "hard", 1158164203, true)) );
			return new global::haxe.lang.DynamicObject(new int[]{1158164203, 1213611607}, new object[]{true, hards}, new int[]{}, new double[]{});
		}
		
		
		/// <summary>
		/// Fills a freshly opened cell record with an NPC map. It uses the definition's fixed
		/// npcDefaultMapId when there is one, and otherwise a hard/normal pick. Temporary-buff
		/// cells also get a bonus hero and a reward consumable.
		/// </summary>
		public virtual void setNpcMapState(double time, object cell, object cellDef, int npcRating)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			string mapId = default(string);
			bool isHard = false;
			string defaultMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "npcDefaultMapId", 703682711, true));
			// A default map is never marked hard.
			if (( defaultMapId != default(string) )) {
				mapId = defaultMapId;
				isHard = false;
			}
			else {
				// The candidate search is keyed by the record's own cellId field.
				object npcMapData = this.getNpcMapCandidates(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), npcRating);
				mapId = this.chooseNpcMapFromCandidates(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(npcMapData, "maps", 1213611607, true)) ));
				isHard = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(npcMapData, "hard", 1158164203, true));
			}
			
			this.setNpcMapData(time, cell, cellDef, mapId, isHard);
			// as_GlobalMapCellTemporaryBuffDef gives null for other definitions, and then the buff
			// setup is skipped.
			object modifiedCellDef = global::evtedor.CastTools.as_GlobalMapCellTemporaryBuffDef(cellDef);
			if (( modifiedCellDef != default(object) )) {
				object s = cell;
				_gthis.setupTemporaryBuffCellBonusHero(s);
				object t = _gthis.chooseTemporaryBuffCellRewardConsumable(modifiedCellDef);
				global::haxe.lang.Runtime.setField(s, "rewardConsumable", 1546421490, t);
			}
			
		}
		
		
		/// <summary>
		/// Writes the NPC map's level and name, and npcMapId, into cell. It sets or removes the
		/// time field and the npcMapHard flag. Callers store the cell afterwards.
		/// </summary>
		public virtual void setNpcMapData(double time, object cell, object cellDef, string mapId, bool hard)
		{
			// mapId must exist under npcBases in defs.
			object mapDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"npcBases", mapId})) ));
			if (( mapDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:606: characters 26-66)");
			}
			
			// The level is read as a number and truncated to int.
			global::haxe.lang.Runtime.setField(cell, "level", 1919096196, ((int) (global::haxe.lang.Runtime.getField_f(mapDef, "level", 1919096196, true)) ));
			global::haxe.lang.Runtime.setField(cell, "name", 1224700491, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapDef, "name", 1224700491, true)));
			global::haxe.lang.Runtime.setField(cell, "npcMapId", 1890799606, mapId);
			// Mission and story-mission cells carry no time, which leaves changeEnemy's cooldown
			// base at 0 for them. Others record when the NPC arrived.
			if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "mission" ) || this.context.modules.missions.checkStoryMission(global::evtedor.CastTools.as_GlobalMapCellStoryDef(cellDef)) )) {
				global::haxe.root.Reflect.deleteField(cell, "time");
			}
			else {
				global::haxe.lang.Runtime.setField(cell, "time", 1291635725, time);
			}
			
			// Hard is stored only as a true flag and removed otherwise, so a missing field means
			// not hard.
			if (hard) {
				global::haxe.lang.Runtime.setField(cell, "npcMapHard", 2138349510, true);
			}
			else {
				global::haxe.root.Reflect.deleteField(cell, "npcMapHard");
			}
			
		}
		
		
		/// <summary>
		/// Picks a random map id from candidates, preferring ids that no open cell uses as
		/// npcMapId. Example: candidates [a, b, c] while open cells use a and c returns b. When
		/// every candidate is used, it picks from the full list.
		/// </summary>
		public virtual string chooseNpcMapFromCandidates(global::haxe.root.Array<object> candidates)
		{
			// A working list of the candidate ids, from which used ids are removed.
			global::haxe.root.Array<object> unused = new global::haxe.root.Array<object>(new object[]{});
			int i = 0;
			while (( i < candidates.length )) {
				unused.push(global::haxe.lang.Runtime.toString(candidates.__get(((int) (i++) ))));
			}
			
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:626: characters 21-73)");
			}
			
			int i1 = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			// Every open cell, of any type and owner, is checked for an npcMapId.
			while (( i1 < keys.length )) {
				string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, global::haxe.lang.Runtime.toString(keys.__get(i1++))), "npcMapId", 1890799606, true));
				if (( mapId != default(string) )) {
					// remove drops one match per call, so the loop repeats until the id is gone,
					// even when candidates list it more than once.
					while (unused.@remove(mapId)) {
					}
					
				}
				
			}
			
			// An empty candidates list gives an empty pool here.
			global::haxe.root.Array<object> pool = ( (( unused.length > 0 )) ? (unused) : (candidates) );
			int len = pool.length;
			return global::haxe.lang.Runtime.toString(pool.__get(((int) ((this.context.modules.random.random() * (((double) (len) )))) )));
		}
		
		
		/// <summary>
		/// Collects tribute for one resource: "bucks" from zones and other types from mines. It
		/// then gives the sales module a chance to drop a sale gem at commandTime. openCells must
		/// exist.
		/// </summary>
		public virtual void collectTribute(string resType, double commandTime)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:637: characters 25-77)");
			}
			
			if (( resType == "bucks" )) {
				this.collectZonesTribute(openCells, commandTime);
			}
			else {
				this.collectMinesTribute(openCells, resType, commandTime);
			}
			
			this.context.modules.sales.tryDropSaleGem(commandTime);
		}
		
		
		/// <summary>
		/// Previews zone tribute without changing storage. It adds the currently accrued zone
		/// tribute to any pending bucks sale pickup, then splits that total into what fits in
		/// storage and what overflows. The result also holds the captured zone count.
		/// </summary>
		public virtual object getZoneTribute(object openCells, double commandTime)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "resourceSalePickupRes", 1664973839, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.root.Reflect.field(s1, "bucks") : default(object) );
			// Example: accrued 80 and pickup 30 give 110.
			int zoneTribute = ( (( this.calcZoneTribute(commandTime) + ( (( (t != default(object) )) ? (global::haxe.lang.Runtime.toInt(t)) : (default(int)) ) ) )) );
			int addValue = zoneTribute;
			// With 100 capacity left, the overflow is 10 and addValue is 100. A negative
			// difference means everything fits, and the overflow is set to 0.
			int addOverflow = ( zoneTribute - this.context.modules.player.getRemainStorageCapacity("bucks") );
			if (( addOverflow > 0 )) {
				addValue = ( zoneTribute - addOverflow );
			}
			else {
				addOverflow = 0;
			}
			
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
			object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "capturedZoneCount", 852253189, true) : default(object) );
			// Returns three numbers: addValue, the captured zone count (0 when missing) and
			// addOverflow.
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{580645039, 996960205, 1094293975}, new double[]{addValue, ( (t1 != null) ? global::haxe.lang.Runtime.toInt(t1) : default(int) ), addOverflow});
		}
		
		
		/// <summary>
		/// Pays pending sale pickup for resType into storage and returns the capacity left for
		/// tribute. Example: pickup 50 with capacity 30 adds 30, keeps 20 pending and returns 0.
		/// Pickup 20 with capacity 30 adds 20, clears the entry and returns 10.
		/// </summary>
		public virtual int collectResourceSalePickupRes(string resType, int remainCapacity)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "resourceSalePickupRes", 1664973839, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.root.Reflect.field(s1, resType) : default(object) );
			int pickupAmount = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			if (( pickupAmount > 0 )) {
				// The equal case goes here as well. It adds everything and stores a pending amount
				// of 0 instead of deleting the entry.
				if (( remainCapacity <= pickupAmount )) {
					this.context.modules.player.addOneResource(resType, remainCapacity, global::evtedor.ResourceChangeReason.TributeCollect);
					this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "resourceSalePickupRes", resType})) ), ( pickupAmount - remainCapacity ));
					return 0;
				}
				else {
					this.context.modules.player.addOneResource(resType, pickupAmount, global::evtedor.ResourceChangeReason.TributeCollect);
					this.context.storage._delete(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "resourceSalePickupRes", resType})) ));
					remainCapacity -= pickupAmount;
				}
				
			}
			
			return remainCapacity;
		}
		
		
		/// <summary>
		/// Settles zone tribute, pays sale pickup first, then pays as much tribute as fits. The
		/// part that does not fit is carried over by moving the tribute clock back.
		/// </summary>
		public virtual void collectZonesTribute(object openCells, double commandTime)
		{
			// Banks accrued tribute and resets the clock to commandTime first, so zoneTribute
			// below is current.
			this.updateZoneTribute(commandTime);
			string resType = "bucks";
			int remainCapacity = this.context.modules.player.getRemainStorageCapacity(resType);
			// With full storage, nothing is paid and the banked tribute stays.
			if (( remainCapacity == 0 )) {
				return;
			}
			
			// Sale pickup goes ahead of tribute for the same capacity.
			remainCapacity = this.collectResourceSalePickupRes(resType, remainCapacity);
			if (( remainCapacity == 0 )) {
				return;
			}
			
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "zoneTribute", 1859671011, true) : default(object) );
			int zoneTribute = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			int takeValue = zoneTribute;
			// Example: 500 banked with 300 capacity left gives an overflow of 200 and pays 300.
			int overflow = ( zoneTribute - remainCapacity );
			if (( overflow > 0 )) {
				takeValue -= overflow;
				object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
				object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "capturedZoneCount", 852253189, true) : default(object) );
				// Turns the overflow back into time at the current bucks rate per hour: 200 at 100
				// per hour gives 200 × 36 000 = 7 200 000 ms, truncated to int.
				double addTime = ((double) (((int) (( ((double) (overflow) ) * ( 3.6E+06 / global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.getZonesTributeRate(( (t1 != null) ? global::haxe.lang.Runtime.toInt(t1) : default(int) )), resType)) ) )) )) );
				// The clock moves back by that time and zoneTribute drops to 0 below. The unpaid
				// 200 accrues again from the clock on the next calcZoneTribute, up to the limit.
				this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "lastZoneTributeTime"})) ), ( commandTime - addTime ));
			}
			
			if (( takeValue > 0 )) {
				this.context.modules.player.addOneResource(resType, takeValue, global::evtedor.ResourceChangeReason.TributeCollect);
				// In both cases this leaves the stored zoneTribute at 0: with overflow, 500 − 300
				// − 200, and without it, the whole amount is paid.
				this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "zoneTribute"})) ), ( zoneTribute - takeValue - ( (( overflow > 0 )) ? (overflow) : (0) ) ));
			}
			
		}
		
		
		/// <summary>
		/// Returns one mine's tribute for resType: elapsed hours times the hourly rate, truncated,
		/// plus any accumulated bonus, capped at the definition's capacity. Example: 2 hours at
		/// rate 50 give 100, a bonus of 5 gives 105, and capacity 100 caps it at 100.
		/// </summary>
		public virtual int getMineCellTribute(string cellId, object mineCellDef, double lastTributeTime, string resType, double commandTime)
		{
			int tribute = 0;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object t1 = ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) );
			object t2;
			if (( t1 != null )) {
				t2 = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:713: characters 24-84)");
			}
			
			// The open mine cell must exist. Its accumulatedBonus map may be missing or may lack
			// resType, and both read as 0.
			object mineCell = global::evtedor.CastTools.as_MineMapCell(t2);
			object rate = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineCellDef, "rate", 1269060320, true), resType);
			object capacity = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineCellDef, "capacity", 1136329018, true), resType);
			object t3 = global::haxe.lang.Runtime.getField(mineCell, "accumulatedBonus", 1245937341, true);
			object tmp = ( ( (t3 != default(object)) ) ? (t3) : ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ) );
			object accumulatedBonus = ( (global::haxe.root.Reflect.hasField(tmp, resType)) ? (global::haxe.root.Reflect.field(tmp, resType)) : ((object) (0) ) );
			// The time span is treated as ms and divided by 3.6E+06 to get hours.
			tribute = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(((object) (((int) (( ( commandTime - lastTributeTime ) * global::haxe.lang.Runtime.toDouble(rate) / 3.6E+06 )) )) ), accumulatedBonus));
			if (( tribute > global::haxe.lang.Runtime.toInt(capacity) )) {
				tribute = global::haxe.lang.Runtime.toInt(capacity);
			}
			
			return tribute;
		}
		
		
		/// <summary>
		/// Adds up the mine-skill bonuses of every hero whose mapId equals the cell's playerMapId.
		/// Each matching hero counts its main skill, its optional rare skill, and each skill slot
		/// at the slot's level, all computed by the heroes module.
		/// </summary>
		public virtual int getMineCellHeroBonusTribute(int amount, string cell, object mineCellDef, double lastTributeTime, string resType, double commandTime)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			int bonusAmount = 0;
			// Capacity and rate are passed to each bonus calculation as integers.
			object capacity = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineCellDef, "capacity", 1136329018, true), resType);
			object rate = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(mineCellDef, "rate", 1269060320, true), resType);
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "heroes", 138740456, true) : default(object) );
			object heroes;
			if (( s1 != null )) {
				heroes = s1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:728: characters 22-61)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			while (( i < keys.length )) {
				object hero = global::haxe.root.Reflect.field(heroes, global::haxe.lang.Runtime.toString(keys.__get(i++)));
				string t;
				// A hero with no mapId, or a cell without playerMapId, never matches.
				string heroMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
				if (( heroMapId != default(string) )) {
					object s2 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
					object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
					object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "openCells", 921025639, true) : default(object) );
					object t2 = ( (t1 != null) ? global::haxe.root.Reflect.field(t1, cell) : default(object) );
					t = ( (t2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t2, "playerMapId", 167693942, true)) : null );
				}
				else {
					t = default(string);
				}
				
				if (( ( ( t != default(string) ) && ( heroMapId == t ) ) )) {
					// The main skill id comes from the hero's definition and must exist.
					string skillId = global::haxe.lang.Runtime.toString(_gthis.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})) )));
					if (( skillId != default(string) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:734: characters 43-94)");
					}
					
					// The main and rare skills are passed with level −1, and slots pass their own
					// level.
					bonusAmount += _gthis.context.modules.heroes.calculateHeroSkillMineBonus(hero, skillId, -1, resType, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), commandTime, lastTributeTime);
					string rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
					if (( rareSkillId != default(string) )) {
						bonusAmount += _gthis.context.modules.heroes.calculateHeroSkillMineBonus(hero, rareSkillId, -1, resType, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), commandTime, lastTributeTime);
					}
					
					global::haxe.root.Array<object> skillSlots = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
					if (( skillSlots != null )) {
						int i1 = 0;
						while (( i1 < skillSlots.length )) {
							object skillSlot = skillSlots.__get(i1);
							i1 = ( i1 + 1 );
							bonusAmount += _gthis.context.modules.heroes.calculateHeroSkillMineBonus(hero, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", 857480140, true)), ((int) (global::haxe.lang.Runtime.getField_f(skillSlot, "level", 1919096196, true)) ), resType, global::haxe.lang.Runtime.toInt(capacity), global::haxe.lang.Runtime.toInt(rate), commandTime, lastTributeTime);
						}
						
					}
					
				}
				
			}
			
			return bonusAmount;
		}
		
		
		/// <summary>
		/// Returns the time from which a cell's tribute accrues. Mines use their own
		/// lastTributeTime. Zone and story cells share the global lastZoneTributeTime, and other
		/// types use 0. A later takeoverTime wins over both. Example: last 5 000 and takeover 8 000
		/// give 8 000.
		/// </summary>
		public virtual double getLastTributeTime(string cellId)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object t1 = ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) );
			object t2;
			if (( t1 != null )) {
				t2 = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:753: characters 20-80)");
			}
			
			object cell = t2;
			object cellDef = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( cellDef != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:754: characters 23-71)");
			}
			
			double lastTributeTime = 0.0;
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "mine" )) {
				object t3 = global::haxe.lang.Runtime.getField(cell, "lastTributeTime", 1418071462, true);
				lastTributeTime = ( (t3 != null) ? global::haxe.lang.Runtime.toDouble(t3) : 0.0 );
			}
			else if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "zone" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "story" ) )) {
				object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
				object t4 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "lastZoneTributeTime", 2014414810, true) : default(object) );
				lastTributeTime = ( (t4 != null) ? global::haxe.lang.Runtime.toDouble(t4) : 0.0 );
			}
			
			object t5 = global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true);
			double takeoverTime = ( (t5 != null) ? global::haxe.lang.Runtime.toDouble(t5) : 0.0 );
			// Accrual never starts before the cell was taken.
			if (( takeoverTime > lastTributeTime )) {
				lastTributeTime = takeoverTime;
			}
			
			return lastTributeTime;
		}
		
		
		/// <summary>
		/// Preview of mine tribute for resType. Pending sale pickup fills storage first; the
		/// result's tribute is that filled part with the mines' tribute (cellCount the mines' part
		/// alone), its overfill the overflow. The arrays give the callback one mutable cell each.
		/// </summary>
		public virtual object getMinesTribute(object openCells, string resType, double commandTime)
		{
			global::evtedor.modules.GlobalMapModule __hx_this = this;
			// Each array holds one value that the callback below can change.
			int[] capacity = new int[]{0};
			int[] overflow = new int[]{0};
			int[] tribute = new int[]{0};
			int remainCapacity = this.context.modules.player.getRemainStorageCapacity(resType);
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "resourceSalePickupRes", 1664973839, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.root.Reflect.field(s1, resType) : default(object) );
			int pickupAmount = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			// Example: pickup 50 with 30 capacity left gives capacity[0] = 30 and overflow[0] =
			// 20. Pickup 10 gives capacity[0] = 10 and overflow 0.
			if (( pickupAmount >= remainCapacity )) {
				capacity[0] = remainCapacity;
				overflow[0] = ( pickupAmount - remainCapacity );
			}
			else {
				capacity[0] = pickupAmount;
			}
			
			global::evtedor.modules.perks.PerksQueries queries = this.context.modules.perks.queries;
			// The perk value for the mine-produce effect of resType is read once and handed to the
			// callback for every own cell.
			double produceAdd = new global::evtedor.modules.perks.SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider).getValue(global::evtedor.modules.perks.PerkProviderBase.getMineProduceEffectId(resType));
			// The callback runs once per cell owned by the player, and reads and updates the three
			// arrays.
			this.doForOwnCells(openCells, ((global::haxe.lang.Function) (new global::evtedor.modules.GlobalMapModule_getMinesTribute_783__Fun(capacity, overflow, resType, remainCapacity, produceAdd, commandTime, tribute, __hx_this)) ));
			// The result numbers are built after every cell has been visited.
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{580645039, 996960205, 1094293975}, new double[]{( capacity[0] + tribute[0] ), tribute[0], overflow[0]});
		}
		
		
		/// <summary>
		/// Pays mine tribute for resType. It returns early on full storage, pays sale pickup first,
		/// then runs the per-cell callback over own cells with the capacity left. Whatever the
		/// callback leaves in overflow[0] is added as one final resource grant.
		/// </summary>
		public virtual void collectMinesTribute(object openCells, string resType, double commandTime)
		{
			global::evtedor.modules.GlobalMapModule __hx_this = this;
			int remainCapacity = this.context.modules.player.getRemainStorageCapacity(resType);
			// A zero check only: the early return skips both pickup and mines when storage is
			// full.
			if (( remainCapacity == 0 )) {
				return;
			}
			
			// Pickup uses up capacity before any mine is visited.
			remainCapacity = this.collectResourceSalePickupRes(resType, remainCapacity);
			if (( remainCapacity == 0 )) {
				return;
			}
			
			// The callback reads and writes this one-value array.
			int[] overflow = new int[]{0};
			global::evtedor.modules.perks.PerksQueries queries = this.context.modules.perks.queries;
			double produceAdd = new global::evtedor.modules.perks.SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider).getValue(global::evtedor.modules.perks.PerkProviderBase.getMineProduceEffectId(resType));
			this.doForOwnCells(openCells, ((global::haxe.lang.Function) (new global::evtedor.modules.GlobalMapModule_collectMinesTribute_830__Fun(overflow, resType, remainCapacity, produceAdd, commandTime, __hx_this)) ));
			// The grant happens only when the callback left a positive amount.
			if (( overflow[0] > 0 )) {
				this.context.modules.player.addOneResource(resType, overflow[0], global::evtedor.ResourceChangeReason.TributeCollect);
			}
			
		}
		
		
		/// <summary>
		/// Calls callback(cellId, cell, cellDef) for each open cell whose playerId equals the
		/// player's user id, in ordered-key order. It throws if the user id is missing or an owned
		/// cell has no definition.
		/// </summary>
		public virtual void doForOwnCells(object openCells, global::haxe.lang.Function callback)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s, "userId", 1106197254, true)) : null );
			string t;
			if (( userId != default(string) )) {
				t = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:861: characters 22-61)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string cellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cell = global::haxe.root.Reflect.field(openCells, cellId);
				string t1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true));
				// Cells with no playerId or another player's id are skipped, so their missing
				// definitions never throw.
				if (( t != ( ( ( t1 != default(string) ) ) ? (t1) : (default(string)) ) )) {
					continue;
				}
				
				object t2 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
				if (( t2 != default(object) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:866: characters 27-75)");
				}
				
				object cellDef = t2;
				callback.__hx_invoke3_o(0.0, cellId, 0.0, cell, 0.0, cellDef);
			}
			
		}
		
		
		/// <summary>
		/// Counts zone and story cells owned by the player. That count selects the row of the
		/// tribute table in getResTributeRate.
		/// </summary>
		public virtual int getOwnZones()
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:872: characters 25-77)");
			}
			
			int result = 0;
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s2, "userId", 1106197254, true)) : null );
			string t1;
			if (( userId != default(string) )) {
				t1 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:874: characters 22-61)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				object cell = global::haxe.root.Reflect.field(openCells, global::haxe.lang.Runtime.toString(keys.__get(i++)));
				string t2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true));
				if (( ( ( (( t2 != default(string) )) ? (t2) : (default(string)) ) != t1 )) ) {
					continue;
				}
				
				// The definition is looked up by the record's cellId field, not by the openCells
				// key.
				object t3 = _gthis.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true))})) ));
				if (( t3 != default(object) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:879: characters 35-92)");
				}
				
				object cellDef = t3;
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "zone" ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "story" ) )) {
					result = ( result + 1 );
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the hourly tribute rate for a resource type. For "bucks" it is the zone rate at
		/// the player's own zone count. For other types it is a sum built by the per-cell callback
		/// over own cells, with the mine-produce perk value passed along.
		/// </summary>
		public virtual int getResTributeRate(string type)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			global::evtedor.modules.GlobalMapModule __hx_this = this;
			// For bucks, the zone count comes from getOwnZones here, whereas calcZoneTribute uses
			// the stored capturedZoneCount.
			if (( type == "bucks" )) {
				object zoneRate = this.getZonesTributeRate(this.getOwnZones());
				if (! (global::haxe.root.Reflect.hasField(zoneRate, type))) {
					throw global::haxe.lang.HaxeException.wrap(  global::haxe.lang.Runtime.concat("Tributes table should contain rate for ResourceType: ", type) );
				}
				
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(zoneRate, type));
			}
			
			// The callback adds into result[0], which is returned after the pass.
			int[] result = new int[]{0};
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:896: characters 25-77)");
			}
			
			global::evtedor.modules.perks.PerksQueries queries = _gthis.context.modules.perks.queries;
			double produceAdd = new global::evtedor.modules.perks.SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider).getValue(global::evtedor.modules.perks.PerkProviderBase.getMineProduceEffectId(type));
			this.doForOwnCells(openCells, ((global::haxe.lang.Function) (new global::evtedor.modules.GlobalMapModule_getResTributeRate_900__Fun(type, result, produceAdd, openCells, __hx_this)) ));
			return result[0];
		}
		
		
		/// <summary>
		/// Returns the hourly rate per resource for a zone count, from the tributesTable row
		/// clamped into range and scaled by 1 plus the zone-produce perk value for that resource.
		/// Example: base rate 100 with perk 0.25 gives 125.
		/// </summary>
		public virtual object getZonesTributeRate(int sectorsCount)
		{
			global::haxe.root.Array<object> tributesTable = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"tributesTable"})) ))) );
			// Counts past the end use the last row: with 5 rows, a count of 7 reads row 4.
			// Negative counts read row 0.
			if (( sectorsCount >= tributesTable.length )) {
				sectorsCount = ( tributesTable.length - 1 );
			}
			
			if (( sectorsCount < 0 )) {
				sectorsCount = 0;
			}
			
			object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object levelTable = tributesTable.__get(sectorsCount);
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(levelTable);
			while (( i < keys.length )) {
				string resourceType = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				double multiplier = 1.0;
				global::evtedor.modules.perks.PerksQueries queries = this.context.modules.perks.queries;
				// The perk lookup runs once per resource key of the row.
				multiplier += new global::evtedor.modules.perks.SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider).getValue(global::evtedor.modules.perks.PerkProviderBase.getZoneProduceEffectId(resourceType));
				// The base rate is truncated before scaling, and the product is truncated again.
				global::haxe.root.Reflect.setField(result, resourceType, ((int) (( ( ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(levelTable, resourceType), "rate", 1269060320, true)) ) * multiplier )) )));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the tribute cap per resource for a zone count. The row is clamped like
		/// getZonesTributeRate, and limits are not changed by perks.
		/// </summary>
		public virtual object getTributeLimit(int sectorsCount)
		{
			global::haxe.root.Array<object> tributesTable = ((global::haxe.root.Array<object>) (this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"tributesTable"})) ))) );
			if (( sectorsCount >= tributesTable.length )) {
				sectorsCount = ( tributesTable.length - 1 );
			}
			
			if (( sectorsCount < 0 )) {
				sectorsCount = 0;
			}
			
			object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object levelTable = tributesTable.__get(sectorsCount);
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(levelTable);
			while (( i < keys.length )) {
				string resourceType = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				// Each resource key in the row becomes one integer limit in the result.
				global::haxe.root.Reflect.setField(result, resourceType, ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(levelTable, resourceType), "limit", 1963007803, true)) ));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the first open cell, in ordered-key order, whose playerMapId or npcMapId equals
		/// mapId. It returns null when none matches.
		/// </summary>
		public virtual object getCellByMapId(string mapId)
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:972: characters 21-73)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				object cell = global::haxe.root.Reflect.field(openCells, global::haxe.lang.Runtime.toString(keys.__get(i++)));
				string t1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerMapId", 167693942, true));
				// playerMapId is tested before npcMapId on each cell, so a cell matching either
				// field is returned.
				if (( ( t1 != default(string) ) && ( t1 == mapId ) )) {
					return cell;
				}
				
				string t2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "npcMapId", 1890799606, true));
				if (( ( t2 != default(string) ) && ( t2 == mapId ) )) {
					return cell;
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Banks tribute accrued up to time and moves the clock to time. It must run before
		/// anything that changes the zone count or pays out zone tribute, or the accrual would be
		/// counted again or at the wrong rate.
		/// </summary>
		public virtual void updateZoneTribute(double time)
		{
			int zoneTribute = this.calcZoneTribute(time);
			// The amount is written before the clock. calcZoneTribute has already read the old
			// clock.
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "zoneTribute"})) ), zoneTribute);
			this.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "lastZoneTributeTime"})) ), time);
		}
		
		
		/// <summary>
		/// Works out banked zone tribute plus what accrued since lastZoneTributeTime at the bucks
		/// rate for capturedZoneCount, capped at the tribute limit. Example: 40 banked, 30 minutes
		/// at 120 per hour gives 40 + 60 = 100, and a limit of 80 gives 80. Without a clock it
		/// returns 0.
		/// </summary>
		public virtual int calcZoneTribute(double time)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			string resType = "bucks";
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "capturedZoneCount", 852253189, true) : default(object) );
			int zoneCount = ( (t != null) ? global::haxe.lang.Runtime.toInt(t) : default(int) );
			int result = 0;
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "globalMap", 1487753465, true) : default(object) );
			object t1 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "lastZoneTributeTime", 2014414810, true) : default(object) );
			// With no clock stored, the banked zoneTribute is ignored as well and the result stays
			// 0.
			if (( t1 != null )) {
				object s4 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
				object s5 = ( (s4 != null) ? global::haxe.lang.Runtime.getField(s4, "globalMap", 1487753465, true) : default(object) );
				object t2 = ( (s5 != null) ? global::haxe.lang.Runtime.getField(s5, "zoneTribute", 1859671011, true) : default(object) );
				int lastZoneTribute = ( 0 + ( (t2 != null) ? global::haxe.lang.Runtime.toInt(t2) : default(int) ) );
				// Elapsed ms are divided by 3.6E+06 to get hours. The accrual is truncated on its
				// own, so fractions of a unit are dropped each time updateZoneTribute resets the
				// clock.
				int addError = ((int) (( ( time - global::haxe.lang.Runtime.toDouble(t1) ) / 3.6E+06 * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.getZonesTributeRate(zoneCount), resType)) )) );
				result = lastZoneTribute + addError;
				object tributeLimit = this.getTributeLimit(zoneCount);
				// The cap applies only when the limit row has a bucks entry.
				if (( ( global::haxe.root.Reflect.hasField(tributeLimit, resType) && ( result > global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(tributeLimit, resType)) ) ) )) {
					result = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(tributeLimit, resType));
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Among open cells of cellType that carry neither playerMapId nor npcMapId, this returns
		/// the cellId of the one with the latest takeoverTime. Cells without takeoverTime, or with
		/// one not above 0, are never picked, and null is returned when nothing qualifies.
		/// </summary>
		public virtual string getLastCapturedCell(string cellType)
		{
			string firstCellId = default(string);
			double firstTakeoverTime = 0;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1015: characters 21-73)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string entryCellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cell = global::haxe.root.Reflect.field(openCells, entryCellId);
				object t1 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", entryCellId})) ));
				if (( t1 != default(object) )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1018: characters 23-67)");
				}
				
				if (( ( ( ( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerMapId", 167693942, true)) == default(string) ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "npcMapId", 1890799606, true)) == default(string) ) ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(t1, "type", 1292432058, true)) == cellType ) ) ))) {
					object t2 = global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true);
					// A strict > comparison, so on equal times the earlier cell in key order is
					// kept.
					if (( ( ( (( t2 != default(object) )) ? (global::haxe.lang.Runtime.toDouble(t2)) : ((0)) ) > firstTakeoverTime ) )) {
						firstCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true));
						object t3 = global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true);
						firstTakeoverTime = ( (t3 != null) ? global::haxe.lang.Runtime.toDouble(t3) : 0.0 );
					}
					
				}
				
			}
			
			return firstCellId;
		}
		
		
		/// <summary>
		/// Returns the cellId of the first open zone cell, in ordered-key order, that has a
		/// real-player map assigned to someone other than this player. It returns null when there
		/// is none.
		/// </summary>
		public virtual string getFirstPlayerEnemyBaseCellId()
		{
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object openCells;
			if (( t != null )) {
				openCells = t;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1033: characters 21-73)");
			}
			
			object s2 = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string userId = ( (s2 != null) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(s2, "userId", 1106197254, true)) : null );
			string t1;
			if (( userId != default(string) )) {
				t1 = userId;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1034: characters 22-61)");
			}
			
			int i = 0;
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (( i < keys.length )) {
				string entryCellId = global::haxe.lang.Runtime.toString(keys.__get(i));
				i = ( i + 1 );
				object cell = global::haxe.root.Reflect.field(openCells, entryCellId);
				// Needs a playerMapId and a playerId different from the user's. A cell with a
				// playerMapId but no playerId also passes.
				if (( ( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerMapId", 167693942, true)) != default(string) ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true)) != t1 ) ) )) {
					string t2 = global::haxe.lang.Runtime.toString(this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", entryCellId, "type"})) )));
					if (( t2 != default(string) )) {
						
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1039: characters 32-81)");
					}
					
					if (( t2 == "zone" )) {
						return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true));
					}
					
				}
				
			}
			
			return default(string);
		}
		
		
		/// <summary>
		/// Refreshes a temporary-buff cell once its cooldown has passed since takeover. It rerolls
		/// the bonus hero, removes the owner id and places a new NPC map at time. It throws when
		/// the cell, its definition, takeoverTime or cooldownTime is missing, or when called too
		/// early.
		/// </summary>
		public virtual void tickTemporaryBuffCellCooldown(double time, string cellId)
		{
			global::evtedor.modules.GlobalMapModule _gthis = this;
			object s = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object s1 = ( (s != null) ? global::haxe.lang.Runtime.getField(s, "globalMap", 1487753465, true) : default(object) );
			object t = ( (s1 != null) ? global::haxe.lang.Runtime.getField(s1, "openCells", 921025639, true) : default(object) );
			object t1 = ( (t != null) ? global::haxe.root.Reflect.field(t, cellId) : default(object) );
			object t2;
			if (( t1 != null )) {
				t2 = t1;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1048: characters 20-80)");
			}
			
			// to_TemporaryBuffCell and to_GlobalMapCellTemporaryBuffDef view the records as buff
			// types for the reads below.
			object cell = global::evtedor.CastTools.to_TemporaryBuffCell(t2);
			object t3 = this.context.defs._get(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"globalMap", "cells", cellId})) ));
			if (( t3 != default(object) )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1049: characters 23-71)");
			}
			
			object cellDef = global::evtedor.CastTools.to_GlobalMapCellTemporaryBuffDef(t3);
			object t4 = global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true);
			double takeoverTime;
			if (( t4 != null )) {
				takeoverTime = global::haxe.lang.Runtime.toDouble(t4);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1050: characters 28-52)");
			}
			
			object t5 = global::haxe.lang.Runtime.getField(cellDef, "cooldownTime", 763295064, true);
			double cooldownTime;
			if (( t5 != null )) {
				cooldownTime = global::haxe.lang.Runtime.toDouble(t5);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:1051: characters 24-51)");
			}
			
			// Example: takeover 1 000 and cooldown 600 000 give a throw before 601 000.
			if (( time < ( takeoverTime + cooldownTime ) )) {
				throw global::haxe.lang.HaxeException.wrap("Время тика ячейки для временных баффов еще не пришло");
			}
			
			// The new state is built on the object returned by copyObjectDynamic and stored whole
			// at the end.
			object copy = global::evtedor.core.CopyObject.copyObjectDynamic(cell);
			_gthis.setupTemporaryBuffCellBonusHero(copy);
			// Only playerId is removed. Unlike spawnNpcBase, this path leaves playerMapId in place
			// and does not touch the zone count or tribute.
			global::haxe.root.Reflect.deleteField(copy, "playerId");
			object s2 = global::haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
			object s3 = ( (s2 != null) ? global::haxe.lang.Runtime.getField(s2, "player", 934865761, true) : default(object) );
			object t6 = ( (s3 != null) ? global::haxe.lang.Runtime.getField(s3, "npcRating", 783851742, true) : default(object) );
			// Candidates are looked up by the record's cellId at the current npcRating, and a
			// missing rating reads as 0.
			object npcMapCandidates = _gthis.getNpcMapCandidates(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(copy, "cellId", 75664925, true)), ( (t6 != null) ? global::haxe.lang.Runtime.toInt(t6) : default(int) ));
			_gthis.setNpcMapData(time, copy, cellDef, _gthis.chooseNpcMapFromCandidates(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(npcMapCandidates, "maps", 1213611607, true)) )), global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(npcMapCandidates, "hard", 1158164203, true)));
			// The battle reward is not reset here, unlike spawnNpcBase.
			_gthis.context.storage._set(((global::haxe.root.Array<object>) (new global::haxe.root.Array<object>(new string[]{"self", "globalMap", "openCells", cellId})) ), copy);
		}
		
		
		/// <summary>
		/// Dynamic field writes: the two stored fields are matched by hash and cast to their types,
		/// and any other field goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 156730800:
					{
						this.matchmaking = ((global::evtedor.matchmaking.Matchmaking) (value) );
						return value;
					}
					
					
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic field reads: each method hash returns a new Closure bound to this instance and
		/// that method, the two field hashes return the stored objects, and unknown hashes go to
		/// the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1620342900:
					{
						return new global::haxe.lang.Closure(this, "tickTemporaryBuffCellCooldown", 1620342900);
					}
					
					
					case 2084827387:
					{
						return new global::haxe.lang.Closure(this, "getFirstPlayerEnemyBaseCellId", 2084827387);
					}
					
					
					case 1334690316:
					{
						return new global::haxe.lang.Closure(this, "getLastCapturedCell", 1334690316);
					}
					
					
					case 239247694:
					{
						return new global::haxe.lang.Closure(this, "calcZoneTribute", 239247694);
					}
					
					
					case 1396834394:
					{
						return new global::haxe.lang.Closure(this, "updateZoneTribute", 1396834394);
					}
					
					
					case 170420680:
					{
						return new global::haxe.lang.Closure(this, "getCellByMapId", 170420680);
					}
					
					
					case 1437276610:
					{
						return new global::haxe.lang.Closure(this, "getTributeLimit", 1437276610);
					}
					
					
					case 163669598:
					{
						return new global::haxe.lang.Closure(this, "getZonesTributeRate", 163669598);
					}
					
					
					case 1186340069:
					{
						return new global::haxe.lang.Closure(this, "getResTributeRate", 1186340069);
					}
					
					
					case 1582421847:
					{
						return new global::haxe.lang.Closure(this, "getOwnZones", 1582421847);
					}
					
					
					case 453539529:
					{
						return new global::haxe.lang.Closure(this, "doForOwnCells", 453539529);
					}
					
					
					case 2092547801:
					{
						return new global::haxe.lang.Closure(this, "collectMinesTribute", 2092547801);
					}
					
					
					case 2004503493:
					{
						return new global::haxe.lang.Closure(this, "getMinesTribute", 2004503493);
					}
					
					
					case 122400176:
					{
						return new global::haxe.lang.Closure(this, "getLastTributeTime", 122400176);
					}
					
					
					case 1025797525:
					{
						return new global::haxe.lang.Closure(this, "getMineCellHeroBonusTribute", 1025797525);
					}
					
					
					case 182512484:
					{
						return new global::haxe.lang.Closure(this, "getMineCellTribute", 182512484);
					}
					
					
					case 1487459186:
					{
						return new global::haxe.lang.Closure(this, "collectZonesTribute", 1487459186);
					}
					
					
					case 1448954373:
					{
						return new global::haxe.lang.Closure(this, "collectResourceSalePickupRes", 1448954373);
					}
					
					
					case 1987487469:
					{
						return new global::haxe.lang.Closure(this, "getZoneTribute", 1987487469);
					}
					
					
					case 1838865445:
					{
						return new global::haxe.lang.Closure(this, "collectTribute", 1838865445);
					}
					
					
					case 1782310380:
					{
						return new global::haxe.lang.Closure(this, "chooseNpcMapFromCandidates", 1782310380);
					}
					
					
					case 508036423:
					{
						return new global::haxe.lang.Closure(this, "setNpcMapData", 508036423);
					}
					
					
					case 272629844:
					{
						return new global::haxe.lang.Closure(this, "setNpcMapState", 272629844);
					}
					
					
					case 1891169953:
					{
						return new global::haxe.lang.Closure(this, "getNpcMapCandidates", 1891169953);
					}
					
					
					case 1583789071:
					{
						return new global::haxe.lang.Closure(this, "unsetNpcMapHard", 1583789071);
					}
					
					
					case 728328036:
					{
						return new global::haxe.lang.Closure(this, "getNpcPack", 728328036);
					}
					
					
					case 1515859695:
					{
						return new global::haxe.lang.Closure(this, "getNormalMapCandidates", 1515859695);
					}
					
					
					case 324651086:
					{
						return new global::haxe.lang.Closure(this, "setOpenCell", 324651086);
					}
					
					
					case 794066574:
					{
						return new global::haxe.lang.Closure(this, "tryOpenClanBaseCell", 794066574);
					}
					
					
					case 1349391671:
					{
						return new global::haxe.lang.Closure(this, "doOpenCell", 1349391671);
					}
					
					
					case 1660485260:
					{
						return new global::haxe.lang.Closure(this, "openCell", 1660485260);
					}
					
					
					case 1719429695:
					{
						return new global::haxe.lang.Closure(this, "isNeighbourCellOpen", 1719429695);
					}
					
					
					case 1205336724:
					{
						return new global::haxe.lang.Closure(this, "isCellBuyable", 1205336724);
					}
					
					
					case 584820950:
					{
						return new global::haxe.lang.Closure(this, "isCellLocked", 584820950);
					}
					
					
					case 1910357489:
					{
						return new global::haxe.lang.Closure(this, "isCellEverTakenOver", 1910357489);
					}
					
					
					case 327670934:
					{
						return new global::haxe.lang.Closure(this, "isCellOpen", 327670934);
					}
					
					
					case 855050553:
					{
						return new global::haxe.lang.Closure(this, "updateCellLevel", 855050553);
					}
					
					
					case 1541034664:
					{
						return new global::haxe.lang.Closure(this, "updateMineLevel", 1541034664);
					}
					
					
					case 1278498639:
					{
						return new global::haxe.lang.Closure(this, "setOwnBaseLevel", 1278498639);
					}
					
					
					case 2135586903:
					{
						return new global::haxe.lang.Closure(this, "initOwnCellsPlayerId", 2135586903);
					}
					
					
					case 1084934507:
					{
						return new global::haxe.lang.Closure(this, "getHeroLimit", 1084934507);
					}
					
					
					case 1465976377:
					{
						return new global::haxe.lang.Closure(this, "captureMine", 1465976377);
					}
					
					
					case 1279127041:
					{
						return new global::haxe.lang.Closure(this, "chooseTemporaryBuffCellRewardConsumable", 1279127041);
					}
					
					
					case 238443632:
					{
						return new global::haxe.lang.Closure(this, "setupTemporaryBuffCellBonusHero", 238443632);
					}
					
					
					case 142707095:
					{
						return new global::haxe.lang.Closure(this, "spawnNpcBase", 142707095);
					}
					
					
					case 1741849351:
					{
						return new global::haxe.lang.Closure(this, "spawnBases", 1741849351);
					}
					
					
					case 193713974:
					{
						return new global::haxe.lang.Closure(this, "getSpawnLimit", 193713974);
					}
					
					
					case 1601626896:
					{
						return new global::haxe.lang.Closure(this, "spawnMissionNpc", 1601626896);
					}
					
					
					case 547089388:
					{
						return new global::haxe.lang.Closure(this, "spawnBase", 547089388);
					}
					
					
					case 373340856:
					{
						return new global::haxe.lang.Closure(this, "changeEnemy", 373340856);
					}
					
					
					// Field reads come after the method cases, and each hash appears once in the
					// switch.
					case 156730800:
					{
						return this.matchmaking;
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
		}
		
		
		/// <summary>
		/// Dynamic calls: each case unpacks dynargs by position and converts them to the parameter
		/// types. Methods without a result break out of the switch and return null at the end, and
		/// unknown hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					// dynargs must hold at least as many entries as the method has parameters,
					// since each is read by index.
					case 1620342900:
					{
						this.tickTemporaryBuffCellCooldown(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 2084827387:
					{
						return this.getFirstPlayerEnemyBaseCellId();
					}
					
					
					case 1334690316:
					{
						return this.getLastCapturedCell(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 239247694:
					{
						return this.calcZoneTribute(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1396834394:
					{
						this.updateZoneTribute(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 170420680:
					{
						return this.getCellByMapId(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1437276610:
					{
						return this.getTributeLimit(global::haxe.lang.Runtime.toInt(dynargs[0]));
					}
					
					
					case 163669598:
					{
						return this.getZonesTributeRate(global::haxe.lang.Runtime.toInt(dynargs[0]));
					}
					
					
					case 1186340069:
					{
						return this.getResTributeRate(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1582421847:
					{
						return this.getOwnZones();
					}
					
					
					case 453539529:
					{
						this.doForOwnCells(dynargs[0], ((global::haxe.lang.Function) (dynargs[1]) ));
						break;
					}
					
					
					case 2092547801:
					{
						this.collectMinesTribute(dynargs[0], global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
						break;
					}
					
					
					case 2004503493:
					{
						return this.getMinesTribute(dynargs[0], global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 122400176:
					{
						return this.getLastTributeTime(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1025797525:
					{
						return this.getMineCellHeroBonusTribute(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), ((object) (dynargs[2]) ), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toString(dynargs[4]), global::haxe.lang.Runtime.toDouble(dynargs[5]));
					}
					
					
					case 182512484:
					{
						return this.getMineCellTribute(global::haxe.lang.Runtime.toString(dynargs[0]), ((object) (dynargs[1]) ), global::haxe.lang.Runtime.toDouble(dynargs[2]), global::haxe.lang.Runtime.toString(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]));
					}
					
					
					case 1487459186:
					{
						this.collectZonesTribute(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 1448954373:
					{
						return this.collectResourceSalePickupRes(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1987487469:
					{
						return this.getZoneTribute(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1838865445:
					{
						this.collectTribute(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 1782310380:
					{
						return this.chooseNpcMapFromCandidates(((global::haxe.root.Array<object>) (dynargs[0]) ));
					}
					
					
					case 508036423:
					{
						this.setNpcMapData(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], global::haxe.lang.Runtime.toString(dynargs[3]), global::haxe.lang.Runtime.toBool(dynargs[4]));
						break;
					}
					
					
					case 272629844:
					{
						this.setNpcMapState(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], global::haxe.lang.Runtime.toInt(dynargs[3]));
						break;
					}
					
					
					case 1891169953:
					{
						return this.getNpcMapCandidates(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1583789071:
					{
						this.unsetNpcMapHard();
						break;
					}
					
					
					case 728328036:
					{
						return this.getNpcPack(global::haxe.lang.Runtime.toInt(dynargs[0]));
					}
					
					
					case 1515859695:
					{
						return this.getNormalMapCandidates(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
					}
					
					
					case 324651086:
					{
						this.setOpenCell(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 794066574:
					{
						this.tryOpenClanBaseCell();
						break;
					}
					
					
					case 1349391671:
					{
						this.doOpenCell(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), ((object) (dynargs[2]) ));
						break;
					}
					
					
					case 1660485260:
					{
						this.openCell(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]));
						break;
					}
					
					
					case 1719429695:
					{
						return this.isNeighbourCellOpen(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1205336724:
					{
						return this.isCellBuyable(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 584820950:
					{
						return this.isCellLocked(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1910357489:
					{
						return this.isCellEverTakenOver(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 327670934:
					{
						return this.isCellOpen(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 855050553:
					{
						this.updateCellLevel(global::haxe.lang.Runtime.toString(dynargs[0]));
						break;
					}
					
					
					case 1541034664:
					{
						this.updateMineLevel(global::haxe.lang.Runtime.toString(dynargs[0]));
						break;
					}
					
					
					case 1278498639:
					{
						this.setOwnBaseLevel(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}
					
					
					case 2135586903:
					{
						this.initOwnCellsPlayerId();
						break;
					}
					
					
					case 1084934507:
					{
						return this.getHeroLimit(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1465976377:
					{
						this.captureMine(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					}
					
					
					case 1279127041:
					{
						return this.chooseTemporaryBuffCellRewardConsumable(((object) (dynargs[0]) ));
					}
					
					
					case 238443632:
					{
						this.setupTemporaryBuffCellBonusHero(((object) (dynargs[0]) ));
						break;
					}
					
					
					case 142707095:
					{
						return this.spawnNpcBase(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
					}
					
					
					case 1741849351:
					{
						this.spawnBases(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					}
					
					
					case 193713974:
					{
						return this.getSpawnLimit(((object) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1601626896:
					{
						return this.spawnMissionNpc(global::haxe.lang.Runtime.toDouble(dynargs[0]), ((global::haxe.root.Array<object>) (dynargs[1]) ));
					}
					
					
					case 547089388:
					{
						this.spawnBase(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 373340856:
					{
						this.changeEnemy(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
			// The result for every void method called dynamically.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's two field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("matchmaking");
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
