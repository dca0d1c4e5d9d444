/*
 * Statistics event for a cancelled video offer watch, carrying the provider, content id and
 * placement under JsonFx names, with no DeltaDNA override.
 */
namespace Rambo.Statistic.Events
{
	using JsonFx.Json;

	[StatisticsEventType(StatisticsEventType.VideoOfferWatchCancel)]
	public class VideoOfferWatchCancelEvent : TrackEventRequest
	{
		[JsonName("ad_provider")]
		public string AdProvider { get; set; }

		[JsonName("content_id")]
		public string ContentId { get; set; }

		[JsonName("placement_type")]
		public string PlacementType { get; set; }
	}
}
