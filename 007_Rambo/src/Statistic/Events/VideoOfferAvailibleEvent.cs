/*
 * Carries a video offer's provider, content and placement, adding the provider to a DeltaDNA event
 * under its own name before the remaining parameters.
 */
using System.Collections.Generic;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.VideoOfferAvailible)]
    public class VideoOfferAvailibleEvent : TrackEventRequest
    {
        public VideoOfferAvailibleEvent() {}

        [JsonName("ad_provider")]
        public string AdProvider { get; set; }

        [JsonName("content_id")]
        public string ContentId { get; set; }

        [JsonName("placement_type")]
        public string PlacementType { get; set; }

        public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
        {
            gameEvent.AddParam("videoAdProvider", AdProvider);

            // The provider is already added under videoAdProvider; its lowercase key goes in the
            // set handed to AddAllParameters together with the event.
            var usedKeysOnEvent = new HashSet<string>() {"adprovider"};
            AddAllParameters(gameEvent, usedKeysOnEvent);
        }
    }
}
