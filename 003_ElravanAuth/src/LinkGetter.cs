/*
 * Fetches the accounts linked to a user from the server and hands them on as LinkData. Start
 * stores the two callbacks and sends the request. Whichever of its Complete or Error events fires
 * first unsubscribes both handlers, calls one callback and then drops both callbacks, so each run
 * reports at most once. Dispose detaches and stops a request that is still in flight.
 */
using Elravan.Network;
using Elravan.Server;
using Elravan.Server.Result;
using System;
using System.Collections.Generic;

namespace Elravan.Auth
{
	internal class LinkGetter: IDisposable
	{
		private readonly string _userId;
		private readonly string _authKey;

		private Action<IEnumerable<LinkData>> _onComplete;
		private Action<LoaderErrorCode> _onError;

		private GetLinksRequest _request;

		public LinkGetter(string userId, string authKey)
		{
			_userId = userId;
			_authKey = authKey;
		}

		public void Start(Action<IEnumerable<LinkData>> onComplete, Action<LoaderErrorCode> onError)
		{
			_onError = onError;
			_onComplete = onComplete;

			_request = new GetLinksRequest(_userId, _authKey);
			_request.Complete += RequestComplete;
			_request.Error += RequestError;
			_request.Start();
		}

		private void RequestComplete(HttpRequest request)
		{
			request.Complete -= RequestComplete;
			request.Error -= RequestError;

			GetLinksRequest linksRequest = (GetLinksRequest) request;
			var result = linksRequest.Result;
			// A missing or failed result is reported as success with an empty list, not through
			// onError; onError only sees request errors.
			if (result == null || result.Error != ServerError.None)
			{
                if (_onComplete != null)
				    _onComplete(new LinkData[0]);
			}
			else
			{
                if (_onComplete != null)
                {
				    List<LinkData> links = new List<LinkData>();
				
				    // Each key/value pair of the response becomes one LinkData through
				    // LinkData.Create.
				    foreach (var pair in linksRequest.Links)
				    {
					    links.Add(LinkData.Create(pair.Key, pair.Value));
				    }

				    _onComplete(links);
                }
			}

            _onComplete = null;
            _onError = null;
		}

		private void RequestError(HttpRequest request)
		{
			request.Complete -= RequestComplete;
			request.Error -= RequestError;
            
			if (_onError != null)
				_onError(request.ErrorCode);
			_onComplete = null;
            _onError = null;
		}

		public void Dispose()
		{
			if (_request != null)
			{
				_request.Complete -= RequestComplete;
				_request.Error -= RequestError;
				_request.Stop();
			}
			_request = null;
		}
	}
}
