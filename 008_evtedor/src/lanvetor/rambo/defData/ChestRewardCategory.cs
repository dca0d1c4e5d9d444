using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One category of a chest's rewards: its weight and the rewards it draws from.
	/// </summary>
	public class ChestRewardCategory
	{
		public ChestRewardCategory(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "weight"))
			{
				this._weight = ( (global::haxe.lang.Runtime.getField(value, "weight", 27685240, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "weight", 27685240, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewards"))
			{
				this._rewards = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ChestReward>(global::haxe.lang.Runtime.getField(value, "rewards", 733865508, true), (v) => new global::lanvetor.rambo.defData.ChestReward(v));
			}
			
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public double? weight { get { return this._get_weight(); } }
		protected double? _get_weight() { return this._weight; }
		
		public global::lanvetor.rambo.defData.ChestReward[] rewards { get { return this._get_rewards(); } }
		protected global::lanvetor.rambo.defData.ChestReward[] _get_rewards() { return this._rewards; }
		
		protected string _id;
		protected double? _weight;
		protected global::lanvetor.rambo.defData.ChestReward[] _rewards;
	}
}
