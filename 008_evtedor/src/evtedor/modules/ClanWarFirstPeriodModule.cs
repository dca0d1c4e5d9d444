/*
 * Builds and advances the stored first-period state under self.clanWarFirstPeriod. initFirstPeriod
 * picks a level from the player's headquarters, stores its index and creates one district per
 * difficulty, each pending on a map from chooseMap. getDistrict and getDifficultyDef later read a
 * district and look up its difficulty in the stored level. winBattle advances one district per
 * call, choosing a new map until numBases wins mark it done. Because the level index is stored,
 * later reads keep using the level chosen at the start even if the headquarters level changes.
 */
namespace evtedor.modules
{
	/// <summary>
	/// The first period of a clan war: the player's districts (self.clanWarFirstPeriod), one per
	/// difficulty of the clanWarFirstPeriodBases level for the player's headquarters level. A
	/// district is pending on one npc map at a time until numBases of them are beaten.
	/// </summary>
	public class ClanWarFirstPeriodModule : global::haxe.lang.HxObject
	{
		public ClanWarFirstPeriodModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanWarFirstPeriodModule(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.RandomModule random, global::evtedor.modules.BattleModule battle)
		{
			global::evtedor.modules.ClanWarFirstPeriodModule.__hx_ctor_rambo_modules_ClanWarFirstPeriodModule(this, defs, storage, random, battle);
		}
		
		
		protected static void __hx_ctor_rambo_modules_ClanWarFirstPeriodModule(global::evtedor.modules.ClanWarFirstPeriodModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.RandomModule random, global::evtedor.modules.BattleModule battle)
		{
			__hx_this.defs = defs;
			__hx_this.storage = storage;
			__hx_this.random = random;
			__hx_this.battle = battle;
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.modules.RandomModule random;
		
		public global::evtedor.modules.BattleModule battle;
		
		/// <summary>
		/// Starts the first period, ending at endTime, with every district pending on its first map.
		/// </summary>
		public virtual void initFirstPeriod(double endTime)
		{
			global::haxe.root.Array levels = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"clanWarFirstPeriodBases", "levels"}))) );
			object hq = this.storage._get(new global::haxe.root.Array(new object[]{"self", "levels", "headquarters"}));
			// With no headquarters level stored, the player counts as level 0.
			int hqLevel = ( (( hq != null )) ? (global::haxe.lang.Runtime.toInt(hq)) : (0) );
			// The headquarters level is used directly as an index into levels and clamped to the
			// last one: with five levels, headquarters 7 uses index 4, while headquarters 2 uses
			// index 2.
			int levelIndex = ( (( hqLevel < levels.length )) ? (hqLevel) : (( levels.length - 1 )) );
			object difficulties = global::haxe.lang.Runtime.getField(levels.__get(levelIndex), "difficulties", 39765849, true);
			// Districts are numbered by the position of their difficulty among these keys, so
			// district "0" gets the first difficulty and "1" the second; these positions are the
			// ids that getDistrict and winBattle take.
			global::haxe.root.Array names = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(difficulties);
			object districts = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int i = 0;
			while (( i < names.length ))
			{
				string difficulty = global::haxe.lang.Runtime.toString(names.__get(i));
				// Each district starts with winCount 0 and a map drawn from its own difficulty.
				object pending = new global::haxe.lang.DynamicObject(new int[]{1194184675}, new object[]{this.chooseMap(global::haxe.root.Reflect.field(difficulties, difficulty))}, new int[]{2106795795}, new double[]{0});
				global::haxe.root.Reflect.setField(districts, global::haxe.root.Std.@string(i), new global::haxe.lang.DynamicObject(new int[]{67859985, 1200508475}, new object[]{new global::haxe.lang.DynamicObject(new int[]{736925783}, new object[]{pending}, new int[]{}, new double[]{}), difficulty}, new int[]{}, new double[]{}));
				i++;
			}
			
			// Replaces any earlier first-period state entirely, storing the level index and
			// endTime alongside the districts.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "clanWarFirstPeriod"}), new global::haxe.lang.DynamicObject(new int[]{1424561189}, new object[]{districts}, new int[]{497972974, 790726024}, new double[]{levelIndex, endTime}));
		}
		
		
		/// <summary>
		/// A random npc map of the difficulty, with the location its npc base stands on.
		/// </summary>
		public virtual object chooseMap(object difficultyDef)
		{
			global::haxe.root.Array maps = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(difficultyDef, "maps", 1213611607, true)) );
			// The index is random() scaled by the number of maps and truncated: 0.7 with three
			// maps gives index 2. It stays in range only while random() is below 1.
			string mapId = global::haxe.lang.Runtime.toString(maps.__get(((int) (( this.random.random() * maps.length )) )));
			object location = this.defs._get(new global::haxe.root.Array(new object[]{"npcBases", mapId, "location"}));
			// A map with no location in npcBases gets "npc".
			return new global::haxe.lang.DynamicObject(new int[]{52439447, 1699114549}, new object[]{mapId, ( (( location != null )) ? (location) : ("npc") )}, new int[]{}, new double[]{});
		}
		
		
		public virtual object getDistrict(int districtId)
		{
			object district = this.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarFirstPeriod", "districts", global::haxe.root.Std.@string(districtId)}));
			// Unknown ids throw, including any at or past the number of difficulties.
			if (( district == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Несуществующий район первого дня войны!");
			}
			
			return district;
		}
		
		
		public virtual object getDifficultyDef(int districtId)
		{
			object levelIndex = this.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarFirstPeriod", "levelIndex"}));
			// Reads the level by the index stored at init, not by the current headquarters level.
			object level = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"clanWarFirstPeriodBases", "levels"}))) ).__get(global::haxe.lang.Runtime.toInt(levelIndex));
			return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(level, "difficulties", 39765849, true), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getDistrict(districtId), "difficulty", 1200508475, true)));
		}
		
		
		/// <summary>
		/// The reward for beating the district's current base: its difficulty's reward.
		/// </summary>
		public virtual object getCurrentDistrictReward(int districtId)
		{
			return global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(this.getDifficultyDef(districtId), "reward", 186260335, true));
		}
		
		
		/// <summary>
		/// One more base of the district is beaten: the district is done after numBases wins,
		/// otherwise it moves on to another map.
		/// </summary>
		public virtual void winBattle(int districtId)
		{
			object state = global::haxe.lang.Runtime.getField(this.getDistrict(districtId), "state", 67859985, true);
			object pending = global::haxe.lang.Runtime.getField(state, "pending", 736925783, false);
			// A district whose pending entry is gone has been finished, and winning there again
			// throws.
			if (( pending == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Район уже пройден!");
			}
			
			object difficultyDef = this.getDifficultyDef(districtId);
			int winCount = ( ((int) (global::haxe.lang.Runtime.getField_f(pending, "winCount", 2106795795, true)) ) + 1 );
			object newState = null;
			// With numBases 3, the first and second wins keep the district pending on a new map,
			// and the third sets the done state, which has no map.
			if (( winCount >= ((int) (global::haxe.lang.Runtime.getField_f(difficultyDef, "numBases", 1791638300, true)) ) ))
			{
				newState = new global::haxe.lang.DynamicObject(new int[]{1114501250}, new object[]{true}, new int[]{}, new double[]{});
			}
			else
			{
				// The next map is drawn independently and may repeat the last one; the raised
				// winCount carries over.
				newState = new global::haxe.lang.DynamicObject(new int[]{736925783}, new object[]{new global::haxe.lang.DynamicObject(new int[]{1194184675}, new object[]{this.chooseMap(difficultyDef)}, new int[]{2106795795}, new double[]{winCount})}, new int[]{}, new double[]{});
			}
			
			// Only this district's state is replaced; the other districts and the level index stay
			// as they were.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "clanWarFirstPeriod", "districts", global::haxe.root.Std.@string(districtId), "state"}), newState);
		}
		
	}
}
