using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A set of unit stats. The client names the type (SquadsModel) and reads none of its fields.
	/// </summary>
	public class UnitStatSet
	{
		public UnitStatSet(object value)
		{
		}
	}
}
