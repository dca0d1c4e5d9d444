/*
 * Records reaching a clan donate level. The new level goes out under new_level, while the war and
 * win counts have no JsonName.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ClanDonateLevelReached)]
    public class ClanDonateLevelEvent : TrackEventRequest
    {
        [JsonName("new_level")]
        public int NewLevel { get; set; }
        public int WarsCount { get; set; }
        public int WinsCount { get; set; }
    }
}
