using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The headquarters of a clan base: a headquarters with the same levels.
	/// </summary>
	public class ClanHeadquartersDef : global::lanvetor.rambo.defData.HeadquartersDef
	{
		public ClanHeadquartersDef(object value) : base(value)
		{
		}
	}
}
