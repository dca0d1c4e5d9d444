/*
 * Shows the account chooser after both accounts' info has loaded and resolves according to the
 * pick. A null id closes the chooser and resolves with null, and the other account is taken at
 * once. Keeping the current account needs a yes/no confirmation whose warning names the other
 * account's platform.
 */
using Rambo.Gui.Controllers;
using Elravan.Locale;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;

namespace Rambo.Auth
{
    public class SecondarySelectorDialogPresenter : RelinkDialogPresenter
    {
        private readonly IGuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;

        public SecondarySelectorDialogPresenter(IGuiManager guiManager)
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
                if (userId == null)
                {
                    _selectDialog.Close();
                    CallResolved(null);
                }
                else
                {
                    // Any non-null id that is not the current account's is treated as the other
                    // account, without checking it against the other account's id.
                    if (userId == _currentPlayerData.AuthData.UserId)
                    {
                        ButtonsController.Instance.SetArrowsVisibility(false);
                        // The arrow buttons stay hidden while the confirmation is open. No
                        // restores them and leaves the chooser up, while Yes closes the chooser
                        // and resolves with the current account.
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
                        simpleDialog.OnNoCallback += delegate { ButtonsController.Instance.SetArrowsVisibility(true); };
                    }
                    else
                    {
                        _selectDialog.Close();
                        CallResolved(_otherPlayerData.AuthData);
                    }
                }
            };
        }
    }
}
