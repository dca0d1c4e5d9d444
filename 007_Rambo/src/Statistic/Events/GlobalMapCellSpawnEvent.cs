/*
 * Event recording a spawned global map cell, tagged with the GlobalMapBaseSpawn type rather than a
 * cell type. It adds an isNpc flag to the shared cell fields.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.GlobalMapBaseSpawn)]
	public class GlobalMapCellSpawnEvent : TrackEventRequest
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
		[JsonName("isNpc")]
		public bool IsNpc { get; set; }
		[JsonName("defenceUserId")]
		public string DefenceUserId { get; set; }

		/// <summary>
		/// Like the occupied-cell event, these two have no JsonName attribute.
		/// </summary>
		public int MinLevel { get; set; }
		public int MinRating { get; set; }
	}
}
