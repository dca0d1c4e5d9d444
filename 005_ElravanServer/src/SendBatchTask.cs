/*
 * Sends the items in a shared BatchStorage as one BatchRequest and interprets the JSON reply.
 * Start takes the items with Consume, or completes at once when storage is empty and the send is
 * not forced. A reply without "error" clears the consumed items and raises Complete. Some server
 * errors are retried with the same items; other failures go to OnBatchRequestError. A task built
 * with unsent true ends failures in Complete instead of Error.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Server.Result;
using Elravan.SharedLogic;
using System.Text;
using Elravan.Log;
using Elravan.Common;

namespace Elravan.Server
{
    public class SendBatchTask : IProcessingTask, ISessionDependent
    {
        private readonly string _sessionId;
        private readonly BatchStorage _batchStorage;
        /// <summary>
        /// Passed to every BatchRequest and exposed as SafeFail; when true, failures raise Complete
        /// rather than Error and are not logged.
        /// </summary>
        private readonly bool _unsent;

        private BatchRequest _request;
        /// <summary>
        /// Items taken at Start, resent unchanged by every retry.
        /// </summary>
        private List<BatchItem> _batch;
        private bool _force;
        /// <summary>
        /// Counts ClanLocked replies: replies one to four resend the batch, and the fifth goes to
        /// the error path.
        /// </summary>
        private int _clanLockedRetries;

        public SendBatchTask(string sessionId, BatchStorage batchStorage, bool unsent, bool force)
        {
            _sessionId = sessionId;
            _batchStorage = batchStorage;
            _unsent = unsent;
            _force = force;
        }

        public Action<IProcessingTask> Complete { get; set; }

        public Action<IProcessingTask> Error { get; set; }

        public int Priority
        {
            get { return 0; }
        }

        public Dictionary<string, object> Response { get; private set; }

        public RequestResult Result { get; private set; }

        public bool SafeFail
        {
            get { return _unsent; }
        }

        public string SessionId
        {
            get { return _sessionId; }
        }

        /// <summary>
        /// Only unhooks the handlers; unlike Stop, it leaves the request running and the callbacks
        /// set.
        /// </summary>
        public void Clear()
        {
            if (_request != null)
            {
                ClearRequestEvents(_request);
            }
        }

        public void Start()
        {
            // Completes synchronously inside Start; Consume is not called, so nothing is taken
            // from storage.
            if (!_force && _batchStorage.Count == 0)
            {
                if (Complete != null)
                {
                    Complete(this);
                }
                return;
            }

            _batch = _batchStorage.Consume();

            {
                // For two items named A and B, this logs "Sending batch (2) [A,B]".
                var sb = new StringBuilder(string.Format("Sending batch ({0}) [", _batch.Count));
                for (var i = 0; i < _batch.Count; i++)
                {
                    if (i != 0) sb.Append(",");
                    sb.Append(_batch[i].CommandName);
                }
                sb.Append("]");
                Tracer.Log(sb, TagType.Server);
            }

            _request = new BatchRequest(_sessionId, _batch, false, _unsent);
            _request.Complete += OnNormalBatchRequestComplete;
            _request.Error += OnBatchRequestError;
            _request.Start();
        }

        public void Stop()
        {
            if (_request != null)
            {
                ClearRequestEvents(_request);
                _request.Stop();
            }
            _request = null;
            Complete = null;
            Error = null;
        }

        /// <summary>
        /// Removing OnBatchRequestError from Complete covers the HashMismatch retry, which routes
        /// Complete to the error handler.
        /// </summary>
        private void ClearRequestEvents(HttpRequest request)
        {
            request.Complete -= OnNormalBatchRequestComplete;
            request.Complete -= OnBatchRequestError;
            request.Error -= OnBatchRequestError;
        }

        private void OnNormalBatchRequestComplete(HttpRequest request)
        {
            ClearRequestEvents(request);
            Response = _request.JsonBody;
            // A reply that yields no JSON dictionary counts as a failure and gets UnknownError.
            if (Response == null)
            {
                OnBatchRequestError(request);
                return;
            }

            if (Response.ContainsKey("error"))
            {
                // Result keeps the server's error code, and OnBatchRequestError keeps it rather
                // than replacing it with UnknownError.
                Result = JsonReader.CoerceType<RequestResult>(Response);
                switch (Result.Error)
                {
                    case ServerError.HashMismatch:
                        // The resend passes true as its third argument, and both of its outcomes
                        // go to the error handler, so this batch always ends as a failure with
                        // Result still HashMismatch.
                        _request = new BatchRequest(_sessionId, _batch, true, _unsent);
                        _request.Complete += OnBatchRequestError;
                        _request.Error += OnBatchRequestError;
                        _request.Start();
                        break;
                    case ServerError.ClanLocked:
                        _clanLockedRetries++;
                        if (_clanLockedRetries >= 5)
                        {
                            OnBatchRequestError(request);
                        }
                        else
                        {
                            _request = new BatchRequest(_sessionId, _batch, false, _unsent);
                            _request.Complete += OnNormalBatchRequestComplete;
                            _request.Error += OnBatchRequestError;
                            _request.Start();
                        }
                        break;
                    case ServerError.DuplicatedCommandId:
                        // A duplicate id goes to the error path like any other failure.
                        OnBatchRequestError(request);
                        break;
                    case ServerError.LongDeliveryTime:
                        // There is no retry limit here, so each LongDeliveryTime reply resends the
                        // batch through the normal handler.
                        HttpRequest.DisableAddingTimeGlobal();
                        _request = new BatchRequest(_sessionId, _batch, false, _unsent);
                        _request.Complete += OnNormalBatchRequestComplete;
                        _request.Error += OnBatchRequestError;
                        _request.Start();
                        break;
                    default:
                        OnBatchRequestError(request);
                        break;
                }
                return;
            }

            // Reached only for a JSON reply without an "error" key.
            _batchStorage.ClearConsumed();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnBatchRequestError(HttpRequest request)
        {
            ClearRequestEvents(request);
            // An error already recorded is kept. For example, the fifth ClanLocked reply ends with
            // ClanLocked, while a missing body ends with UnknownError.
            if (Result == null || Result.Error == ServerError.None)
            {
                Result = new RequestResult{ Error = ServerError.UnknownError };
            }
            // Consumed items are cleared on failure as well as on success.
            _batchStorage.ClearConsumed();


            if (_unsent)
            {
                if (Complete != null)
                {
                    Complete(this);
                }
            }
            else
            {
                // The log reads _request's body. After a retry, that is the latest request rather
                // than the one passed in.
                if (request != null && request.ResponseBody != null)
                {
                    var errorMsg = "Send batch error: " + request.ResponseBody;
                    try
                    {
                        // run a more sophisticated test if we need to log the response message as it might be too long
                        var res = JsonReader.Deserialize(_request.ResponseBody) as Dictionary<string, object>;
                        // A body that does not parse to a dictionary throws inside the try; the
                        // empty catch then keeps the full body in errorMsg.
                        if (res.ContainsKey("error") && (string) res["error"] == "hashMismatch" && res.ContainsKey("message"))
                        {
                            Tracer.LogWarning("Batch difference: \n" + ((string) res["message"]).Replace("\\n", "\n"),
                                TagType.Server);
                            errorMsg = "Send batch error: {\"error\":\"hashMismatch\"}";
                        }
                    }
                    catch (Exception ) { }


                    Tracer.LogError(errorMsg, TagType.Server);
                }
                else
                {
                    Tracer.LogWarning("empty response", TagType.Server);
                }
                if (Error != null)
                {
                    Error(this);
                }
            }
        }
    }
}
