using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A global map cell of an npc chain's hero.
	/// </summary>
	public class NpcChainMapHeroCell : global::lanvetor.rambo.gameData.GlobalMapCell
	{
		public NpcChainMapHeroCell(object value) : base(value)
		{
		}
		
	}
}
