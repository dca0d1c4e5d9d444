/*
 * Runs one named command against the server for a session and reports the outcome through Complete
 * or Error. Start pulls the command id and time from the supplied delegate, raises Started, then
 * creates and starts a ServerCommandRequest with the task's handlers attached. When the request
 * ends, the handlers detach themselves and read the JSON reply into Response and Result. A missing
 * JSON body or a failed request becomes UnknownError. A reply with an error key becomes an error
 * carrying the server's code. Anything else succeeds with ServerError.None.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Log;
using Elravan.Server.Result;

namespace Elravan.Server
{
    /// <summary>
    /// Sends one server command. Its id and time are asked for when the task starts, after the
    /// batch queued before it, so they follow the commands that batch carried.
    /// </summary>
    public class ServerCommandTask : IProcessingTask
    {
        /// <summary>
        /// Called once per Start, so each send gets the id and time current at that moment.
        /// </summary>
        public delegate void GetServerCommandParams(out int commandId, out long commandTime);

        private readonly string _sessionId;
        private readonly GetServerCommandParams _getParams;
        private readonly string _name;
        private readonly string _params;

        private ServerCommandRequest _request;

        public ServerCommandTask(string sessionId, GetServerCommandParams getParams, string name, string @params)
        {
            _sessionId = sessionId;
            _getParams = getParams;
            _name = name;
            _params = @params;
        }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        /// <summary>
        /// The caller's own handling of this command's failure, called before Error.
        /// </summary>
        public Action<IProcessingTask> ErrorUnique { get; set; }

        /// <summary>
        /// Raised when the command is sent.
        /// </summary>
        public event Action<IProcessingTask> Started;

        public int Priority
        {
            get { return 0; }
        }

        public Dictionary<string, object> Response { get; private set; }

        public RequestResult Result { get; private set; }

        public void Start()
        {
            int commandId;
            long commandTime;
            _getParams(out commandId, out commandTime);

            Tracer.Log("Sending server command " + _name, TagType.Server);
            if (Started != null)
            {
                Started(this);
            }
            _request = new ServerCommandRequest(_sessionId, commandId, commandTime, _name, _params);
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;
            _request.Start();
        }

        /// <summary>
        /// Detaches this task's handlers so a later event from the request can't reach it. Before
        /// Start it does nothing.
        /// </summary>
        public void Clear()
        {
            if (_request == null)
            {
                return;
            }
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;
        }

        public void Stop()
        {
            // Handlers come off before the request is stopped, so nothing it raises while stopping
            // reaches this task. Complete and Error are then dropped as well.
            Clear();
            if (_request != null)
            {
                _request.Stop();
            }
            _request = null;
            Complete = null;
            Error = null;
        }

        private void OnRequestComplete(HttpRequest request)
        {
            Clear();

            Response = request.JsonBody;
            if (Response == null)
            {
                // A null JsonBody is handled like a failed request and reported as UnknownError.
                OnRequestError(request);
                return;
            }

            // An error the server sent keeps its own code.
            if (Response.ContainsKey("error"))
            {
                // Response stays set to the whole reply, so error handlers can read its other
                // fields as well.
                Result = JsonReader.CoerceType<RequestResult>(Response);
                RaiseError();
                return;
            }

            Result = new RequestResult { Error = ServerError.None };
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnRequestError(HttpRequest request)
        {
            Clear();

            // Every failed request, and every reply without a JSON body, ends here with the same
            // UnknownError code.
            Result = new RequestResult { Error = ServerError.UnknownError };
            RaiseError();
        }

        private void RaiseError()
        {
            if (ErrorUnique != null)
            {
                ErrorUnique(this);
            }
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
