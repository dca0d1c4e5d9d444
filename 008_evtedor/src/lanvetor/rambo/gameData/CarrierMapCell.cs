using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A global map cell of a clan's carrier.
	/// </summary>
	public class CarrierMapCell : global::lanvetor.rambo.gameData.GlobalMapCell
	{
		public CarrierMapCell(object value) : base(value)
		{
		}
		
	}
}
