/*
 * Logs the Facebook initiated-checkout app event with a value of 1 and fixed parameters: one item,
 * no payment info, USD currency, and an empty content id and type.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using System.Collections.Generic;
	using Facebook.Unity;
	using Elravan.Log;

	internal static class FakeInitiateCheckoutEvent
	{
		public static void Send()
		{
			var parameters = GetParameters();
			Tracer.Log("Send InitiatedCheckout event");
			FB.LogAppEvent("fb_mobile_initiated_checkout", 1f, parameters);
		}

		static Dictionary<string, object> GetParameters() => new Dictionary<string, object>
		{
			{"fb_content_id", string.Empty},
			{"fb_content_type", string.Empty},
			{"fb_num_items", 1},
			{"fb_payment_info_available", 0},
			{"fb_currency", "USD"},
		};
	}
}
