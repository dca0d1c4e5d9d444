/*
 * Describes one reward category of a chest: an optional weight, the reward it gives, an optional
 * display order and an optional time window. Each field is read only when the source object has
 * its key. weight and uiOrder are nullable, so both a missing key and a null value give null
 * instead of zero.
 */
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
			if (global::haxe.root.Reflect.hasField(value, "weight"))
			{
				// The field is read twice, once to test for null and once to convert, so a null
				// weight stays null instead of becoming 0.0.
				this._weight = ( (global::haxe.lang.Runtime.getField(value, "weight", 27685240, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "weight", 27685240, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = new global::lanvetor.rambo.defData.ChestReward(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "uiOrder"))
			{
				// Same null-preserving read as weight, with an integer conversion.
				this._uiOrder = ( (global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true))) );
			}
			
			// limited is null unless the key exists; a category defined without a time window
			// therefore has no limited object at all.
			if (global::haxe.root.Reflect.hasField(value, "limited"))
			{
				this._limited = new global::lanvetor.rambo.defData.ChestRewardCategory_limited(global::haxe.lang.Runtime.getField(value, "limited", 250870874, true));
			}
			
		}
		
		public double? weight { get { return this._get_weight(); } }
		protected double? _get_weight() { return this._weight; }
		
		public global::lanvetor.rambo.defData.ChestReward reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.ChestReward _get_reward() { return this._reward; }
		
		public int? uiOrder { get { return this._get_uiOrder(); } }
		protected int? _get_uiOrder() { return this._uiOrder; }
		
		public global::lanvetor.rambo.defData.ChestRewardCategory_limited limited { get { return this._get_limited(); } }
		protected global::lanvetor.rambo.defData.ChestRewardCategory_limited _get_limited() { return this._limited; }
		
		protected double? _weight;
		protected global::lanvetor.rambo.defData.ChestReward _reward;
		protected int? _uiOrder;
		protected global::lanvetor.rambo.defData.ChestRewardCategory_limited _limited;
	}
}
