/*
 * Statistics event for a medal reveal; each property is serialized under the JSON name in its
 * attribute.
 */
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.MedalReveal)]
	public class MedalRevealEvent : TrackEventRequest
	{
		[JsonName("medal_name")]
		public string DefId { get; set; }
		[JsonName("if_hero_max")]
		public bool FromHero { get; set; }
		[JsonName("medal_amt")]
        public int Count { get; set; }
        [JsonName("source_type")]
        public string SourceId { get; set; }
	}
}
