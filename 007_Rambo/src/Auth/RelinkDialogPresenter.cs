/*
 * Fetches private info for the current and the other account in parallel, and calls the subclass's
 * ShowDialog only after every started request has completed. Prepare queues one request per
 * non-null account. Each completion fills the matching player-data field and removes its request
 * from the shared pending list, and TryShowDialog shows the dialog once that list is empty. Only
 * the other account's request carries the handler that flags an outdated-client error for
 * subclasses to read.
 */
using System.Collections.Generic;
using Elravan.Auth;
using Rambo.Server;
using Rambo.Utils;
using Elravan.Server;
using Server;
using UnityEngine;

namespace Rambo.Auth
{
    public abstract class RelinkDialogPresenter : LinkConflictResolverBase
    {
        /// <summary>
        /// Flags outdated-client only when the JSON body has both an "error" and a "message" key
        /// with the expected values. The response is reported done either way.
        /// </summary>
        protected class VersionDialogResponseHandler : ResponseHandler
        {
            public bool IsUpdatedVersion { get; private set; }
            
            protected override void ProcessAction(HttpRequest request)
            {
                if (request.JsonBody.ContainsKey("error")
                    && request.JsonBody.ContainsKey("message")
                    && request.JsonBody["error"] as string == "commonError"
                    && request.JsonBody["message"] as string == "bad client version!")
                {
                    this.IsUpdatedVersion = true;
                }
                this.ProcessDoneEvent(true);
            }
        }
        
        protected VersionDialogResponseHandler _versionHandler;
        
        /// <summary>
        /// Both start as empty objects, so a subclass still gets non-null data for an account that
        /// was null in Prepare.
        /// </summary>
        protected ConflictResolverPlayerData _currentPlayerData = new ConflictResolverPlayerData();
        protected ConflictResolverPlayerData _otherPlayerData = new ConflictResolverPlayerData();

        private readonly List<PrivateInfoRequest<PrivateInfoResult>> _requests =
            new List<PrivateInfoRequest<PrivateInfoResult>>();

        protected override void Prepare(AuthData current, AuthData other)
        {
            if (current != null)
            {
                var request = new PrivateInfoRequest<PrivateInfoResult>(current.UserId, current.AuthKey);
                request.Complete += delegate(HttpRequest r)
                {
                    HandleRequest(r, current, out _currentPlayerData);
                };
                request.Error += delegate(HttpRequest r)
                {
                    // A failed info request resolves nothing; it shows the reload-app dialog with
                    // the request's error code attached.
                    GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PrivateInfoError, r.ErrorCode), true);
                };
                _requests.Add(request);
            }

            if (other != null)
            {
                var request = new PrivateInfoRequest<PrivateInfoResult>(other.UserId, other.AuthKey);
                // Set only here, so _versionHandler stays null when there is no other account.
                this._versionHandler = new VersionDialogResponseHandler();
                request.SetHandler(this._versionHandler);
                request.Complete += delegate(HttpRequest r)
                {
                    HandleRequest(r, other, out _otherPlayerData);
                };
                request.Error += delegate(HttpRequest r)
                {
                    GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PrivateInfoError, r.ErrorCode), true);
                };
                _requests.Add(request);
            }

            // With both accounts null nothing is queued, so the dialog shows at once and no
            // request starts.
            if (TryShowDialog())
            {
                return;
            }

            foreach (var request in _requests)
            {
                request.Start();
            }
        }

        /// <summary>
        /// Keeps the account's info from the finished request; the dialog shows once the last one
        /// is done.
        /// </summary>
        private void HandleRequest(HttpRequest request, AuthData authData, out ConflictResolverPlayerData playerData)
        {
            var infoRequest = (PrivateInfoRequest<PrivateInfoResult>) request;
            playerData = new ConflictResolverPlayerData(authData, infoRequest.PrivateInfo);
            _requests.Remove(infoRequest);
            // With two accounts, the first completion leaves one pending request and shows
            // nothing; the second empties the list and shows the dialog.
            TryShowDialog();
        }

        private bool TryShowDialog()
        {
            if (_requests.Count > 0)
            {
                return false;
            }
            ShowDialog();
            return true;
        }
    }
}
