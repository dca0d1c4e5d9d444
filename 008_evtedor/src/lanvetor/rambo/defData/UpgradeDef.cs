/*
 * Reads one upgrade step from a loosely typed object: a resource cost map, a duration, optional
 * experience and optional restrictions. Cost and duration are read with no presence check. exp and
 * restriction are read only when their keys exist and otherwise stay null. UnitLevelDef builds one
 * of these from its upgrade key.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The cost and duration of one upgrade, and what must hold before it starts.
	/// </summary>
	public class UpgradeDef
	{
		public UpgradeDef(object value)
		{
			this._cost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				// exp is nullable, so a missing or null key gives null rather than zero.
				this._exp = ( (global::haxe.lang.Runtime.getField(value, "exp", 5049501, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, int> cost { get { return this._get_cost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() { return this._cost; }
		
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		public int? exp { get { return this._get_exp(); } }
		protected int? _get_exp() { return this._exp; }
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		protected global::System.Collections.Generic.Dictionary<string, int> _cost;
		protected double _duration;
		protected int? _exp;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	}
}
