/*
 * Supplies the authentication flow with dialog presenters for resolving account link conflicts,
 * and with a loading overlay. Each Create call returns a new presenter built on the same GUI
 * manager given to the constructor. The loading presenter only forwards Show and Close to
 * BlockingOverlay's connecting display.
 */
using Elravan.Auth;
using Rambo.Services.ViewServices;

namespace Rambo.Auth
{
    /// <summary>
    /// The auth manager's dialogs: the four account choices and the connecting overlay shown while
    /// an account is switched or made.
    /// </summary>
    public class AuthUiFactory : ILinkConflictResolverFactory
    {
        /// <summary>
        /// Keeps no state of its own besides the GUI manager.
        /// </summary>
        private class LoadingUiPresenter : ILoadingUiPresenter
        {
            private readonly IGuiManager _guiManager;

            public LoadingUiPresenter(IGuiManager guiManager)
            {
                _guiManager = guiManager;
            }

            public void Show()
            {
                BlockingOverlay.ShowConnecting(_guiManager);
            }

            public void Close()
            {
                BlockingOverlay.Hide(_guiManager);
            }
        }

        private readonly IGuiManager _guiManager;

        public AuthUiFactory(IGuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        /// <summary>
        /// Each call builds a new presenter, so two calls never share one dialog instance.
        /// </summary>
        public ILinkConflictResolver CreatePrimarySelector()
        {
            return new PrimarySelectorDialogPresenter(_guiManager);
        }

        public ILinkConflictResolver CreatePrimaryRelink()
        {
            return new PrimaryRelinkDialogPresenter(_guiManager);
        }

        public ILinkConflictResolver CreateSecondarySelector()
        {
            return new SecondarySelectorDialogPresenter(_guiManager);
        }

        public ILinkConflictResolver CreateSecondaryRelink()
        {
            return new SecondaryRelinkDialogPresenter(_guiManager);
        }

        public ILoadingUiPresenter CreateLoadingUi()
        {
            return new LoadingUiPresenter(_guiManager);
        }
    }
}
