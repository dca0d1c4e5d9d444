/*
 * Converts one fuse-level definition object into typed values. Scalar costs and limits are read as
 * doubles and truncated to int, except deathCooldown, which keeps its fraction. Two keyed sections
 * are walked by field name with Reflect.fields: materials becomes a two-level dictionary of
 * integer amounts, and tombReward becomes a flat one. Every field is read without a hasField
 * check, so all of them are required. The properties return the stored dictionaries themselves, so
 * a change a caller makes to one is seen by every later reader.
 */
namespace lanvetor.rambo.defData {
	public class HeroFuseLevelDef {
		protected int _bucksCost;
		protected double _deathCooldown;
		protected int _effectRadius;
		protected int _expertisePoints;
		/// <summary>
		/// The outer key is a field name of the materials object and the inner key is a field name
		/// of that entry. For {"a": {"x": 3}}, materials["a"]["x"] is 3.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> _materials;
		protected int _maxExpertiseLevel;
		protected int _maxHeroLevel;
		protected int _realCost;
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		protected int _skillSlots;
		protected global::System.Collections.Generic.Dictionary<string, int> _tombReward;
		public HeroFuseLevelDef(global::System.Object value) {
			this._bucksCost = (int) global::haxe.lang.Runtime.getField_f(value, "bucksCost", 623346501, true);
			// No int cast here, so 2.5 stays 2.5, while a neighbouring field such as bucksCost
			// would turn 2.5 into 2.
			this._deathCooldown = global::haxe.lang.Runtime.getField_f(value, "deathCooldown", 723708671, true);
			this._effectRadius = (int) global::haxe.lang.Runtime.getField_f(value, "effectRadius", 2077647299, true);
			this._expertisePoints = (int) global::haxe.lang.Runtime.getField_f(value, "expertisePoints", 1282674068, true);
			global::System.Object materialsSource = global::haxe.lang.Runtime.getField(value, "materials", 537638380, true);
			global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> materialsResult = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>>();
			int materialIndex = 0;
			// Reflect.fields lists the object's keys. An empty object gives zero keys and
			// therefore an empty outer dictionary.
			global::haxe.root.Array materialKeys = global::haxe.root.Reflect.fields(materialsSource);
			while (materialIndex < materialKeys.length) {
				string materialKey = global::haxe.lang.Runtime.toString(materialKeys.__get(materialIndex));
				// The index advances right after the key is read, so each listed key is visited
				// once and the loop ends when the index equals the key count.
				materialIndex++;
				// Each entry is itself treated as an object and scanned for its own keys, giving
				// the inner dictionary.
				global::System.Object materialSource = ((global::System.Object) (global::haxe.root.Reflect.field(materialsSource, materialKey)) );
				global::System.Collections.Generic.Dictionary<string, int> materialResult = new global::System.Collections.Generic.Dictionary<string, int>();
				int amountIndex = 0;
				global::haxe.root.Array amountKeys = global::haxe.root.Reflect.fields(materialSource);
				while (amountIndex < amountKeys.length) {
					string amountKey = global::haxe.lang.Runtime.toString(amountKeys.__get(amountIndex));
					amountIndex++;
					// Uses Add, so a key already present would throw ArgumentException. Amounts
					// are converted with the runtime's toInt and stored as integers.
					materialResult.Add(amountKey, global::haxe.lang.Runtime.toInt(((global::System.Object) (global::haxe.root.Reflect.field(materialSource, amountKey)) )));
				}
				materialsResult.Add(materialKey, materialResult);
			}
			this._materials = materialsResult;
			this._maxExpertiseLevel = (int) global::haxe.lang.Runtime.getField_f(value, "maxExpertiseLevel", 427002103, true);
			this._maxHeroLevel = (int) global::haxe.lang.Runtime.getField_f(value, "maxHeroLevel", 1178174438, true);
			this._realCost = (int) global::haxe.lang.Runtime.getField_f(value, "realCost", 82918603, true);
			// The restriction is required here, unlike the optional one on HeroDef, and goes
			// through the same factory-and-cast step.
			this._restriction = (lanvetor.rambo.defData.RestrictionsDef) global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			this._skillSlots = (int) global::haxe.lang.Runtime.getField_f(value, "skillSlots", 1302228324, true);
			global::System.Object tombRewardSource = global::haxe.lang.Runtime.getField(value, "tombReward", 499873055, true);
			global::System.Collections.Generic.Dictionary<string, int> tombRewardResult = new global::System.Collections.Generic.Dictionary<string, int>();
			int tombRewardIndex = 0;
			// Same walk as materials but only one level deep: {"x": 2, "y": 5} gives two entries,
			// x mapped to 2 and y mapped to 5.
			global::haxe.root.Array tombRewardKeys = global::haxe.root.Reflect.fields(tombRewardSource);
			while (tombRewardIndex < tombRewardKeys.length) {
				string tombRewardKey = global::haxe.lang.Runtime.toString(tombRewardKeys.__get(tombRewardIndex));
				tombRewardIndex++;
				tombRewardResult.Add(tombRewardKey, global::haxe.lang.Runtime.toInt(((global::System.Object) (global::haxe.root.Reflect.field(tombRewardSource, tombRewardKey)) )));
			}
			this._tombReward = tombRewardResult;
		}
		public global::System.Collections.Generic.Dictionary<string, int> tombReward {
			get {
				return  this._get_tombReward();
			}
		}
		public int skillSlots {
			get {
				return  this._get_skillSlots();
			}
		}
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return  this._get_restriction();
			}
		}
		public int realCost {
			get {
				return  this._get_realCost();
			}
		}
		public int maxHeroLevel {
			get {
				return  this._get_maxHeroLevel();
			}
		}
		public int maxExpertiseLevel {
			get {
				return  this._get_maxExpertiseLevel();
			}
		}
		/// <summary>
		/// Returns the live nested dictionary, not a copy.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> materials {
			get {
				return  this._get_materials();
			}
		}
		public int expertisePoints {
			get {
				return  this._get_expertisePoints();
			}
		}
		public int effectRadius {
			get {
				return  this._get_effectRadius();
			}
		}
		public double deathCooldown {
			get {
				return  this._get_deathCooldown();
			}
		}
		public int bucksCost {
			get {
				return  this._get_bucksCost();
			}
		}
		protected int _get_bucksCost() {
			return  this._bucksCost;
		}
		protected double _get_deathCooldown() {
			return  this._deathCooldown;
		}
		protected int _get_effectRadius() {
			return  this._effectRadius;
		}
		protected int _get_expertisePoints() {
			return  this._expertisePoints;
		}
		protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> _get_materials() {
			return  this._materials;
		}
		protected int _get_maxExpertiseLevel() {
			return  this._maxExpertiseLevel;
		}
		protected int _get_maxHeroLevel() {
			return  this._maxHeroLevel;
		}
		protected int _get_realCost() {
			return  this._realCost;
		}
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return  this._restriction;
		}
		protected int _get_skillSlots() {
			return  this._skillSlots;
		}
		protected global::System.Collections.Generic.Dictionary<string, int> _get_tombReward() {
			return  this._tombReward;
		}
	}
}
