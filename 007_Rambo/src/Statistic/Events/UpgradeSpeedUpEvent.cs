/*
 * Statistics event for a paid upgrade speed-up, serialized by JsonFx with the building, its type,
 * the full and remaining upgrade time and the boost cost.
 */
namespace Rambo.Statistic.Events
{
	using JsonFx.Json;

	[StatisticsEventType(StatisticsEventType.UpgradeSpeedUp)]
	public class UpgradeSpeedUpEvent : TrackEventRequest
	{
		[JsonName("building_name")]
		public string BuildingName { get; set; }

		[JsonName("building_type")]
		public string MarketType { get; set; }

		[JsonName("upgrade_time")]
		public int UpgradeTime { get; set; }

		[JsonName("upgrade_time_left")]
		public int RemainingUpgradeTime { get; set; }

		[JsonName("boost_cost")]
		public int SpeedUpCost { get; set; }
	}
}
