/*
 * Holds one weighted group of a reward pack, read from a loosely typed object at construction and
 * exposed read-only afterwards.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One group of an increased reward pack.
	/// </summary>
	public class RewardPackGroupDef
	{
		public RewardPackGroupDef(object value)
		{
			// The id is read with no presence check, unlike weight, which stays null when its key
			// is absent or null.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			if (global::haxe.root.Reflect.hasField(value, "weight"))
			{
				this._weight = ( (global::haxe.lang.Runtime.getField(value, "weight", 27685240, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "weight", 27685240, true))) );
			}
			
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public double? weight { get { return this._get_weight(); } }
		protected double? _get_weight() { return this._weight; }
		
		protected string _id;
		protected double? _weight;
	}
}
