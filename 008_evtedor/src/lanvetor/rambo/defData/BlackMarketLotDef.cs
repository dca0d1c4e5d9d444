/*
 * Wraps a black market lot whose only field, id, is a nested BlackMarketLotDef_id object built
 * from the raw value.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A lot of the black market: what it sells.
	/// </summary>
	public class BlackMarketLotDef
	{
		public BlackMarketLotDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				// The nested constructor receives the raw field object; when id is absent the
				// property stays null.
				this._id = new global::lanvetor.rambo.defData.BlackMarketLotDef_id(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
		}
		
		public global::lanvetor.rambo.defData.BlackMarketLotDef_id id { get { return this._get_id(); } }
		protected global::lanvetor.rambo.defData.BlackMarketLotDef_id _get_id() { return this._id; }
		
		protected global::lanvetor.rambo.defData.BlackMarketLotDef_id _id;
	}
}
