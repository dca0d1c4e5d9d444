/*
 * A completed-task event; all its data and behaviour come from TaskEventBase, and only the
 * attribute gives its own event type.
 */
using DeltaDNA;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.TaskCompleted)]
    public class TaskCompletedEvent : TaskEventBase
    {
        public TaskCompletedEvent()
            : base()
        {
        }
    }
}
