/*
 * Gets a user id for this device on first launch by looking up the device's ODIN link on the
 * server. If the server knows the link, the returned id is saved and reported. If it returns no
 * result, the device is registered as a new user, and a LinkTask attaches the ODIN link before the
 * id is reported. Any request failure or empty user id raises Error.
 */
using System;
using UnityEngine;
using Elravan.Server;
using Elravan.Server.Result;
using Elravan.Social;
using Elravan.Utils;

namespace Elravan.Auth
{
    internal class InitialAuthorizer : IDisposable
    {
        public event Action<AuthData> Complete;

        public event Action Error;

        private AuthDataStorage _storage;
        private LinkData _linkData;
        private string _odinKey;
        private bool _isTester;
        private Action<string, string> _registerCallback;
        private AuthData _authData;
        private CheckLinkRequest _checkLinkRequest;

        public void Authorize(IOdinProvider odinProvider, LinkKeyProvider keyProvider, AuthDataStorage storage, bool isTester, Action<string, string> registerCallback)
        {
            _storage = storage;
            _isTester = isTester;
            _registerCallback = registerCallback;

            _linkData = new LinkData(SocialPlatform.ODIN, odinProvider.GetOdin());

            keyProvider.GetLinkKey(_linkData, key =>
            {
                // A key that is not a string becomes null here and is still sent.
                _odinKey = key as string;

                _checkLinkRequest = new CheckLinkRequest(_linkData.LinkCodeStr, _linkData.LinkId, _odinKey);
                _checkLinkRequest.Complete += OnOdinAuthComplete;
                _checkLinkRequest.Error += OnRequestError;
                _checkLinkRequest.Start();
            });
        }

        private void OnOdinAuthComplete(HttpRequest request)
        {
            // Cleared first because the request has finished and Dispose no longer needs to stop
            // it.
            _checkLinkRequest = null;

            request.Complete -= OnOdinAuthComplete;
            request.Error -= OnRequestError;

            var result = (request as CheckLinkRequest).Result;

            if (result == null)
            {
                CreateNew();
            }
            else if (String.IsNullOrEmpty(result.UserId))
            {
                // A result without a user id is treated as a failure rather than as a new device.
                if (Error != null) Error();
            }
            else
            {
                _authData = new AuthData(result.UserId, result.AuthKey);
                _storage.Save(_authData);

                if (Complete != null) Complete(_authData);
            }
        }

        private void CreateNew()
        {
            string udid = SystemInfo.deviceUniqueIdentifier;
            // The register key is an MD5 hash of the device identifier joined with a fixed suffix.
            string key = Md5.GetHash(udid + "_REGISTER_SECRET_PLACEHOLDER");
            var httpRequest = new RegisterRequest(udid, key, _isTester);
            httpRequest.Complete += OnDevAuthComplete;
            httpRequest.Error += OnRequestError;
            httpRequest.Start();
        }

        private void OnDevAuthComplete(HttpRequest request)
        {
            request.Complete -= OnDevAuthComplete;
            request.Error -= OnRequestError;

            var result = (request as RegisterRequest).Result;

            if (String.IsNullOrEmpty(result.UserId))
            {
                if (Error != null) Error();
            }
            else
            {
                // Unlike the existing-user path, this path does not call _storage.Save itself; the
                // storage is handed to LinkTask instead.
                _authData = new AuthData(result.UserId, result.AuthKey);

                // Reports an InitialAuth event with the new user id before linking completes.
                if (_registerCallback != null) _registerCallback("InitialAuth", result.UserId);

                var linkTask = new LinkTask(_authData, _storage, _linkData, _odinKey);
                linkTask.Complete += OnOdinLinkerComplete;
                linkTask.Error += OnOdinLinkerError;
                linkTask.Start();
            }
        }

        private void OnOdinLinkerComplete(LinkTask task)
        {
            if (Complete != null) Complete(_authData);
        }

        private void OnOdinLinkerError(LinkTask task)
        {
            if (Error != null) Error();
        }

        /// <summary>
        /// Clears subscribers so no event fires after disposal, and stops a pending link check; a
        /// registration or link task that is already running is not stopped.
        /// </summary>
        public void Dispose()
        {
            Error = null;
            Complete = null;
            _registerCallback = null;

            if (_checkLinkRequest != null)
            {
                _checkLinkRequest.Stop();
            }

            _checkLinkRequest = null;
        }

        /// <summary>
        /// Shared by both requests, so both Complete handlers are removed whichever request failed.
        /// </summary>
        private void OnRequestError(HttpRequest request)
        {
            _checkLinkRequest = null;

            request.Complete -= OnOdinAuthComplete;
            request.Complete -= OnDevAuthComplete;
            request.Error -= OnRequestError;

            if (Error != null) Error();
        }
    }
}
