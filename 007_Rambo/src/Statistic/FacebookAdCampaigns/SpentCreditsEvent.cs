/*
 * Logs the Facebook spent-credits app event with the given count as its value.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using System.Collections.Generic;
	using Facebook.Unity;
	using Elravan.Log;

	internal static class SpentCreditsEvent
	{
		public static void Send(int realCount)
		{
			var parameters = GetParameters();
			Tracer.Log("Send SpentCredits event");
			// Both content id and content type are set to real.
			FB.LogAppEvent("fb_mobile_spent_credits", realCount, parameters);
		}

		static Dictionary<string, object> GetParameters() => new Dictionary<string, object>
		{
			{"fb_content_id", "real"},
			{"fb_content_type", "real"}
		};
	}
}
