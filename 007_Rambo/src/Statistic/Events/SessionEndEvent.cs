/*
 * Carries end-of-session statistics for the SessionEnd event and implements
 * IBaseSessionDataProvider. Every property is written under the snake_case key given by its
 * JsonName attribute.
 */
using Rambo.SharedLogic;
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.SessionEnd)]
    public class SessionEndEvent : TrackEventRequest, IBaseSessionDataProvider
    {
        #region Public fields

        public SessionEndEvent()
            :  base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// JsonName fixes the JSON key. Renaming the property leaves the payload unchanged, but
        /// editing the attribute string changes what consumers receive.
        /// </summary>
        [JsonName("session_duration")]
        public int SessionDuration { get; set; }

        [JsonName("end_code")]
        public string EndCode { get; set; }

        [JsonName("memory_usage")]
        public int MemoryUsage { get; set; }

        [JsonName("sector_amt")]
        public int SectorAmt { get; set; }

        [JsonName("object_occupied_amt")]
        public int ObjectOccupiedAmt { get; set; }

        [JsonName("npc_base_amt")]
        public int NpcBaseAmt { get; set; }

        [JsonName("pvp_base_amt")]
        public int PvpBaseAmt { get; set; }

        /// <summary>
        /// Base levels are float, unlike the int min and max levels below, so fractional values are
        /// kept.
        /// </summary>
        [JsonName("npc_base_level")]
        public float NpcBaseLevel { get; set; }

        [JsonName("pvp_base_level")]
        public float PvpBaseLevel { get; set; }

        [JsonName("npc_min_level")]
        public int NpcMinLevel { get; set; }

        [JsonName("pvp_min_level")]
        public int PvpMinLevel { get; set; }

        [JsonName("npc_max_level")]
        public int NpcMaxLevel { get; set; }

        [JsonName("pvp_max_level")]
        public int PvpMaxLevel { get; set; }

        #endregion
    }
}
