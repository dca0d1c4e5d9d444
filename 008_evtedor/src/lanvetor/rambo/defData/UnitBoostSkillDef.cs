/*
 * Reads a unit-boost skill definition from a loosely typed object, copying each of twelve optional
 * keys into a protected field and exposing it through a read-only property. Every key is guarded
 * by a presence check. A source that omits a key therefore leaves the reference or nullable field
 * null, not a default such as false or zero. Nothing changes after construction, and subclasses
 * reach the same values through the protected _get_ methods.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero skill that boosts units: which units, which stat, and the multipliers.
	/// </summary>
	public class UnitBoostSkillDef
	{
		public UnitBoostSkillDef(object value)
		{
			// The string keys defId, unitId, actionId, stat and abil all go through toString. When
			// a key is missing its field stays null, so callers have to treat null as not set.
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unitId"))
			{
				this._unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitId", 1670689663, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "actionId"))
			{
				this._actionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "actionId", 1628788017, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "stat"))
			{
				this._stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abil"))
			{
				this._abil = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abil", 1080584964, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "global"))
			{
				// Booleans keep three states: an absent or null key gives null, and otherwise
				// toBool decides. A caller can therefore tell a key set to false from one left
				// out. For example, a source with global set to false yields false, while one
				// without global yields null.
				this._global = ( (global::haxe.lang.Runtime.getField(value, "global", 665989475, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "global", 665989475, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "applyToHeroes"))
			{
				this._applyToHeroes = ( (global::haxe.lang.Runtime.getField(value, "applyToHeroes", 1874397777, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "applyToHeroes", 1874397777, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "affectTemporary"))
			{
				this._affectTemporary = ( (global::haxe.lang.Runtime.getField(value, "affectTemporary", 825816508, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "affectTemporary", 825816508, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "applyOrder"))
			{
				// applyOrder becomes an int through toInt, but when absent the property is null,
				// so any ordering by it needs a rule for null entries.
				this._applyOrder = ( (global::haxe.lang.Runtime.getField(value, "applyOrder", 1618111552, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "applyOrder", 1618111552, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "range"))
			{
				// range is read the same way as a double, so a source with range set to null and
				// one without range both give null.
				this._range = ( (global::haxe.lang.Runtime.getField(value, "range", 1679795645, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "range", 1679795645, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "slotLevelMultipliers"))
			{
				this._slotLevelMultipliers = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "slotLevelMultipliers", 815327436, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "fuseMultiplier"))
			{
				this._fuseMultiplier = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "fuseMultiplier", 1251020418, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public string unitId { get { return this._get_unitId(); } }
		protected string _get_unitId() { return this._unitId; }
		
		public string actionId { get { return this._get_actionId(); } }
		protected string _get_actionId() { return this._actionId; }
		
		public string stat { get { return this._get_stat(); } }
		protected string _get_stat() { return this._stat; }
		
		public string abil { get { return this._get_abil(); } }
		protected string _get_abil() { return this._abil; }
		
		/// <summary>
		/// The property can be named global because that word only acts as the namespace alias when
		/// it is followed by a double colon.
		/// </summary>
		public bool? global { get { return this._get_global(); } }
		protected bool? _get_global() { return this._global; }
		
		public bool? applyToHeroes { get { return this._get_applyToHeroes(); } }
		protected bool? _get_applyToHeroes() { return this._applyToHeroes; }
		
		public bool? affectTemporary { get { return this._get_affectTemporary(); } }
		protected bool? _get_affectTemporary() { return this._affectTemporary; }
		
		public int? applyOrder { get { return this._get_applyOrder(); } }
		protected int? _get_applyOrder() { return this._applyOrder; }
		
		public double? range { get { return this._get_range(); } }
		protected double? _get_range() { return this._range; }
		
		public double[] slotLevelMultipliers { get { return this._get_slotLevelMultipliers(); } }
		protected double[] _get_slotLevelMultipliers() { return this._slotLevelMultipliers; }
		
		public double[] fuseMultiplier { get { return this._get_fuseMultiplier(); } }
		protected double[] _get_fuseMultiplier() { return this._fuseMultiplier; }
		
		protected string _defId;
		protected string _unitId;
		protected string _actionId;
		protected string _stat;
		protected string _abil;
		protected bool? _global;
		protected bool? _applyToHeroes;
		protected bool? _affectTemporary;
		protected int? _applyOrder;
		protected double? _range;
		protected double[] _slotLevelMultipliers;
		protected double[] _fuseMultiplier;
	}
}
