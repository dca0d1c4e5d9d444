/*
 * A session-first-start event that adds only a loading-time figure to the request base.
 */
namespace Rambo.Statistic.Events
{
    using Rambo.Utils;
    using UnityEngine;
    using JsonFx.Json;

    [StatisticsEventType(StatisticsEventType.SessionFirstStart)]
    public class SessionFirstStartEvent : TrackEventRequest
    {
        #region Public fields

        public SessionFirstStartEvent()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sent as loading_time; because it is an int, it holds whole units only.
        /// </summary>
        [JsonName("loading_time")]
        public int LoadingTime { get; set; }

        #endregion
    }
}
