/*
 * Registers an id with the server and turns the reply into AuthData. The constructor derives a
 * signature as the MD5 hash of the id joined to a fixed salt. Start sends the id, the signature
 * and the tester flag. Whichever request event fires first detaches both handlers and decides the
 * outcome. Dispose detaches and stops a request that is still in flight.
 */
using System;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Server;
using Elravan.Server.Result;
using Elravan.Utils;

namespace Elravan.Auth
{
	internal class Registrator: IDisposable
	{
		private readonly string _id;
		private readonly string _sig;
		private readonly bool _isTester;
        private readonly Action _registerCallback;

		private Action _onError;
		private Action<AuthData> _onComplete;

		private RegisterRequest _request;

        public Registrator(string id, bool isTester, Action registerCallback)
		{
			_id = id;
			_sig = Md5.GetHash(id + "<REGISTER_SALT_PLACEHOLDER>");
			_isTester = isTester;
            _registerCallback = registerCallback;
        }

		public void Start(Action<AuthData> onComplete, Action onError)
		{
			_onError = onError;
			_onComplete = onComplete;

			_request = new RegisterRequest(_id, _sig, _isTester);
			_request.Complete += AuthComplete;
			_request.Error += AuthError;
			_request.Start();
		}

		private void AuthComplete(HttpRequest request)
		{
			request.Complete -= AuthComplete;
			request.Error -= AuthError;

			AuthResult authResult = (request as RegisterRequest).Result;


			// There are three outcomes: no result gives onComplete(null); a server error gives
			// onError; success gives new AuthData and then the register callback, in that order.
			if (authResult == null)
			{
                if (_onComplete != null)
				    _onComplete(null);
			}
			else if (authResult.Error != ServerError.None)
			{
                if (_onError != null)
				    _onError();
			}
			else
			{
                if (_onComplete != null)
				    _onComplete(new AuthData(authResult.UserId, authResult.AuthKey));
                if (_registerCallback != null)
                    _registerCallback();
			}
		}

		/// <summary>
		/// Request failures also go to onError.
		/// </summary>
		private void AuthError(HttpRequest request)
		{
			request.Complete -= AuthComplete;
			request.Error -= AuthError;

            if (_onError != null)
			    _onError();
		}

		public void Dispose()
		{
			if (_request != null)
			{
				_request.Complete -= AuthComplete;
				_request.Error -= AuthError;
				_request.Stop();
			}
			_request = null;
		}
	}
}
