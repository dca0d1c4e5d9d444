using JsonFx.Json;

namespace Rambo.Statistic
{
    /// <summary>
    /// Sent when the player's informers event starts, its base is opened and its reward is got.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.InformantMission)]
    public class InformerMissionEvent : TrackEventRequest
    {
        public InformerMissionEvent()
            : base()
        {
        }

        [JsonName("stage")]
        public InformerEventStage Stage { get; set; }
    }
}
