/*
 * Extends a map item level with a damage value and a build cost table, both read from the same
 * config object. Each field is copied only when present, so damage defaults to 0 and buildCost to
 * null when absent. DataConvert.dictionary keeps the keys as given and runs each value through
 * toInt, so a cost of 120 is stored as 120.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A level of a mine: the damage it does and what building one costs at this research level.
	/// </summary>
	public class MineLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef
	{
		public MineLevelDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				this._damage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildCost"))
			{
				this._buildCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "buildCost", 1644229787, true), (k) => k, (x) => global::haxe.lang.Runtime.toInt(x));
			}
		}
		
		public int damage { get { return this._get_damage(); } }
		protected int _get_damage() { return this._damage; }
		
		public global::System.Collections.Generic.Dictionary<string, int> buildCost { get { return this._get_buildCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_buildCost() { return this._buildCost; }
		
		protected int _damage;
		protected global::System.Collections.Generic.Dictionary<string, int> _buildCost;
	}
}
