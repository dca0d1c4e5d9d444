/*
 * Logs the Facebook level-achieved app event for a level, tracing the send first.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using System.Collections.Generic;
	using Facebook.Unity;
	using Elravan.Log;

	internal static class AchievedLevelEvent
	{
		public static void Send(int level)
		{
			var parameters = GetParameters(level);
			Tracer.Log("Send AchievedLevel event");
			FB.LogAppEvent("fb_mobile_level_achieved", parameters: parameters);
		}

		/// <summary>
		/// The level is reported one higher and as text: level 4 is sent as "5".
		/// </summary>
		static Dictionary<string, object> GetParameters(int level) => new Dictionary<string, object>
		{
			{"fb_level", (level + 1).ToString()}
		};
	}
}
