using Rambo.Statistic;

namespace Assets.Scripts.Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when the client switches a connection to its reserve (proxy) address: ReasonType names
    /// the connection, Stage how far the switch got.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.ProxyChannel)]
    public class ProxyChannelEvent : TrackEventRequest
    {
        public enum ProxyReason
        {
            Status,
            Manifest
        }

        public enum StageType
        {
            ProxyTry,
            ProxySuccess,
            ProxyFails
        }

        public ProxyReason ReasonType { get; set; }
        public StageType Stage { get; set; }
    }
}
