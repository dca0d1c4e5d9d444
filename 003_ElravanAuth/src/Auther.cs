/*
 * Checks one platform link against the server. It asks the key provider for that link's key and
 * sends a CheckLinkRequest. The reply becomes an AuthData carrying the link, an error code with a
 * message, or null when the server returned no result. Dispose cancels the request and detaches
 * its handlers.
 */
using System;

using Elravan.Server;

namespace Elravan.Auth
{
    internal class Auther : IDisposable
    {
        private readonly LinkData _linkData;
        private readonly LinkKeyProvider _keyProvider;
        private Action<ServerError, string> _onError;
        /// <summary>
        /// Stored so the request callbacks, which run later, can reach them.
        /// </summary>
        private Action<AuthData> _onComplete;
        private CheckLinkRequest _request;

        public Auther(LinkData linkData, LinkKeyProvider keyProvider)
        {
            _linkData = linkData;
            _keyProvider = keyProvider;
        }

        public void Start(Action<AuthData> onComplete, Action<ServerError, string> onError)
        {
            _onError = onError;
            _onComplete = onComplete;

            _keyProvider.GetLinkKey(_linkData, linkKey =>
            {
                // The key arrives as an object. A null key or an empty string is rejected as an
                // internal error before any request is made, while non-string keys are passed
                // through.
                string key = linkKey as string;

                if (linkKey == null || (key != null && String.IsNullOrEmpty(key)))
                {
                    if (_onError != null) _onError(ServerError.InternalError, null);

                    return;
                }

                _request = new CheckLinkRequest(_linkData.LinkCodeStr, _linkData.LinkId, linkKey);
                _request.Complete += AuthComplete;
                _request.Error += AuthError;
                _request.Start();
            });
        }

        private void AuthComplete(HttpRequest request)
        {
            request.Complete -= AuthComplete;
            request.Error -= AuthError;

            var result = ((CheckLinkRequest)request).Result;

            // A missing result is reported as success with null data, not as an error.
            if (result == null)
            {
                if (_onComplete != null) _onComplete(null);
            }
            else if (result.Error != ServerError.None)
            {
                if (_onError != null) _onError(result.Error, result.Message);
            }
            else
            {
                if (_onComplete != null)
                {
                    var authData = new AuthData(result.UserId, result.AuthKey);
                    authData.SetLink(_linkData);
                    _onComplete(authData);
                }
            }
        }

        /// <summary>
        /// Transport failures carry no message and are reported as InternalError.
        /// </summary>
        private void AuthError(HttpRequest request)
        {
            request.Complete -= AuthComplete;
            request.Error -= AuthError;

            if (_onError != null) _onError(ServerError.InternalError, null);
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
