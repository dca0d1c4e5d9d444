/*
 * Wraps a plain action as an IProcessingTask. Start runs the action synchronously and then raises
 * Complete. This class never raises Error and returns no response or result.
 */
namespace Rambo.SharedLogic
{
    using System.Collections.Generic;
    using Elravan.Common;
    using Elravan.Server;
    using Elravan.Server.Result;

    public class GenericProcessingTask : IProcessingTask
    {
        private readonly System.Action _action;

        public GenericProcessingTask(System.Action action)
        {
            _action = action;
        }

        public System.Action<IProcessingTask> Complete { get; set; }
        public System.Action<IProcessingTask> Error { get; set; }
        public Dictionary<string, object> Response { get { return null; } }
        public RequestResult Result { get { return null; } }

        public void Start()
        {
            // If the action throws, Complete is not raised.
            _action();

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop() {}
        public void Clear() {}
    }
}
