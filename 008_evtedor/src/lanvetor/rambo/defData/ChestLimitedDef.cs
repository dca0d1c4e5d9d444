/*
 * Builds a limited-chest record from a dynamic object; activityId is copied as a string when the
 * key exists and otherwise stays null, and it cannot change after construction.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The activity a limited chest is sold in.
	/// </summary>
	public class ChestLimitedDef
	{
		public ChestLimitedDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "activityId"))
			{
				this._activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
			}
			
		}
		
		public string activityId { get { return this._get_activityId(); } }
		protected string _get_activityId() { return this._activityId; }
		
		protected string _activityId;
	}
}
