/*
 * Name change event holding the old and new names, a count and a CostReal value.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.NameChanged)]
	public class NameChangedEvent : TrackEventRequest
	{
		public string OldName { get; set; }

		public string Name { get; set; }

		public int Count { get; set; }

		public int CostReal { get; set; }
	}
}
