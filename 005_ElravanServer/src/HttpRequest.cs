using JsonFx.Json;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Server
{
    /// <summary>
    /// Base for server calls. It builds the fields, sends through the web request factory, and
    /// retries network failures with delays from the helper. The response goes to the per-request
    /// handler, else the shared one, else Complete.
    /// </summary>
    public class HttpRequest : ITask<HttpRequest>
    {
        private static global::Server.ResponseHandler _commonRespHandler;
        private global::Server.ResponseHandler _respHandler;
        /// <summary>
        /// Requests in or waiting for a handler, in arrival order. A handler reports done to all
        /// its subscribers at once, so it takes one request at a time.
        /// </summary>
        private static readonly List<HttpRequest> _handlerQueue = new List<HttpRequest>();
        private global::Server.ResponseHandler _handler;
        /// <summary>
        /// Shared by all requests and increased on every send, including retries, so each attempt
        /// carries a new requestId.
        /// </summary>
        private static int _requestId = 1;
        private static bool _addTimeGlobal = true;
        /// <summary>
        /// -1 means no version, and GET requests then use the factory call without one.
        /// </summary>
        private readonly int _version = -1;
        protected readonly string _debugInfo;
        protected readonly string _method;
        protected RequestLoader _request = null;
        private int _currentLoadingAttempt = 0;
        protected RequestRetriesType _requestRetriesType = RequestRetriesType.COMMON;
        private LoaderErrorCode? _errorCode = null;
        private bool _addTime;

        protected static IHttpRequestHelper _helper;
        protected bool _printLoadedData = true;

        public static void SetCommonHandler (global::Server.ResponseHandler respHandler)
		{
            _commonRespHandler = respHandler;
		}

        public void SetHandler(global::Server.ResponseHandler respHandler)
		{
            _respHandler = respHandler;
        }

        public UrlType Url { get; private set; }

		public Dictionary<string, string> ResponseHeaders { get; private set; }

		public string ResponseBody { get; private set; }

		private Dictionary<string, object> _jsonBody;
        public Dictionary<string, object> JsonBody
        {
	        get
	        {
		        // If the body is not a JSON object the result is null, and since null is not
		        // cached, every read parses again.
		        return _jsonBody ?? (_jsonBody = ParseResponseBody());
	        }
        }

		private Dictionary<string, object> ParseResponseBody()
		{
			Dictionary<string, object> result = null;
			try
			{
				// Any parse error yields null instead of an exception.
				result = JsonReader.Deserialize(ResponseBody) as Dictionary<string, object>;
			}
			catch
			{
			}
			return result;
		}

		public bool PrintLoadedData { get { return _printLoadedData; } set { _printLoadedData = value; } }

        public int Priority { get; private set; }

		public Action<HttpRequest> Complete { get; set; }

		public Action<HttpRequest> Error { get; set; }

        /// <summary>
        /// An explicit SetError takes precedence over the loader's code. With neither, the code is
        /// NoError.
        /// </summary>
        public LoaderErrorCode ErrorCode { get { return _errorCode != null ? _errorCode.Value : _request != null ? _request.ErrorCode : LoaderErrorCode.NoError; } }

        public HttpRequest(UrlType url, string debugName)
        {
            _debugInfo = debugName;
            Url = url;
            _method = "POST";
        }

        public HttpRequest(UrlType url, string debugName, string method) : this(url, debugName)
        {
            _method = method;
        }

        public HttpRequest(UrlType url, string debugName, string method, int version) : this(url, debugName, method)
        {
            _version = version;
        }

        public static void DisableAddingTimeGlobal()
        {
            _addTimeGlobal = false;
        }

        protected void EnableAddingTime()
        {
            _addTime = true;
        }

        public static void SetHelper(IHttpRequestHelper helper)
        {
            _helper = helper;
        }

        public void Start()
        {
            SendWebRequest(0);
        }

        public virtual void SetError(LoaderErrorCode errorCode, string errorMessage)
        {
            _errorCode = errorCode;
            if (_request != null)
                _request.SetError(errorCode, errorMessage);
        }

        private void SendWebRequest(float time)
        {
            var webRequest = _method == "POST"
                ? CreatePostRequest()
                : CreateGetRequest();

            // An empty URL only logs a warning, and neither Complete nor Error fires.
            if (string.IsNullOrEmpty(webRequest.Url))
            {
                Tracer.LogWarning($"Can't create request with following params:\nurl: {Url}\nmethod: {_method}\nversion: {_version}", TagType.Network);
                return;
            }

            _requestId++;

            // Each attempt gets a fresh loader. Subclasses rebuild their typed loader here, so
            // their Result reflects the latest attempt.
            _request = CreateLoader();

            _request.Error += LoaderOnError;
            _request.Complete += LoaderOnComplete;

            if (time > 0)
            {
                // The relative delay becomes an absolute time on Unity's clock.
                _request.Load(webRequest, UnityEngine.Time.time + time);
            }
            else
            {
                _request.Load(webRequest);
            }
        }

        protected virtual RequestLoader CreateLoader()
        {
            return new RawLoader(_debugInfo, PrintLoadedData);
        }

        private WebRequestBase CreatePostRequest()
        {
            var baseFields = GenerateBaseFields();
            var requestFields = GenerateRequestFields();
            if (requestFields != null)
            {
                // Request fields are appended after the base fields.
                baseFields.AddRange(requestFields);
            }

            return WebRequestFactory.Instance.CreateWebRequest(UrlTypeToUrl(Url), _helper, baseFields, new UrlRequestHeader[0]);
        }

        private WebRequestBase CreateGetRequest()
        {
            return _version < 0
                ? WebRequestFactory.Instance.CreateWebRequest(UrlTypeToUrl(Url))
                : WebRequestFactory.Instance.CreateWebRequest(UrlTypeToUrl(Url), _version);
        }

        protected virtual string UrlTypeToUrl(UrlType type)
        {
            return _helper.GetUrl(Url);
        }

        private List<IHttpField> GenerateBaseFields()
        {
            var result = new List<IHttpField>()
            {
                new HttpVariable("platform", _helper.Platform),
                new HttpVariable("version", _helper.Version),
                new HttpVariable("lang", _helper.Lang),
                new HttpVariable("requestId", _requestId.ToString())
            };

            // Requires all three: the subclass opt-in, the global switch, and an available server
            // time.
            if (_addTime && _addTimeGlobal && _helper.TryGetServerTime(out var time))
                result.Add(new HttpVariable("createTime", time.ToString()));

            return result;
        }

        protected virtual List<IHttpField> GenerateRequestFields()
        {
            return null;
        }

        protected virtual int MaxRetries { get { return _helper.GetMaxRetries(_requestRetriesType); } }

        protected virtual float RetryDelay { get { return _helper.GetRetryDelay(_requestRetriesType, _currentLoadingAttempt); } }

        private void LoaderOnError(RequestLoader requestLoader)
        {
            // Internal errors are not retried. Error fires at once and the loader stays
            // subscribed.
            if (requestLoader.ErrorCode == LoaderErrorCode.InternalError)
            {
                if (Error != null)
                {
                    Error(this);
                }
                return;
            }

            // The failed request is disposed and its handlers detached before any retry, so late
            // events from it cannot reach this request.
            requestLoader.WebRequest.Dispose();
            Tracer.Log("Dispose request", TagType.Network);

            requestLoader.Error -= LoaderOnError;
            requestLoader.Complete -= LoaderOnComplete;

            // With MaxRetries 3, failures on attempts 0, 1 and 2 schedule retries, and the fourth
            // failure reports Connection. The counter rises only after this check.
            if (_currentLoadingAttempt < MaxRetries)
            {
                SendWebRequest(RetryDelay);
                Tracer.LogWarning($"{_currentLoadingAttempt} net fail. retry after {RetryDelay} seconds. ({requestLoader.ActionName})\nError message: {requestLoader.ErrorMessage}", TagType.Network);
            }
            else
            {
                var message = $"{_currentLoadingAttempt} network fails. {Url}. {requestLoader.ErrorCode}";
                Tracer.LogError(message, TagType.Network);
                SetError(LoaderErrorCode.Connection, message);
                if (Error != null)
                {
                    Error(this);
                }
            }

            _currentLoadingAttempt++;
        }

        private void LoaderOnComplete(RequestLoader requestLoader)
        {
            requestLoader.Error -= LoaderOnError;
            requestLoader.Complete -= LoaderOnComplete;

            ResponseHeaders = requestLoader.ResponseHeaders;
            ResponseBody = requestLoader.RawData;

            // A per-request handler takes precedence. When any handler is used, Complete waits for
            // its HandleDone.
            if (_respHandler != null)
			{
                HandleResponse(_respHandler);
            }
            else if (_commonRespHandler != null)
			{
                HandleResponse(_commonRespHandler);
            }
            else if (Complete != null)
			{
				Complete(this);
            }
        }

        private void HandleResponse(global::Server.ResponseHandler handler)
		{
            _handler = handler;
            _handlerQueue.Add(this);
            // A request that finds the handler busy waits until the one before it is done.
            if (_handlerQueue.Find(r => r._handler == handler) != this)
                return;
            handler.HandleDone += RespHandlerOnHandleDone;
            handler.Handle(this);
        }

        private void RespHandlerOnHandleDone(bool keepProcessing)
        {
            // Unsubscribes from both handlers because either may be the one in use.
            if (_respHandler != null)
                _respHandler.HandleDone -= RespHandlerOnHandleDone;
            
            if (_commonRespHandler != null)
                _commonRespHandler.HandleDone -= RespHandlerOnHandleDone;

            // False drops Complete and Error, so the caller gets no further callback.
            if (keepProcessing)
            {
                if (Complete != null) Complete(this);
            }
            else
            {
                Complete = null;
                Error = null;
            }

            // The handler is free again, so the next request waiting for it is handled, after this
            // one's Complete so that responses finish in the order they were handled.
            _handlerQueue.Remove(this);
            var next = _handlerQueue.Find(r => r._handler == _handler);
            if (next != null)
            {
                _handler.HandleDone += next.RespHandlerOnHandleDone;
                _handler.Handle(next);
            }
        }

        public void Stop()
        {
            if (_request != null)
            {
                // Handlers are detached before Close, so no callback follows Stop.
                _request.Error -= LoaderOnError;
                _request.Complete -= LoaderOnComplete;
                _request.Close();
                _request = null;
            }
        }
    }
}
