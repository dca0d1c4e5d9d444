namespace Rambo.Statistic.Events
{
	using JsonFx.Json;

	/// <summary>
	/// Sent when a building's construction is aborted; both times are whole seconds.
	/// </summary>
	[StatisticsEventType(StatisticsEventType.BuildingAbort)]
	public class BuildingAbortEvent : TrackEventRequest
	{
		[JsonName("building_name")]
		public string BuildingName { get; set; }

		[JsonName("building_type")]
		public string MarketType { get; set; }

		[JsonName("build_time")]
		public int BuildTime { get; set; }

		[JsonName("build_time_left")]
		public int RemainingBuildTime { get; set; }
	}
}
