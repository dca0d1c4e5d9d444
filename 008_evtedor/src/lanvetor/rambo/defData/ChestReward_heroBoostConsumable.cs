/*
 * Reads a consumable reward's definition id and count from a dynamic object, converting count to
 * int; fields absent from the source keep their defaults.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A consumable a chest gives, and how many.
	/// </summary>
	public class ChestReward_heroBoostConsumable
	{
		public ChestReward_heroBoostConsumable(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			// With no count key, count reads as 0, the same as an explicit zero in the data.
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
			
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
		protected string _defId;
		protected int _count;
	}
}
