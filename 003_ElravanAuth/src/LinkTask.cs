/*
 * Adds one link for a user on the server as a queueable task. Start sends the create-link request
 * with the user's credentials, the platform code and id, and the precomputed link key. On success
 * the link is written into the shared AuthData, and the whole record is saved to storage before
 * Complete fires. Failures never touch AuthData. Stop only detaches the handlers, so a request
 * already sent keeps running but its outcome is ignored.
 */
using System;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Social;

namespace Elravan.Auth
{
    class LinkTask : ITask<LinkTask>
    {
        private readonly AuthData _authData;
        private readonly AuthDataStorage _storage;
        private readonly object _linkKey;
        private readonly LinkData _linkData;

        private Server.CreateLinkRequest _createLinkRequest;

        public LinkTask(AuthData authData, AuthDataStorage storage, LinkData linkData, object linkKey)
        {
            _authData = authData;
            _storage = storage;
            _linkData = linkData;
            _linkKey = linkKey;
        }
        
        public Action<LinkTask> Complete { get; set; }
        public Action<LinkTask> Error { get; set; }
        public int Priority { get; private set; }

        public void Start()
        {
            _createLinkRequest = new Server.CreateLinkRequest(_authData.UserId, _authData.AuthKey, _linkData.LinkCodeStr, _linkData.LinkId, _linkKey);
            _createLinkRequest.Complete += OnRequestComplete;
            _createLinkRequest.Error += OnRequestError;
            _createLinkRequest.Start();
        }

        private void OnRequestComplete(Server.HttpRequest request)
        {
            request.Complete -= OnRequestComplete;
            request.Error -= OnRequestError;

			var result = ((Server.CreateLinkRequest) request).Result;
            
            // A null result is the success path; any non-null result is reported through Error
            // without recording the link.
            if (result == null)
            {
                _authData.SetLink(_linkData);
                // Saving must follow SetLink so that the persisted session includes the new link.
                _storage.Save(_authData);
                if (Complete != null) 
                    Complete(this);
            }
            else
            {
                if (Error != null)
                    Error(this);
            }
        }

        private void OnRequestError(Server.HttpRequest request)
        {
            request.Complete -= OnRequestComplete;
            request.Error -= OnRequestError;
            
            if (Error != null) 
                Error(this);
        }

        public void Stop()
        {
            if (_createLinkRequest != null)
            {
                _createLinkRequest.Complete -= OnRequestComplete;
                _createLinkRequest.Error -= OnRequestError;
            }
            _createLinkRequest = null;
        }
    }
}
