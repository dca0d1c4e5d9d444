/*
 * Reads one level of a unit from a loosely typed object: combat stats, training time and cost,
 * upgrade data, and lists of ability effects. Plain ints and doubles fall back to zero when their
 * key is absent. The optional heal values, the cost map, the nested UpgradeDef and SpawnUnitsDef,
 * and the lists fall back to null. UnitDef builds one of these per entry in its levels list, and
 * UnitMutatorLevelDef mirrors four of these stats as nullable values.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One level of a unit: its stats, training time and cost, and the upgrade to the next
	/// level.
	/// </summary>
	public class UnitLevelDef
	{
		public UnitLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "health"))
			{
				// health and damage are non-nullable, so a level without them reports 0 rather
				// than null.
				this._health = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				this._damage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heal"))
			{
				// heal, hitHeal and explodeDamage are compared with null before toInt. A key
				// present with a null value therefore keeps the field null instead of passing null
				// to toInt.
				this._heal = ( (global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hitHeal"))
			{
				this._hitHeal = ( (global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "explodeDamage"))
			{
				this._explodeDamage = ( (global::haxe.lang.Runtime.getField(value, "explodeDamage", 1614307120, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "explodeDamage", 1614307120, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "trainDuration"))
			{
				this._trainDuration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "trainDuration", 658794300, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buyCost"))
			{
				// The source key is buyCost, but the value lands in _cost and is exposed as cost,
				// so raw data and this class use different names. Resource keys are kept as given,
				// and amounts go through toInt.
				this._cost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "upgrade"))
			{
				// The nested upgrade value becomes an UpgradeDef, whose constructor reads cost and
				// duration without any presence check.
				this._upgrade = new global::lanvetor.rambo.defData.UpgradeDef(global::haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "upgradeExp"))
			{
				// upgradeExp is a plain int, unlike the nullable exp inside UpgradeDef, so a
				// missing upgradeExp reads as 0.
				this._upgradeExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "upgradeExp", 1395186017, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilityEffects"))
			{
				this._abilityEffects = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "abilityEffects", 1159304248, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "spawnUnits"))
			{
				// Here spawnUnits becomes a SpawnUnitsDef, while UnitDef reads the same key name
				// as a string-to-int dictionary.
				this._spawnUnits = new global::lanvetor.rambo.defData.SpawnUnitsDef(global::haxe.lang.Runtime.getField(value, "spawnUnits", 1627374900, true));
			}
			
		}
		
		public int health { get { return this._get_health(); } }
		protected int _get_health() { return this._health; }
		
		public int damage { get { return this._get_damage(); } }
		protected int _get_damage() { return this._damage; }
		
		public int? heal { get { return this._get_heal(); } }
		protected int? _get_heal() { return this._heal; }
		
		public int? hitHeal { get { return this._get_hitHeal(); } }
		protected int? _get_hitHeal() { return this._hitHeal; }
		
		public int? explodeDamage { get { return this._get_explodeDamage(); } }
		protected int? _get_explodeDamage() { return this._explodeDamage; }
		
		public double trainDuration { get { return this._get_trainDuration(); } }
		protected double _get_trainDuration() { return this._trainDuration; }
		
		public global::System.Collections.Generic.Dictionary<string, int> cost { get { return this._get_cost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() { return this._cost; }
		
		public global::lanvetor.rambo.defData.UpgradeDef upgrade { get { return this._get_upgrade(); } }
		protected global::lanvetor.rambo.defData.UpgradeDef _get_upgrade() { return this._upgrade; }
		
		public int upgradeExp { get { return this._get_upgradeExp(); } }
		protected int _get_upgradeExp() { return this._upgradeExp; }
		
		public string[] abilityEffects { get { return this._get_abilityEffects(); } }
		protected string[] _get_abilityEffects() { return this._abilityEffects; }
		
		public global::lanvetor.rambo.defData.SpawnUnitsDef spawnUnits { get { return this._get_spawnUnits(); } }
		protected global::lanvetor.rambo.defData.SpawnUnitsDef _get_spawnUnits() { return this._spawnUnits; }
		
		protected int _health;
		protected int _damage;
		protected int? _heal;
		protected int? _hitHeal;
		protected int? _explodeDamage;
		protected double _trainDuration;
		protected global::System.Collections.Generic.Dictionary<string, int> _cost;
		protected global::lanvetor.rambo.defData.UpgradeDef _upgrade;
		protected int _upgradeExp;
		protected string[] _abilityEffects;
		protected global::lanvetor.rambo.defData.SpawnUnitsDef _spawnUnits;
	}
}
