/*
 * Builds a read-only view of a battle's end result from a dynamic object, using the Haxe runtime
 * to read its fields by name. Only the constructor sets state. Each optional field is copied only
 * when value has it, so an absent field leaves a null reference or a Nullable with no value;
 * rating is the one field read unconditionally. Arrays of nested records are turned element by
 * element into typed objects, and three string-to-int maps are rebuilt from the field names of
 * nested objects. Every property forwards to a protected getter that returns the stored field
 * itself.
 */
namespace lanvetor.rambo.modules.battleModule {
	public class EndBattleResult {
		protected string _battleId;
		protected lanvetor.rambo.gameData.OpenChestResult[] _chestResults;
		protected string[] _chests;
		/// <summary>
		/// Nullable, so a result without clanHeadhuntingPoints can be told apart from one that
		/// carries zero.
		/// </summary>
		protected System.Nullable<int> _clanHeadhuntingPoints;
		protected lanvetor.rambo.gameData.ConsumableRewardData[] _consumables;
		protected lanvetor.rambo.gameData.DuelClubOpponentRewardData _duelClubOpponentBattle;
		protected lanvetor.rambo.gameData.DuelClubOwnBaseBattleData _duelClubOwnBattle;
		/// <summary>
		/// Nullable for the same reason as _clanHeadhuntingPoints: no value means the field was
		/// absent, not that it was 0.0.
		/// </summary>
		protected System.Nullable<double> _healthPct;
		protected lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward _npcChainReward;
		/// <summary>
		/// Maps each field name of the piggyBankResources object to its value as an int; stays null
		/// when that field is absent.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, int> _piggyBankResources;
		/// <summary>
		/// A plain int rather than a Nullable, because the constructor reads rating without
		/// checking whether it is present.
		/// </summary>
		protected int _rating;
		protected System.Collections.Generic.Dictionary<string, int> _reputation;
		protected System.Collections.Generic.Dictionary<string, int> _resources;
		protected System.Nullable<int> _version;
		
		/// <summary>
		/// value is a dynamic object whose field names match the strings below; each block reads
		/// one field, and a block whose field is missing leaves its member at its default.
		/// </summary>
		public EndBattleResult(object value) {
			if(haxe.root.Reflect.hasField(value, "battleId")) {
				_battleId = (string) haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleId", 444777267, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "chestResults")) {
				// The Haxe array is copied into a new typed array, with each element passed to the
				// OpenChestResult constructor.
				haxe.root.Array chestResultArray = (haxe.root.Array) haxe.lang.Runtime.getField(value, "chestResults", 180003893, true);
				int chestResultCount = chestResultArray.length;
				lanvetor.rambo.gameData.OpenChestResult[] chestResultItems = new lanvetor.rambo.gameData.OpenChestResult[chestResultCount];
				// Counts down and writes each element at its own index, so order is kept: for
				// length 3 the loop visits 2, 1, 0. An empty source array gives an empty array,
				// not null.
				while ((chestResultCount-- > 0)) {
					chestResultItems[chestResultCount] = new lanvetor.rambo.gameData.OpenChestResult(chestResultArray.__get(chestResultCount));
				}
				
				_chestResults = chestResultItems;
			}
			
			if(haxe.root.Reflect.hasField(value, "chests")) {
				// Same countdown copy as chestResults, but each element is converted to a string
				// instead of wrapped in an object.
				haxe.root.Array chestArray = (haxe.root.Array) haxe.lang.Runtime.getField(value, "chests", 974865042, true);
				int chestCount = chestArray.length;
				string[] chestItems = new string[chestCount];
				while ((chestCount-- > 0)) {
					chestItems[chestCount] = (string) haxe.lang.Runtime.toString(chestArray.__get(chestCount));
				}
				
				_chests = chestItems;
			}
			
			if(haxe.root.Reflect.hasField(value, "clanHeadhuntingPoints")) {
				_clanHeadhuntingPoints = (int) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "clanHeadhuntingPoints", 98152412, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "consumables")) {
				// Same countdown copy, with each element wrapped in a ConsumableRewardData.
				haxe.root.Array consumableArray = (haxe.root.Array) haxe.lang.Runtime.getField(value, "consumables", 1021241968, true);
				int consumableCount = consumableArray.length;
				lanvetor.rambo.gameData.ConsumableRewardData[] consumableItems = new lanvetor.rambo.gameData.ConsumableRewardData[consumableCount];
				while ((consumableCount-- > 0)) {
					consumableItems[consumableCount] = new lanvetor.rambo.gameData.ConsumableRewardData(consumableArray.__get(consumableCount));
				}
				
				_consumables = consumableItems;
			}
			
			if(haxe.root.Reflect.hasField(value, "duelClubOpponentBattle")) {
				// The nested record is handed whole to its own class, which reads its own fields.
				_duelClubOpponentBattle = new lanvetor.rambo.gameData.DuelClubOpponentRewardData(haxe.lang.Runtime.getField(value, "duelClubOpponentBattle", 343445219, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "duelClubOwnBattle")) {
				_duelClubOwnBattle = new lanvetor.rambo.gameData.DuelClubOwnBaseBattleData(haxe.lang.Runtime.getField(value, "duelClubOwnBattle", 814660272, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "healthPct")) {
				_healthPct = (double) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "healthPct", 1117596645, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "npcChainReward")) {
				// The nested object is wrapped in EndBattleResult_npcChainReward, whose
				// constructor treats all four of its fields as optional.
				_npcChainReward = new lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward(haxe.lang.Runtime.getField(value, "npcChainReward", 1900024559, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "piggyBankResources")) {
				// The nested object's field names become dictionary keys and their values,
				// converted to int, become the entries; for example, fields a = 5 and b = 2 give
				// {a: 5, b: 2}.
				object piggyBankObject = haxe.lang.Runtime.getField(value, "piggyBankResources", 1520609897, true);
				System.Collections.Generic.Dictionary<string, int> piggyBank = new global::System.Collections.Generic.Dictionary<string, int>();
				int piggyBankIndex = 0;
				haxe.root.Array piggyBankFields = haxe.root.Reflect.fields(piggyBankObject);
				while ((piggyBankIndex < piggyBankFields.length)) {
					string piggyBankKey = (string) haxe.lang.Runtime.toString(piggyBankFields.__get(piggyBankIndex));
					piggyBankIndex = (piggyBankIndex + 1);
					// Add rather than the indexer, so a key seen twice would throw instead of
					// overwriting.
					piggyBank.Add(piggyBankKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(piggyBankObject, piggyBankKey)));
				}
				
				_piggyBankResources = piggyBank;
			}
			
			// Read without a hasField check, unlike every other field in this constructor, so
			// value is expected to carry rating.
			_rating = (int) haxe.lang.Runtime.getField_f(value, "rating", 998913053, true);
			if(haxe.root.Reflect.hasField(value, "reputation")) {
				// Same field-name-to-entry rebuild as piggyBankResources.
				object reputationObject = haxe.lang.Runtime.getField(value, "reputation", 1779036217, true);
				System.Collections.Generic.Dictionary<string, int> reputationMap = new global::System.Collections.Generic.Dictionary<string, int>();
				int reputationIndex = 0;
				haxe.root.Array reputationFields = haxe.root.Reflect.fields(reputationObject);
				while ((reputationIndex < reputationFields.length)) {
					string reputationKey = (string) haxe.lang.Runtime.toString(reputationFields.__get(reputationIndex));
					reputationIndex = (reputationIndex + 1);
					reputationMap.Add(reputationKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(reputationObject, reputationKey)));
				}
				
				_reputation = reputationMap;
			}
			
			if(haxe.root.Reflect.hasField(value, "resources")) {
				// Same field-name-to-entry rebuild as piggyBankResources.
				object resourcesObject = haxe.lang.Runtime.getField(value, "resources", 967890917, true);
				System.Collections.Generic.Dictionary<string, int> resourcesMap = new global::System.Collections.Generic.Dictionary<string, int>();
				int resourcesIndex = 0;
				haxe.root.Array resourcesFields = haxe.root.Reflect.fields(resourcesObject);
				while ((resourcesIndex < resourcesFields.length)) {
					string resourcesKey = (string) haxe.lang.Runtime.toString(resourcesFields.__get(resourcesIndex));
					resourcesIndex = (resourcesIndex + 1);
					resourcesMap.Add(resourcesKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(resourcesObject, resourcesKey)));
				}
				
				_resources = resourcesMap;
			}
			
			if(haxe.root.Reflect.hasField(value, "version")) {
				// Stored as a Nullable, so a missing version stays without a value instead of
				// reading as 0.
				_version = (int) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "version", 2096228120, true));
			}
			
		}
		
		/// <summary>
		/// Each property returns the stored reference, so changing a returned dictionary or array
		/// changes this object's state too.
		/// </summary>
		public System.Nullable<int> version { get {
			return this._get_version();
		} }
		
		public System.Collections.Generic.Dictionary<string, int> resources { get {
			return this._get_resources();
		} }
		
		public System.Collections.Generic.Dictionary<string, int> reputation { get {
			return this._get_reputation();
		} }
		
		public int rating { get {
			return this._get_rating();
		} }
		
		public System.Collections.Generic.Dictionary<string, int> piggyBankResources { get {
			return this._get_piggyBankResources();
		} }
		
		public lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward npcChainReward { get {
			return this._get_npcChainReward();
		} }
		
		public System.Nullable<double> healthPct { get {
			return this._get_healthPct();
		} }
		
		public lanvetor.rambo.gameData.DuelClubOwnBaseBattleData duelClubOwnBattle { get {
			return this._get_duelClubOwnBattle();
		} }
		
		public lanvetor.rambo.gameData.DuelClubOpponentRewardData duelClubOpponentBattle { get {
			return this._get_duelClubOpponentBattle();
		} }
		
		public lanvetor.rambo.gameData.ConsumableRewardData[] consumables { get {
			return this._get_consumables();
		} }
		
		public System.Nullable<int> clanHeadhuntingPoints { get {
			return this._get_clanHeadhuntingPoints();
		} }
		
		public string[] chests { get {
			return this._get_chests();
		} }
		
		public lanvetor.rambo.gameData.OpenChestResult[] chestResults { get {
			return this._get_chestResults();
		} }
		
		public string battleId { get {
			return this._get_battleId();
		} }
		
		protected string _get_battleId() {
			return this._battleId;
		}
		
		protected lanvetor.rambo.gameData.OpenChestResult[] _get_chestResults() {
			return this._chestResults;
		}
		
		protected string[] _get_chests() {
			return this._chests;
		}
		
		protected System.Nullable<int> _get_clanHeadhuntingPoints() {
			return this._clanHeadhuntingPoints;
		}
		
		protected lanvetor.rambo.gameData.ConsumableRewardData[] _get_consumables() {
			return this._consumables;
		}
		
		protected lanvetor.rambo.gameData.DuelClubOpponentRewardData _get_duelClubOpponentBattle() {
			return this._duelClubOpponentBattle;
		}
		
		protected lanvetor.rambo.gameData.DuelClubOwnBaseBattleData _get_duelClubOwnBattle() {
			return this._duelClubOwnBattle;
		}
		
		protected System.Nullable<double> _get_healthPct() {
			return this._healthPct;
		}
		
		protected lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward _get_npcChainReward() {
			return this._npcChainReward;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_piggyBankResources() {
			return this._piggyBankResources;
		}
		
		protected int _get_rating() {
			return this._rating;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_reputation() {
			return this._reputation;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_resources() {
			return this._resources;
		}
		
		protected System.Nullable<int> _get_version() {
			return this._version;
		}
		
	}
}
