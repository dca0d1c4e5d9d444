/*
 * A completed task-quest event that adds nothing to TaskEventBase except its own event-type
 * attribute.
 */
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.TaskQuestCompleted)]
    public class TaskQuestCompletedEvent : TaskEventBase
    {
        public TaskQuestCompletedEvent()
            : base()
        {
        }
    }
}
