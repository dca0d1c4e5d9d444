using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server.Result;

namespace Elravan.Server
{
    /// <summary>
    /// Runs an action that receives a done callback. The task completes only when the action calls
    /// it, so an action that never calls it leaves the task pending.
    /// </summary>
    public class GenericProcessingTask : IProcessingTask
    {
        private readonly Action<Action> _action;

        public GenericProcessingTask(Action<Action> action)
        {
            _action = action;
        }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }

        public Dictionary<string, object> Response { get { return null; } }

        public RequestResult Result { get { return null; } }

        public void Start()
        {
            // Each call to the callback raises Complete again.
            _action(() =>
            {
                if (Complete != null)
                    Complete(this);
            });
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }
}
