/*
 * Reads a resource reward's type string and integer amount from a dynamic object, copying each
 * only when its key is present.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A resource a chest gives, and how much.
	/// </summary>
	public class ChestReward_resource
	{
		public ChestReward_resource(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			// A missing type leaves null and a missing amount leaves 0. type is kept as a free
			// string; no check against known resource types happens here.
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				this._amount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true));
			}
			
		}
		
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public int amount { get { return this._get_amount(); } }
		protected int _get_amount() { return this._amount; }
		
		protected string _type;
		protected int _amount;
	}
}
