/*
 * Reads a unit perk from a loosely typed object: a stat name, a list of unit ids and a single unit
 * id, each kept only when its key is present. The list and the single id are separate fields, so a
 * source may give either, both or neither, and any absent one stays null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A perk for units.
	/// </summary>
	public class UnitPerkDef
	{
		public UnitPerkDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "stat"))
			{
				this._stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "units"))
			{
				// units and unit are read independently, and nothing merges the single unit into
				// the list.
				this._units = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "units", 652700015, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unit"))
			{
				this._unit = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
			}
			
		}
		
		public string stat { get { return this._get_stat(); } }
		protected string _get_stat() { return this._stat; }
		
		public string[] units { get { return this._get_units(); } }
		protected string[] _get_units() { return this._units; }
		
		public string unit { get { return this._get_unit(); } }
		protected string _get_unit() { return this._unit; }
		
		protected string _stat;
		protected string[] _units;
		protected string _unit;
	}
}
