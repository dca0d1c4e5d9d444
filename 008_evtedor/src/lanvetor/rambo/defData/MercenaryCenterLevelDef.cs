using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A level of the mercenary center, with no fields beyond the base level.
	/// </summary>
	public class MercenaryCenterLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef
	{
		public MercenaryCenterLevelDef(object value) : base(value)
		{
		}
	}
}
