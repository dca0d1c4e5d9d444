/*
 * Reads a hero boost consumable reward from a dynamic offer object. The value goes first to the
 * base constructor, then a required id string and a count are read without presence checks.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero boost consumable an offer gives.
	/// </summary>
	public class HeroBoostConsumableOfferRewardDef : global::lanvetor.rambo.defData.CommonOfferRewardDef
	{
		public HeroBoostConsumableOfferRewardDef(object value) : base(value)
		{
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			// The numeric read is cast to int, so a fractional count such as 2.7 is stored as 2.
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
		protected string _id;
		protected int _count;
	}
}
