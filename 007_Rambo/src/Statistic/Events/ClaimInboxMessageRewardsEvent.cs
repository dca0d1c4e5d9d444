/*
 * Records the claiming of an inbox message's rewards, carrying only the message id under
 * message_id.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ClaimInboxMessageRewards)]
    class ClaimInboxMessageRewardsEvent : TrackEventRequest
    {
        [JsonName("message_id")]
        public string MessageId { get; set; }
    }
}
