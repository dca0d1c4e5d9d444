/*
 * Purchase bucks exit event carrying the window, offer and algorithm names under snake_case JSON
 * keys.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.PurchaseBucksExit)]
	public class PurchaseBucksExitEvent : TrackEventRequest
	{
		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }

		[JsonName("algorithm_name")]
		public string AlgorithmName { get; set; }
	}
}
