using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The discount of one chest in a chest sale.
	/// </summary>
	public class ChestSaleDef
	{
		public ChestSaleDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				this._discount = ( (global::haxe.lang.Runtime.getField(value, "discount", 728763585, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "discount", 728763585, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "price"))
			{
				this._price = ( (global::haxe.lang.Runtime.getField(value, "price", 1217089161, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "price", 1217089161, true))) );
			}
			
		}
		
		public double? discount { get { return this._get_discount(); } }
		protected double? _get_discount() { return this._discount; }
		
		public int? price { get { return this._get_price(); } }
		protected int? _get_price() { return this._price; }
		
		protected double? _discount;
		protected int? _price;
	}
}
