/*
 * Task queue that writes a log line under the given tag each time a task starts and each time one
 * completes, then leaves the actual work to the base queue.
 */
using Elravan.Common;
using Elravan.Log;

namespace Elravan.Payments
{
    internal class LoggableTaskQueue<TTask> : TaskQueue<TTask> where TTask : class, ITask<TTask>
    {
        private readonly TagType _logType;

        public LoggableTaskQueue(int maxThreads, TaskQueueMode mode, TagType logType) : base(maxThreads, mode)
        {
            _logType = logType;
        }

        protected override void StartTask(TTask task)
        {
            // Only the runtime type name is logged, so two tasks of the same class look alike in
            // the log.
            Tracer.Log("Starting task: " + task.GetType().Name, _logType);
            base.StartTask(task);
        }

        protected override void OnTaskComplete(TTask task)
        {
            Tracer.Log("Task compeleted: " + task.GetType().Name, _logType);
            base.OnTaskComplete(task);
        }
    }
}
