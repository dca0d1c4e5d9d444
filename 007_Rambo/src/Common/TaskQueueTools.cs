using System;
using Elravan.Common;

namespace Rambo.Common
{
    /// <summary>
    /// Helpers to put callback-style work into a task queue.
    /// </summary>
    public static class TaskQueueTools
    {
        /// <summary>
        /// Queues a task that runs the action when its turn comes and completes when the action
        /// calls back; a command with a callback thus runs after the tasks before it.
        /// </summary>
        public static void AddCallbackTask(this TaskQueue<ICommonTask> queue, Action<Action> action)
        {
            queue.Add(new CallbackTask(action));
        }

        private class CallbackTask : ICommonTask
        {
            private readonly Action<Action> _action;
            private bool _running;

            public CallbackTask(Action<Action> action)
            {
                _action = action;
            }

            public Action<ICommonTask> Complete { get; set; }
            public Action<ICommonTask> Error { get; set; }

            public void Start()
            {
                _running = true;
                _action(OnCallback);
            }

            /// <summary>
            /// A callback that comes after Stop is ignored.
            /// </summary>
            public void Stop()
            {
                _running = false;
            }

            private void OnCallback()
            {
                if (!_running)
                    return;

                _running = false;
                if (Complete != null)
                    Complete(this);
            }
        }
    }
}
