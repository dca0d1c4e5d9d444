/*
 * Reads the cost of one more headhunting base as a map from string keys to int amounts.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// What one more headhunting base costs.
	/// </summary>
	public class ClanHeadhuntingBaseCost
	{
		public ClanHeadhuntingBaseCost(object value)
		{
			// cost is read with no hasField check, so the source object has to carry it; each
			// value is converted with toInt and each key kept unchanged.
			this._cost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
		}
		
		public global::System.Collections.Generic.Dictionary<string, int> cost { get { return this._get_cost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() { return this._cost; }
		
		protected global::System.Collections.Generic.Dictionary<string, int> _cost;
	}
}
