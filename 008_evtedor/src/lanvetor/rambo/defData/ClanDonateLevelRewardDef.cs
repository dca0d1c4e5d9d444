/*
 * Reads one donation reward as an integer count and a type object. The nested type is parsed by
 * ClanDonateLevelRewardDef_type, which keeps whichever of its optional ids are present.
 */
namespace lanvetor.rambo.defData
{
	public class ClanDonateLevelRewardDef
	{
		public int count
		{
			get
			{
				return _get_count();
			}
		}
		public lanvetor.rambo.defData.ClanDonateLevelRewardDef_type type
		{
			get
			{
				return _get_type();
			}
		}
		public ClanDonateLevelRewardDef(object value)
		{
			// The cast truncates toward zero.
			_count = ((int)(haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)));
			_type = new lanvetor.rambo.defData.ClanDonateLevelRewardDef_type(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		protected int _count;
		protected int _get_count()
		{
			return this._count;
		}
		protected lanvetor.rambo.defData.ClanDonateLevelRewardDef_type _type;
		protected lanvetor.rambo.defData.ClanDonateLevelRewardDef_type _get_type()
		{
			return this._type;
		}
	}
}
