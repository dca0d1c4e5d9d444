/*
 * Records a hero mine being exposed, with the base level and defence value and the hero's def id,
 * level and fusion count.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.HeroMineExposed)]
    public class HeroMineExposedEvent : TrackEventRequest
    {
        /// <summary>
        /// IsClanBase is serialized under the key if_naval.
        /// </summary>
        [JsonName("if_naval")]
        public bool IsClanBase { get; set; }

        [JsonName("base_level")]
        public int BaseLevel { get; set; }

        [JsonName("base_defence_value")]
        public int BaseDefenseValue { get; set; }

        [JsonName("hero_def")]
        public string DefId { get; set; }

        [JsonName("hero_level")]
        public int HeroLevel { get; set; }

        [JsonName("hero_fusion")]
        public int FusionCount { get; set; }
    }
}
