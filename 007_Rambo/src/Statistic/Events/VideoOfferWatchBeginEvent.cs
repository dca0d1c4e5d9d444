/*
 * Statistics event for the start of a video offer watch, carrying the provider, content id and
 * placement under JsonFx names.
 */
namespace Rambo.Statistic.Events
{
	using System.Collections.Generic;
	using DeltaDNA;
	using JsonFx.Json;
	using Rambo.SharedLogic;

	[StatisticsEventType(StatisticsEventType.VideoOfferWatchBegin)]
	public class VideoOfferWatchBeginEvent : TrackEventRequest
	{
		[JsonName("ad_provider")]
		public string AdProvider { get; set; }

		[JsonName("content_id")]
		public string ContentId { get; set; }

		[JsonName("placement_type")]
		public string PlacementType { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			// For DeltaDNA the provider is added directly as videoAdProvider, in addition to the
			// name set passed to AddAllParameters.
			gameEvent.AddParam("videoAdProvider", AdProvider);
			AddAllParameters(gameEvent, new HashSet<string>
			{
				"adprovider",
			});
		}
	}
}
