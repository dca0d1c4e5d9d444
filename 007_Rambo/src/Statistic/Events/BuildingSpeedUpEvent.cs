namespace Rambo.Statistic.Events
{
	using JsonFx.Json;
	using Rambo.Models;

	/// <summary>
	/// Sent when a building's construction is sped up; boost_cost holds the real currency paid.
	/// </summary>
	[StatisticsEventType(StatisticsEventType.BuildingSpeedUp)]
	public class BuildingSpeedUpEvent : TrackEventRequest
	{
		[JsonName("building_name")]
		public string BuildingName { get; set; }

		[JsonName("building_type")]
		public string MarketType { get; set; }

		[JsonName("build_time")]
		public int BuildTime { get; set; }

		[JsonName("build_time_left")]
		public int RemainingBuildTime { get; set; }

		[JsonName("boost_cost")]
		public int SpeedUpCost { get; set; }

		/// <summary>
		/// Times are in seconds; only the "real" part of the cost is recorded.
		/// </summary>
		public static void SendEvent(IMapItemModel model, PlayerResources speedUpCost, int buildTime, int remainingBuildTime)
		{
			BuildingSpeedUpEvent evt;
			if (StatisticSystem.TryCreateEvent(out evt))
			{
				evt.BuildingName = model.DefId;
				evt.MarketType = model.MapItemDef.marketType;
				evt.BuildTime = buildTime;
				evt.RemainingBuildTime = remainingBuildTime;
				evt.SpeedUpCost = speedUpCost.GetResource("real");
				StatisticSystem.SendEvent(evt);
			}
		}
	}
}
