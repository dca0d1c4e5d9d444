/*
 * Sets up the Helpshift support SDK at load time and identifies the player to it by user id and
 * player name from the shared logic's data. After a later Facebook login it also passes the
 * player's name and Facebook email. Start completes the task whether or not the SDK setup
 * succeeded.
 */
using System;
using Elravan.Log;
using Elravan.Social;
using Rambo.SharedLogic;
using Helpshift;

namespace Rambo.Initialization.Tasks
{
    public class InitHelpshiftTask : ILoadingTask
    {
        #region Constructors

        public InitHelpshiftTask(InitSharedLogicTask initLogicTask)
        {
            _initLogicTask = initLogicTask;
        }

        #endregion

        #region Properties
        #region ILoadingTask Members

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Weight { get; private set; }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get; private set; }
        public float Progress
        {
            get { return 0.0f; }
        }
        public string LoadingText { get; private set; }
        public bool SendLoadingEvent { get { return true; } }
        public int Priority { get; private set; }

        #endregion
        #endregion

        private readonly InitSharedLogicTask _initLogicTask;
        private ISharedLogic _logic;
        private HelpshiftSdk _help;

        #region Methods

        #region ILoadingTask Members

        public void Start()
        {
            SocialManager.Instance.LoggedIn += OnLogin;

            _logic = _initLogicTask.Logic;
            _help = HelpshiftSdk.getInstance();

            // Install and login share one try block, so a failure in install also skips the login.
            // Either failure is only logged, and Complete is still raised below.
            try
            {
                _help.install();
                _help.login(_logic.Data.self.userId, _logic.Data.self.player.name, null);
            } catch (Exception e)
            {
                Tracer.LogError("Error initializing helpshift:\n" + e, TagType.Ads);
            }

            if (Complete != null)
                Complete(this);
        }

        private void OnLogin(SocialPlatform platform)
        {
            // Acts only on Facebook logins, and only while the manager still reports that platform
            // as logged in; logins on other platforms are ignored.
            if (platform != SocialPlatform.Facebook || !SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
                return;

            // A missing name or email becomes an empty string, so the SDK always receives two
            // non-null values.
            string name = _logic.Data.self.player.name ?? string.Empty;
            string email = SocialManager.Instance.GetUserEmail(SocialPlatform.Facebook) ?? string.Empty;

            _help.setNameAndEmail(name, email);
        }

        public void Stop()
        {
        }

        #endregion

        #endregion
    }
}
