/*
 * Shows the account chooser after both accounts' info has loaded and treats the two picks
 * differently. Picking the other account closes the chooser and resolves with it straight away.
 * Any other pick hides the arrow buttons and asks for confirmation with a warning that names the
 * other account's platform, and only Yes resolves with the current account.
 */
using Rambo.Gui.Controllers;
using Elravan.Locale;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;

namespace Rambo.Auth
{
    public class SecondaryRelinkDialogPresenter : RelinkDialogPresenter
    {
        private readonly IGuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;

        public SecondaryRelinkDialogPresenter(IGuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            _selectDialog = _guiManager.ShowDialog<ChooseProgressDialog>();
            _selectDialog.Init(_currentPlayerData, _otherPlayerData);
            _selectDialog.IsModal = true;
            _selectDialog.Selected += delegate(string userId)
            {
                // When the other account has no auth data, every pick, null included, takes the
                // confirmation path toward the current account.
                if (_otherPlayerData.AuthData != null && userId == _otherPlayerData.AuthData.UserId)
                {
                    _selectDialog.Close();
                    CallResolved(_otherPlayerData.AuthData);
                }
                else
                {
                    ButtonsController.Instance.SetArrowsVisibility(false);
                    var simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
                    simpleDialog.IsModal = true;
                    simpleDialog.InitYesNoDialog("choose_progress_alert_title".Localize(),
                        "choose_progress_select_current_warning".Localize(SocialPlatformDataProvider.GetSocialPlatformLabel(_otherPlayerData.Platform))
                        ,"yes_button".Localize(), "no_button".Localize());
                    simpleDialog.OnYesCallback += delegate
                    {
                        _selectDialog.Close();
                        CallResolved(_currentPlayerData.AuthData);
                    };
                    // No leaves the chooser open and brings the arrows back, so another pick can
                    // be made.
                    simpleDialog.OnNoCallback += delegate { ButtonsController.Instance.SetArrowsVisibility(true); };
                }
            };
        }
    }
}
