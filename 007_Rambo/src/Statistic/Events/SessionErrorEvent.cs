using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    /// <summary>
    /// An error or exception logged during the session: its code groups equal errors, the window
    /// is the last one opened.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.SessionError)]
    public class SessionErrorEvent : TrackEventRequest
    {
        [JsonName("error_code")]
        public string ErrorCode { get; set; }

        [JsonName("last_window")]
        public string LastWindow { get; set; }

        [JsonName("error_message")]
        public string ErrorMessage { get; set; }
    }
}
