/*
 * Describes a building upgrade as a statistics event. It carries the building's name and type,
 * each resource cost, the upgrade time, the current and maximum building counts and the level, and
 * JsonFx serializes each under the key in its JsonName attribute.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.BuildingUpgrade)]
    public class BuildingUpgradeEvent : TrackEventRequest
    {
        [JsonName("building_name")]
        public string BuildingName { get; set; }

        /// <summary>
        /// MarketType is written under the key building_type.
        /// </summary>
        [JsonName("building_type")]
        public string MarketType { get; set; }

        [JsonName("product_amt")]
        public int CostProduct { get; set; }

        [JsonName("bucks_amt")]
        public int CostBucks { get; set; }

        [JsonName("wood_amt")]
        public int CostWood { get; set; }

        [JsonName("iron_amt")]
        public int CostIron { get; set; }

        [JsonName("stone_amt")]
        public int CostStone { get; set; }

        [JsonName("real_amt")]
        public int CostReal { get; set; }

        /// <summary>
        /// UpgradeTime goes out under the key build_time.
        /// </summary>
        [JsonName("build_time")]
        public int UpgradeTime { get; set; }

        [JsonName("building_amt")]
        public int CurrentBuildingCount { get; set; }

        [JsonName("building_max_amt")]
        public int MaxBuildingCount { get; set; }

        [JsonName("building_level")]
        public int BuildingLevel { get; set; }
    }
}
