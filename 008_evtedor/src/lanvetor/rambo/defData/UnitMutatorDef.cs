/*
 * Reads a unit mutation from a loosely typed object: the target unit id, an icon, a list of
 * ability effect names and a list of per-level overrides. Every key is optional and leaves its
 * field null when absent. Each entry of levels is handed to UnitMutatorLevelDef, which keeps only
 * the stats it finds.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A mutation of a unit: the unit, its icon, the ability effects it gives and its levels.
	/// </summary>
	public class UnitMutatorDef
	{
		public UnitMutatorDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "unitId"))
			{
				this._unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitId", 1670689663, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilityEffects"))
			{
				// Ability effects are converted element by element with toString, the same way
				// UnitLevelDef reads its own abilityEffects, so both hold plain string arrays.
				this._abilityEffects = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "abilityEffects", 1159304248, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				// An absent levels key leaves this array null, not empty, so a caller looping over
				// levels has to check for null first.
				this._levels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.UnitMutatorLevelDef>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => new global::lanvetor.rambo.defData.UnitMutatorLevelDef(v));
			}
			
		}
		
		public string unitId { get { return this._get_unitId(); } }
		protected string _get_unitId() { return this._unitId; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string[] abilityEffects { get { return this._get_abilityEffects(); } }
		protected string[] _get_abilityEffects() { return this._abilityEffects; }
		
		public global::lanvetor.rambo.defData.UnitMutatorLevelDef[] levels { get { return this._get_levels(); } }
		protected global::lanvetor.rambo.defData.UnitMutatorLevelDef[] _get_levels() { return this._levels; }
		
		protected string _unitId;
		protected string _icon;
		protected string[] _abilityEffects;
		protected global::lanvetor.rambo.defData.UnitMutatorLevelDef[] _levels;
	}
}
