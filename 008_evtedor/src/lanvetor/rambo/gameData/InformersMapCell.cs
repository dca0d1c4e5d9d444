using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The global map cell of the informers' base.
	/// </summary>
	public class InformersMapCell : global::lanvetor.rambo.gameData.GlobalMapCell
	{
		public InformersMapCell(object value) : base(value)
		{
		}
		
	}
}
