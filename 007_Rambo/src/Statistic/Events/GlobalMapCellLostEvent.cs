/*
 * Event recording a lost global map cell. It is a plain data carrier whose JsonName attributes set
 * every serialized key, including the defending user's id as defenceUserId.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.GlobalMapCellLost)]
	public class GlobalMapCellLostEvent : TrackEventRequest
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
		[JsonName("defenceUserId")]
		public string DefenceUserId { get; set; }
	}
}
