using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server.Result;

namespace Elravan.Server
{
    /// <summary>
    /// Wraps a command call as a processing task. It finishes synchronously and never raises Error.
    /// </summary>
    public class ExecuteCommandTask<T> : IProcessingTask
    {
        private readonly string _name;
        private readonly T _args;
        private readonly Action<object> _callback;
        private readonly ExecuteCommandDelegate<T> _execute;

        public ExecuteCommandTask(string name, T args, Action<object> callback, ExecuteCommandDelegate<T> execute)
        {
            _name = name;
            _args = args;
            _callback = callback;
            _execute = execute;
        }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }

        public Dictionary<string, object> Response { get { return null; } }

        public RequestResult Result { get { return null; } }

        public void Start()
        {
            try
            {
                // Exceptions from the command are logged and swallowed, so Complete still fires.
                _execute(_name, _args, _callback);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex, TagType.Handler);
            }

            // Complete fires right after the call returns, whether or not the command has finished
            // any asynchronous work.
            if (Complete != null)
                Complete(this);
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }
}
