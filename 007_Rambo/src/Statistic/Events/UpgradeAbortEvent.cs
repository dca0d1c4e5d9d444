/*
 * Statistics event for an aborted building upgrade, serialized by JsonFx with the building, its
 * type, the full upgrade time and the time still left.
 */
namespace Rambo.Statistic.Events
{
	using JsonFx.Json;

	[StatisticsEventType(StatisticsEventType.UpgradeAbort)]
	public class UpgradeAbortEvent : TrackEventRequest
	{
		[JsonName("building_name")]
		public string BuildingName { get; set; }

		[JsonName("building_type")]
		public string MarketType { get; set; }

		[JsonName("upgrade_time")]
		public int UpgradeTime { get; set; }

		[JsonName("upgrade_time_left")]
		public int RemainingUpgradeTime { get; set; }
	}
}
