/*
 * Tells whether at least timeToCheck has passed since the player's register date on the shared
 * logic clock; equality counts as passed, so registering at 100 with now 150 and a limit of 50
 * gives true.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using Elravan.SharedLogic;
	using Rambo.SharedLogic;

	public static class TimeSinceRegisterChecker
	{
		public static bool TimeSinceRegisterPassed(
			ISharedLogic logic, double timeToCheck)
		{
			var timePassed = logic.TimeProvider.GetTime() - logic.Data.self.registerDate;
			return timePassed >= timeToCheck;
		}
	}
}
