/*
 * Reports a building purchase to statistics under the snake_case keys set by JsonName. SetCost
 * copies six named resources from a PlayerResources cost into the *_amt fields. The caller sets
 * the name, type, build time and counts directly.
 */
using JsonFx.Json;
using Rambo.Models;

namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when a building is bought; the keys are those of the building upgrade event.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.BuildingPurchase)]
    public class BuildingPurchaseEvent : TrackEventRequest
    {
        [JsonName("building_name")]
        public string BuildingName { get; set; }

        /// <summary>
        /// Although the property is named MarketType, its value is written under the key
        /// building_type.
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

        [JsonName("build_time")]
        public int BuildTime { get; set; }

        [JsonName("building_amt")]
        public int CurrentBuildingCount { get; set; }

        [JsonName("building_max_amt")]
        public int MaxBuildingCount { get; set; }

        public void SetCost(PlayerResources cost)
        {
            // Only these six resource names are read from the cost. Any other resource the cost
            // holds is not reported.
            CostProduct = cost.GetResource("product");
            CostBucks = cost.GetResource("bucks");
            CostWood = cost.GetResource("wood");
            CostIron = cost.GetResource("iron");
            CostStone = cost.GetResource("stone");
            CostReal = cost.GetResource("real");
        }
    }
}
