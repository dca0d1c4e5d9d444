/*
 * Records a chat ban event that carries a user id and an integer duration, serialized under
 * user_id and duration.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ChatBan)]
    public class ChatBanEvent : TrackEventRequest
    {
        [JsonName("user_id")]
        public string UserId { get; set; }

        [JsonName("duration")]
        public int Duration { get; set; }
    }
}
