using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One level of a unit.
	/// </summary>
	public class UnitLevelDef
	{
		public UnitLevelDef(object value)
		{
		}
		
	}
}
