using Elravan.Social;
using Rambo.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A Facebook button in one of its uses (share, invite friends, connect the account); a click
    /// goes to the handler given with the use. While the tutorial forces the buttons off, a click
    /// does nothing.
    /// </summary>
    public class FacebookButton : Button
    {
        [SerializeField] private GameObject _shareState;
        [SerializeField] private GameObject _inviteState;
        [SerializeField] private GameObject _connectState;
        [SerializeField] private GameObject _connectedState;

        private ISocialButtonClickHandler _handler;
        private bool _showsConnection;

        public static bool ForceDisable { get; set; }

        public void InitShare(ISharedLogic logic, ISocialButtonClickHandler handler)
        {
            Init(handler, _shareState);
        }

        public void InitInvite(ISharedLogic logic, ISocialButtonClickHandler handler)
        {
            Init(handler, _inviteState);
        }

        /// <summary>
        /// Shows whether the account is connected to Facebook, and follows logins and logouts.
        /// </summary>
        public void InitConnected(ISharedLogic logic, ISocialButtonClickHandler handler)
        {
            Init(handler, null);
            _showsConnection = true;
            SocialManager.Instance.LoggedIn += OnLoginChanged;
            SocialManager.Instance.LoggedOut += OnLoginChanged;
            UpdateConnection();
        }

        private void Init(ISocialButtonClickHandler handler, GameObject state)
        {
            Dispose();
            _handler = handler;

            _shareState.SetActive(state == _shareState);
            _inviteState.SetActive(state == _inviteState);
            _connectState.SetActive(false);
            _connectedState.SetActive(false);

            onClick.AddListener(OnClick);
        }

        private void OnLoginChanged(SocialPlatform platform)
        {
            if (platform == SocialPlatform.Facebook)
            {
                UpdateConnection();
            }
        }

        private void UpdateConnection()
        {
            var connected = SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook);
            _connectState.SetActive(!connected);
            _connectedState.SetActive(connected);
        }

        private void OnClick()
        {
            if (ForceDisable || _handler == null)
            {
                return;
            }

            _handler.Handle();
        }

        /// <summary>
        /// Lets go of the handler and the login events; the button can be given a new use after.
        /// </summary>
        public void Dispose()
        {
            onClick.RemoveListener(OnClick);

            if (_showsConnection)
            {
                _showsConnection = false;
                SocialManager.Instance.LoggedIn -= OnLoginChanged;
                SocialManager.Instance.LoggedOut -= OnLoginChanged;
            }

            if (_handler != null)
            {
                _handler.Dispose();
                _handler = null;
            }
        }
    }
}
