/*
 * Gathers enemy spawn tuning from one raw object: rating changes, cooldowns, per-key limits,
 * matchmaking offsets and per-level spawn ratios. Nested objects become their own small definition
 * types and arrays become typed arrays. Two field-name maps become integer-keyed dictionaries.
 * Everything is read once in the constructor, in a fixed order. Afterwards the properties return
 * the stored values, including the arrays and dictionaries by reference.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SpawnEnemyDef {
		public  SpawnEnemyDef(object value) {
			{
				// Truncated to an int, so a raw 3.6 becomes 3.
				this._changeEnemyNpcRatingLoss = ((int) (haxe.lang.Runtime.getField_f(value, "changeEnemyNpcRatingLoss", 837124105, true)) );
				// The nested object is passed to SpawnEnemyDef_defeatNpcRatingLoss, which reads
				// its normal and hard values.
				this._defeatNpcRatingLoss = new lanvetor.rambo.defData.SpawnEnemyDef_defeatNpcRatingLoss(haxe.lang.Runtime.getField(value, "defeatNpcRatingLoss", 2089740782, true));
				this._enemiesCooldown = ((int) (haxe.lang.Runtime.getField_f(value, "enemiesCooldown", 1066698353, true)) );
				// enemiesLimit arrives as an object whose field names are numbers written as text.
				// Each name is parsed with Std.parseInt and used as an int key. Example: a field
				// "3" holding 10 becomes key 3 mapped to 10. Two names that parse to the same
				// number, such as "3" and "03", would make Add throw.
				object tmp = haxe.lang.Runtime.getField(value, "enemiesLimit", 1596263605, true);
				System.Collections.Generic.Dictionary<int, int> h = new System.Collections.Generic.Dictionary<int, int>();
				int i = 0;
				haxe.root.Array tmp1 = haxe.root.Reflect.fields(tmp);
				while ((i < tmp1.length)) {
					string k = haxe.lang.Runtime.toString(tmp1.__get(i));
					i++;
					h.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k)), haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp, k)));
				}
				
				this._enemiesLimit = h;
				// Same name-to-integer-key conversion as enemiesLimit, stored in its own
				// dictionary so the two tables never share entries.
				object tmp2 = haxe.lang.Runtime.getField(value, "enemiesLimitInSession", 569208444, true);
				System.Collections.Generic.Dictionary<int, int> h1 = new System.Collections.Generic.Dictionary<int, int>();
				int i1 = 0;
				haxe.root.Array tmp3 = haxe.root.Reflect.fields(tmp2);
				while ((i1 < tmp3.length)) {
					string k1 = haxe.lang.Runtime.toString(tmp3.__get(i1));
					i1++;
					h1.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k1)), haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp2, k1)));
				}
				
				this._enemiesLimitInSession = h1;
				// Truncated to an int like the other integer settings.
				this._levelToRealSpawn = ((int) (haxe.lang.Runtime.getField_f(value, "levelToRealSpawn", 493906398, true)) );
				{
					// Each matchmaking entry becomes a LevelSpawnOffset at the same index. The
					// loop runs backwards, but element order is preserved, and an empty list
					// yields an empty array.
					haxe.root.Array tmp4 = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "matchmakingSettings", 248245939, true)) );
					int len = tmp4.length;
					lanvetor.rambo.defData.LevelSpawnOffset[] tmp5 = new lanvetor.rambo.defData.LevelSpawnOffset[len];
					while ((len-- > 0)) {
						tmp5[len] = new lanvetor.rambo.defData.LevelSpawnOffset(tmp4.__get(len));
					}
					
					this._matchmakingSettings = tmp5;
				}
				
				this._maximumNpcRating = ((int) (haxe.lang.Runtime.getField_f(value, "maximumNpcRating", 880071902, true)) );
				// secondsToSpawn stays a double, so fractions such as 1.5 are kept, unlike the
				// truncated integer fields.
				this._secondsToSpawn = haxe.lang.Runtime.getField_f(value, "secondsToSpawn", 427276801, true);
				{
					// Each per-level entry becomes a LevelSpawnRatio at the same index, with order
					// kept and an empty list giving an empty array.
					haxe.root.Array tmp6 = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "spawnPerLevel", 1439890626, true)) );
					int len1 = tmp6.length;
					lanvetor.rambo.defData.LevelSpawnRatio[] tmp7 = new lanvetor.rambo.defData.LevelSpawnRatio[len1];
					while ((len1-- > 0)) {
						tmp7[len1] = new lanvetor.rambo.defData.LevelSpawnRatio(tmp6.__get(len1));
					}
					
					this._spawnPerLevel = tmp7;
				}
				
				// A raw spawnRnd of 20.7 is stored as 20.
				this._spawnRnd = ((int) (haxe.lang.Runtime.getField_f(value, "spawnRnd", 2035175853, true)) );
				// The nested reward object is handled by SpawnEnemyDef_victoryNpcRatingReward,
				// which reads its normal and hard values.
				this._victoryNpcRatingReward = new lanvetor.rambo.defData.SpawnEnemyDef_victoryNpcRatingReward(haxe.lang.Runtime.getField(value, "victoryNpcRatingReward", 1353704251, true));
			}
		}
		
		
		protected int _changeEnemyNpcRatingLoss;
		public int changeEnemyNpcRatingLoss {
			get {
				return this._get_changeEnemyNpcRatingLoss();
			}
		}
		
		
		protected lanvetor.rambo.defData.SpawnEnemyDef_defeatNpcRatingLoss _defeatNpcRatingLoss;
		public lanvetor.rambo.defData.SpawnEnemyDef_defeatNpcRatingLoss defeatNpcRatingLoss {
			get {
				return this._get_defeatNpcRatingLoss();
			}
		}
		
		
		protected int _enemiesCooldown;
		public int enemiesCooldown {
			get {
				return this._get_enemiesCooldown();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<int, int> _enemiesLimit;
		/// <summary>
		/// Returns the dictionary built in the constructor, not a copy, so callers that modify it
		/// modify this definition.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, int> enemiesLimit {
			get {
				return this._get_enemiesLimit();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<int, int> _enemiesLimitInSession;
		public System.Collections.Generic.Dictionary<int, int> enemiesLimitInSession {
			get {
				return this._get_enemiesLimitInSession();
			}
		}
		
		
		protected int _levelToRealSpawn;
		public int levelToRealSpawn {
			get {
				return this._get_levelToRealSpawn();
			}
		}
		
		
		protected lanvetor.rambo.defData.LevelSpawnOffset[] _matchmakingSettings;
		public lanvetor.rambo.defData.LevelSpawnOffset[] matchmakingSettings {
			get {
				return this._get_matchmakingSettings();
			}
		}
		
		
		protected int _maximumNpcRating;
		public int maximumNpcRating {
			get {
				return this._get_maximumNpcRating();
			}
		}
		
		
		protected double _secondsToSpawn;
		public double secondsToSpawn {
			get {
				return this._get_secondsToSpawn();
			}
		}
		
		
		protected lanvetor.rambo.defData.LevelSpawnRatio[] _spawnPerLevel;
		public lanvetor.rambo.defData.LevelSpawnRatio[] spawnPerLevel {
			get {
				return this._get_spawnPerLevel();
			}
		}
		
		
		protected int _spawnRnd;
		public int spawnRnd {
			get {
				return this._get_spawnRnd();
			}
		}
		
		
		protected lanvetor.rambo.defData.SpawnEnemyDef_victoryNpcRatingReward _victoryNpcRatingReward;
		public lanvetor.rambo.defData.SpawnEnemyDef_victoryNpcRatingReward victoryNpcRatingReward {
			get {
				return this._get_victoryNpcRatingReward();
			}
		}
		
		
		/// <summary>
		/// Each _get_ method returns its field unchanged, and the public properties call them.
		/// These methods are not virtual, so a subclass that declares its own _get_ method does not
		/// change what these properties return.
		/// </summary>
		protected int _get_changeEnemyNpcRatingLoss() {
			return this._changeEnemyNpcRatingLoss;
		}
		
		
		protected lanvetor.rambo.defData.SpawnEnemyDef_defeatNpcRatingLoss _get_defeatNpcRatingLoss() {
			return this._defeatNpcRatingLoss;
		}
		
		
		protected int _get_enemiesCooldown() {
			return this._enemiesCooldown;
		}
		
		
		protected System.Collections.Generic.Dictionary<int, int> _get_enemiesLimit() {
			return this._enemiesLimit;
		}
		
		
		protected System.Collections.Generic.Dictionary<int, int> _get_enemiesLimitInSession() {
			return this._enemiesLimitInSession;
		}
		
		
		protected int _get_levelToRealSpawn() {
			return this._levelToRealSpawn;
		}
		
		
		protected lanvetor.rambo.defData.LevelSpawnOffset[] _get_matchmakingSettings() {
			return this._matchmakingSettings;
		}
		
		
		protected int _get_maximumNpcRating() {
			return this._maximumNpcRating;
		}
		
		
		protected double _get_secondsToSpawn() {
			return this._secondsToSpawn;
		}
		
		
		protected lanvetor.rambo.defData.LevelSpawnRatio[] _get_spawnPerLevel() {
			return this._spawnPerLevel;
		}
		
		
		protected int _get_spawnRnd() {
			return this._spawnRnd;
		}
		
		
		protected lanvetor.rambo.defData.SpawnEnemyDef_victoryNpcRatingReward _get_victoryNpcRatingReward() {
			return this._victoryNpcRatingReward;
		}
		
	}
}
