/*
 * Event recording an occupied global map cell. It is a plain data carrier with the same cell
 * fields as the lost-cell event, plus a defence value under object_defence_value.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.GlobalMapCellOccupied)]
	public class GlobalMapCellOccupiedEvent : TrackEventRequest
	{
		[JsonName("object_level")]
		public int ObjectLevel { get; set; }
		[JsonName("resource_name")]
		public string ResourceName { get; set; }
		[JsonName("resource_per_hour")]
		public int ResourcePerHour { get; set; }
		[JsonName("object_type")]
		public string ObjectType { get; set; }
		[JsonName("loss_num")]
		public int LossNum { get; set; }
		[JsonName("object_defence_value")]
		public int DefenseValue { get; set; }
		
		/// <summary>
		/// MinLevel and MinRating have no JsonName attribute, unlike the fields above.
		/// </summary>
		public int MinLevel { get; set; }
		public int MinRating { get; set; }
	}
}
