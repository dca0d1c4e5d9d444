/*
 * Builds an invite-reward chest record from a dynamic object, copying its id as a string only when
 * the key is present; otherwise id stays null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A chest given as an invite reward.
	/// </summary>
	public class ChestInviteRewardDef
	{
		public ChestInviteRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
		}
		
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		protected string _id;
	}
}
