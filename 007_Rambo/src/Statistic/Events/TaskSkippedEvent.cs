/*
 * Statistics event for a skipped task, serialized by JsonFx under the given names, carrying the
 * task, its level and the resource reward with its amount.
 */
namespace Rambo.Statistic.Events
{
	using JsonFx.Json;
	using Rambo.SharedLogic;

	[StatisticsEventType(StatisticsEventType.TaskSkipped)]
	public class TaskSkippedEvent : TrackEventRequest
	{
		[JsonName("task_name")]
		public string QuestId { get; set; }

		[JsonName("task_level")]
		public string Difficulty { get; set; }

		[JsonName("resource_name")]
		public string RewardId { get; set; }

		[JsonName("resource_amt")]
		public int RewardAmount { get; set; }
	}
}
