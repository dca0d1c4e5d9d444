using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One reward a chest can give, with its weight.
	/// </summary>
	public class ChestReward
	{
		public ChestReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				this._amount = ( (global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "weight"))
			{
				this._weight = ( (global::haxe.lang.Runtime.getField(value, "weight", 27685240, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "weight", 27685240, true))) );
			}
			
		}
		
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public int? amount { get { return this._get_amount(); } }
		protected int? _get_amount() { return this._amount; }
		
		public double? weight { get { return this._get_weight(); } }
		protected double? _get_weight() { return this._weight; }
		
		protected string _type;
		protected string _id;
		protected int? _amount;
		protected double? _weight;
	}
}
