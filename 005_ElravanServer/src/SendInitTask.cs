/*
 * Wraps one InitRequest carrying the user id, auth key and logic build id as a queue task, with
 * the supplied ResponseHandler attached. Any non-null response body counts as success and raises
 * Complete with ServerError.None. A null body or a request error sets UnknownError and raises
 * Error. Clear only unhooks the request; Stop also stops it and drops the task's callbacks.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server.Result;
using Server;

namespace Elravan.Server
{
    public class SendInitTask : IProcessingTask
    {
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _logicBuildId;
        private readonly ResponseHandler _handler;

        private InitRequest _request;

        public SendInitTask(string userId, string authKey, string logicBuildId, ResponseHandler handler)
        {
            _userId = userId;
            _authKey = authKey;
            _logicBuildId = logicBuildId;
            _handler = handler;
        }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        public int Priority
        {
            get { return 0; }
        }

        public Dictionary<string, object> Response { get; private set; }

        public RequestResult Result { get; private set; }

        public void Start()
        {
            _request = new InitRequest(_userId, _authKey, _logicBuildId);
            // Attached before Start, so the handler is in place before any reply can arrive.
            _request.SetHandler(_handler);
            _request.PrintLoadedData = false;
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;
            _request.Start();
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

            // Nulling the callbacks drops the handlers ProcessingQueue attached, so a stopped task
            // reports nothing.
            _request = null;
            Complete = null;
            Error = null;
        }

        private void OnRequestComplete(HttpRequest request)
        {
            // Both handlers are removed first, so a later event from the same request cannot run
            // this task's logic again.
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            // Only the presence of a body is checked; its contents are not validated here.
            if (_request.ResponseBody == null)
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

            // Always overwrites Result, so Error listeners see UnknownError whatever the cause.
            Result = new RequestResult { Error = ServerError.UnknownError };
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
