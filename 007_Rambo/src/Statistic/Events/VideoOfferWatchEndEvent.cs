/*
 * Statistics event for a finished video offer watch, carrying the provider, content id and
 * placement under JsonFx names.
 */
namespace Rambo.Statistic.Events
{
	using System.Collections.Generic;
	using DeltaDNA;
	using JsonFx.Json;
	using Rambo.SharedLogic;

	[StatisticsEventType(StatisticsEventType.VideoOfferWatchEnd)]
	public class VideoOfferWatchEndEvent : TrackEventRequest
	{
		[JsonName("ad_provider")]
		public string AdProvider { get; set; }

		[JsonName("content_id")]
		public string ContentId { get; set; }

		[JsonName("placement_type")]
		public string PlacementType { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			// The provider goes to DeltaDNA as videoAdProvider, along with the revenue and
			// adprovider name set.
			gameEvent.AddParam("videoAdProvider", AdProvider);
			AddAllParameters(gameEvent, new HashSet<string> {"revenue", "adprovider"});
		}
	}
}
