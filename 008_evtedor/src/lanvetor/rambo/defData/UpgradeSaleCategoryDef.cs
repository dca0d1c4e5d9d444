/*
 * Reads one category of an upgrade sale from a loosely typed object: an id, an optional discount,
 * and the list of item ids it covers. Every key is optional, so a category may come out with a
 * null id, a null discount or a null item list.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One category of an upgrade sale: its discount and the upgrades it covers.
	/// </summary>
	public class UpgradeSaleCategoryDef
	{
		public UpgradeSaleCategoryDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				// discount stays null when absent or null, so a caller applying it needs a rule
				// for null rather than reading it as zero.
				this._discount = ( (global::haxe.lang.Runtime.getField(value, "discount", 728763585, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "discount", 728763585, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "items"))
			{
				this._items = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "items", 1108126720, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public double? discount { get { return this._get_discount(); } }
		protected double? _get_discount() { return this._discount; }
		
		public string[] items { get { return this._get_items(); } }
		protected string[] _get_items() { return this._items; }
		
		protected string _id;
		protected double? _discount;
		protected string[] _items;
	}
}
