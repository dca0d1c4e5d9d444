/*
 * Tags TaskEventBase with the TaskStarted statistics type, adding no members.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.TaskStarted)]
	public class TaskStartedEvent : TaskEventBase
	{
	}
}
