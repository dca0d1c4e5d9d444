using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A global map cell of an npc chain.
	/// </summary>
	public class NpcChainMapCell : global::lanvetor.rambo.gameData.GlobalMapCell
	{
		public NpcChainMapCell(object value) : base(value)
		{
		}
		
	}
}
