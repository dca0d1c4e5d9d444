using lanvetor.rambo.battleReport;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// Readings of a battle report that several clan war views share.
	/// </summary>
	public static class BattleReportExtensions
	{
		private const string CarrierBattleType = "clanWarBattleCarrier";

		/// <summary>
		/// A clan war battle against the enemy clan's carrier (not against a member's base).
		/// </summary>
		public static bool IsCarrierBattle(this BattleReport battleReport)
		{
			return battleReport.type == CarrierBattleType;
		}
	}
}
