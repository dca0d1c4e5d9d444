using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A set of hero stats. The client names the type (SquadsModel) and reads none of its fields.
	/// </summary>
	public class HeroStatSet
	{
		public HeroStatSet(object value)
		{
		}
	}
}
