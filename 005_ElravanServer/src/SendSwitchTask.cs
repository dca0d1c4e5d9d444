/*
 * Sends one SwitchRequest for a map id under the session id captured at creation. Started is
 * raised right after the request starts. The reply is then checked: a server "error" stores the
 * server's code and raises Error. A missing JSON body or a missing "state" key sets UnknownError
 * and raises Error. Anything else sets ServerError.None and raises Complete. As an
 * ISessionDependent task, it is cancelled when ProcessingQueue's session id changes.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server.Result;

namespace Elravan.Server
{
    public class SendSwitchTask : IProcessingTask, ISessionDependent
    {
        private readonly string _sessionId;
        private readonly string _mapId;
        private readonly bool _isNpc;

        private SwitchRequest _request;

        public SendSwitchTask(string sessionId, string mapId, bool isNpc)
        {
            _sessionId = sessionId;
            _mapId = mapId;
            _isNpc = isNpc;
        }

        /// <summary>
        /// Typed to SendSwitchTask, not IProcessingTask, to match ProcessingQueue's Started
        /// handler.
        /// </summary>
        public Action<SendSwitchTask> Started { get; set; }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        public int Priority
        {
            get { return 0; }
        }

        public Dictionary<string, object> Response { get; private set; }

        public RequestResult Result { get; private set; }

        public string SessionId
        {
            get { return _sessionId; }
        }

        public void Start()
        {
            Tracer.Log("Sending switch", TagType.Server);
            _request = new SwitchRequest(_sessionId, _mapId, _isNpc);
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;
            _request.Start();

            if (Started != null)
            {
                Started(this);
            }
        }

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
            if (_request != null)
            {
                _request.Complete -= OnRequestComplete;
                _request.Error -= OnRequestError;
                _request.Stop();
            }
            _request = null;
            Complete = null;
            Error = null;
        }

        private void OnRequestComplete(HttpRequest request)
        {
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            // The raw body is logged before any check, so failed replies appear in the log too.
            Tracer.Log("Switch recieved : " + request.ResponseBody, TagType.Server);
            Response = _request.JsonBody;
            if (Response == null)
            {
                OnRequestError(request);
                return;
            }

            if (Response.ContainsKey("error"))
            {
                // The server's own error code is kept, unlike the UnknownError set for replies
                // that fail to parse.
                Result = JsonReader.CoerceType<RequestResult>(Response);
                if (Error != null)
                {
                    Error(this);
                }
                return;
            }

            // A reply without an error still counts as a failure unless it contains "state".
            if (!Response.ContainsKey("state"))
            {
                OnRequestError(request);
                return;
            }

            Result = new RequestResult {Error = ServerError.None};
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnRequestError(HttpRequest request)
        {
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            // Always overwrites Result, so a server error code never reaches this path.
            Result = new RequestResult { Error = ServerError.UnknownError };
            if (Error != null)
            {
                Error(this);
            }
        }

    }
}
