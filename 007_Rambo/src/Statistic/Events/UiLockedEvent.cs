/*
 * UI locked event carrying a reason type and a reason subtype.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.UiLocked)]
	public class UiLockedEvent : TrackEventRequest
	{
		public string ReasonType { get; set; }

		public string ReasonSubType { get; set; }
	}
}
