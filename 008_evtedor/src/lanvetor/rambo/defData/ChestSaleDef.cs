/*
 * Describes one chest in a sale: an optional discount and price, a buy cost, a pack size and a
 * pack cost. Every field is read only when its key is present. discount and price are nullable, so
 * a null in the data stays null, while packAmount falls back to 0 when absent. Both cost maps are
 * built by DataConvert.dictionary, with keys kept as strings and values converted to int.
 */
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
			
			if (global::haxe.root.Reflect.hasField(value, "buyCost"))
			{
				// The key selector returns each key unchanged and the value selector converts each
				// entry with toInt; when buyCost is absent the map stays null, not empty.
				this._buyCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "packAmount"))
			{
				this._packAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "packAmount", 396330385, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "packCost"))
			{
				// Built the same way as buyCost; a missing packCost also leaves null.
				this._packCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "packCost", 629580230, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
		}
		
		public double? discount { get { return this._get_discount(); } }
		protected double? _get_discount() { return this._discount; }
		
		public int? price { get { return this._get_price(); } }
		protected int? _get_price() { return this._price; }
		
		public global::System.Collections.Generic.Dictionary<string, int> buyCost { get { return this._get_buyCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_buyCost() { return this._buyCost; }
		
		public int packAmount { get { return this._get_packAmount(); } }
		protected int _get_packAmount() { return this._packAmount; }
		
		public global::System.Collections.Generic.Dictionary<string, int> packCost { get { return this._get_packCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_packCost() { return this._packCost; }
		
		protected double? _discount;
		protected int? _price;
		protected global::System.Collections.Generic.Dictionary<string, int> _buyCost;
		protected int _packAmount;
		protected global::System.Collections.Generic.Dictionary<string, int> _packCost;
	}
}
