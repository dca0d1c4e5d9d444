using Rambo.Statistic;

namespace Assets.Scripts.Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when the game reloads itself; ReasonType is the reason given to the reload.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.GameReload)]
    public class GameReloadEvent : TrackEventRequest
    {
        public string ReasonType { get; set; }
    }
}
