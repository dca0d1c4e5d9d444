/*
 * Reads a workshop blueprint from a raw object once: the result consumable, a cost map, a
 * required-consumables map, a duration and an optional restriction. Every key is optional; a
 * missing one leaves its field null, or 0 for duration. There are no change events and no
 * Dispatch. The getters return the stored dictionaries themselves, so changes a caller makes to
 * them are seen by every other reader.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A blueprint the workshop crafts: what it makes, its cost, the consumables it takes and how
	/// long it takes.
	/// </summary>
	public class CraftBlueprintDef
	{
		public CraftBlueprintDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resultConsumable"))
			{
				this._resultConsumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "resultConsumable", 1206593504, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "cost"))
			{
				// Keys are kept as given and each amount is converted with Runtime.toInt. A
				// missing cost gives null, not an empty dictionary, so readers must check before
				// iterating. requiredConsumables below follows the same rule.
				this._cost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requiredConsumables"))
			{
				this._requiredConsumables = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "requiredConsumables", 2031107921, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				// Read as a double, so a fractional duration is kept without rounding.
				this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		public string resultConsumable { get { return this._get_resultConsumable(); } }
		protected string _get_resultConsumable() { return this._resultConsumable; }
		
		public global::System.Collections.Generic.Dictionary<string, int> cost { get { return this._get_cost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() { return this._cost; }
		
		public global::System.Collections.Generic.Dictionary<string, int> requiredConsumables { get { return this._get_requiredConsumables(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_requiredConsumables() { return this._requiredConsumables; }
		
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		protected string _resultConsumable;
		protected global::System.Collections.Generic.Dictionary<string, int> _cost;
		protected global::System.Collections.Generic.Dictionary<string, int> _requiredConsumables;
		protected double _duration;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	}
}
