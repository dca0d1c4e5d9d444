/*
 * Reads up to two optional string ids from a raw reward type, chestId and heroBoostConsumable,
 * each only when the raw object has that field.
 */
namespace lanvetor.rambo.defData
{
	public class ClanDonateLevelRewardDef_type
	{
		public string chestId
		{
			get
			{
				return _get_chestId();
			}
		}
		public string heroBoostConsumable
		{
			get
			{
				return _get_heroBoostConsumable();
			}
		}
		public ClanDonateLevelRewardDef_type(object value)
		{
			// Each field is checked on its own, so both, one or neither may be set; an absent one
			// leaves its property null.
			if (haxe.root.Reflect.hasField(value, "chestId"))
			{
				_chestId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
			}
			if (haxe.root.Reflect.hasField(value, "heroBoostConsumable"))
			{
				_heroBoostConsumable = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
			}
		}
		protected string _chestId;
		protected string _get_chestId()
		{
			return this._chestId;
		}
		protected string _heroBoostConsumable;
		protected string _get_heroBoostConsumable()
		{
			return this._heroBoostConsumable;
		}
	}
}
