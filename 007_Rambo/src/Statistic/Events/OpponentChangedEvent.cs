/*
 * Statistics event for an opponent change, recording base levels before and after, the attempt
 * number and the reroll object.
 */
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.OpponentChanged)]
	public class OpponentChangedEvent : TrackEventRequest
	{
        [JsonName("base_level")]
        public int BaseLevel { get; set; }
		[JsonName("attempt_num")]
		public int AttemptNum { get; set; }
		[JsonName("new_base_level")]
        public int NewBaseLevel { get; set; }
        [JsonName("reroll_object")]
        public string RerollObject { get; set; }
	}
}
