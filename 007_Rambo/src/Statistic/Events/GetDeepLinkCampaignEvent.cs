/*
 * Records a deep-link campaign: the link URL, the campaign and the device id, plus a Remerge
 * campaign, publisher and creative, each under its JsonName key.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.GetDeepLinkCampaign)]
    class GetDeepLinkCampaignEvent : TrackEventRequest
    {
        [JsonName("dp_url")]
        public string DPUrl { get; set; }

        [JsonName("dp_campagin")]
        public string DPCampaign { get; set; }

        [JsonName("device_id")]
        public string DeviceId { get; set; }

		[JsonName("remerge_campaign")]
		public string RemergeCampaign { get; set; }
		
		/// <summary>
		/// Publisher and creative are sent under the plain keys publisher and creative, without a
		/// remerge prefix.
		/// </summary>
		[JsonName("publisher")]
		public string RemergePublisher { get; set; }
		
		[JsonName("creative")]
		public string RemergeCreative { get; set; }
    }
}
