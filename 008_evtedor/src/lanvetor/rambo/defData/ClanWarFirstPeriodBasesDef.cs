/*
 * Parses a three-level structure: a list of district levels, each holding a map from difficulty
 * name to a base count. The top type turns the levels array into element objects, each element
 * turns its difficulties map into difficulty objects, and each difficulty reads numBases. Lookup
 * therefore goes by array index first, then by difficulty name, as in
 * levels[i].difficulties[name].numBases.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The bases of a clan war's first period, by district level, then by difficulty.
	/// </summary>
	public class ClanWarFirstPeriodBasesDef
	{
		public ClanWarFirstPeriodBasesDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				// Each array element is passed to the element constructor in source order, so
				// index i here is the i-th entry of the data; a missing levels key leaves null.
				this._levels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_levels_element>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => new global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_levels_element(v));
			}
			
		}
		
		public global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_levels_element[] levels { get { return this._get_levels(); } }
		protected global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_levels_element[] _get_levels() { return this._levels; }
		
		protected global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_levels_element[] _levels;
	}
	
	/// <summary>
	/// One district level: its difficulties by name.
	/// </summary>
	public class ClanWarFirstPeriodBasesDef_levels_element
	{
		public ClanWarFirstPeriodBasesDef_levels_element(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "difficulties"))
			{
				// Keys pass through unchanged and each value becomes a difficulty object; an
				// element without a difficulties key has a null map.
				this._difficulties = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_difficulty>(global::haxe.lang.Runtime.getField(value, "difficulties", 39765849, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_difficulty(v));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_difficulty> difficulties { get { return this._get_difficulties(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_difficulty> _get_difficulties() { return this._difficulties; }
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef_difficulty> _difficulties;
	}
	
	/// <summary>
	/// A difficulty of a district level: how many bases (rounds) it has.
	/// </summary>
	public class ClanWarFirstPeriodBasesDef_difficulty
	{
		public ClanWarFirstPeriodBasesDef_difficulty(object value)
		{
			// numBases is read with no hasField check, unlike the outer fields, so every
			// difficulty entry needs it; toInt converts its value.
			this._numBases = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "numBases", 1791638300, true));
		}
		
		public int numBases { get { return this._get_numBases(); } }
		protected int _get_numBases() { return this._numBases; }
		
		protected int _numBases;
	}
}
