/*
 * Reads one consumable entry of a battle reward from a raw object: an id, a count and an integer
 * random value. All three fields are optional and non-nullable, so a missing count or random reads
 * as 0, and a missing id reads as null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A consumable at stake: its id, count and the chance in percent that a won battle gives it.
	/// </summary>
	public class BattleRewardAtStake_consumables_element
	{
		public BattleRewardAtStake_consumables_element(object value)
		{
			// A missing id leaves the field null.
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			// count is a plain int, so an absent field is indistinguishable from an explicit 0.
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
			
			// random is converted with toInt, which may drop a fractional part of the raw value.
			if (global::haxe.root.Reflect.hasField(value, "random"))
			{
				this._random = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "random", 932127235, true));
			}
			
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
		public int random { get { return this._get_random(); } }
		protected int _get_random() { return this._random; }
		
		protected string _id;
		protected int _count;
		protected int _random;
	}
}
