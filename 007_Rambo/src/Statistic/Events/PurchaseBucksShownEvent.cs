/*
 * Purchase bucks shown event with the same window, offer and algorithm fields and keys as
 * PurchaseBucksExitEvent.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.PurchaseBucksShown)]
	public class PurchaseBucksShownEvent : TrackEventRequest
	{
		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }

		[JsonName("algorithm_name")]
		public string AlgorithmName { get; set; }
	}
}
