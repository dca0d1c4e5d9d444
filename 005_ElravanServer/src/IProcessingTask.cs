using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server.Result;

namespace Elravan.Server
{
    /// <summary>
    /// A task of the ProcessingQueue; after it ends, Response holds the server's reply and Result
    /// its outcome.
    /// </summary>
    public interface IProcessingTask : ITask<IProcessingTask>
    {
        Dictionary<string, object> Response { get; }
        RequestResult Result { get; }

        /// <summary>
        /// Detaches the task from its request, so a late reply raises nothing.
        /// </summary>
        void Clear();
    }
}
