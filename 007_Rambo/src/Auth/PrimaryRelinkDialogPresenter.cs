/*
 * Shows the account-conflict choice once both accounts' info has loaded, or an update-required
 * notice instead when the other account's info request flagged an outdated client. On the chooser,
 * every pick goes through a yes/no confirmation. Only Yes closes the chooser and passes the chosen
 * account's auth data to CallResolved, while No just restores the arrow buttons. The cancel
 * callback is kept here because the update notice calls it when it closes.
 */
using System;
using Elravan.Auth;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using Elravan.Locale;

namespace Rambo.Auth
{
    public class PrimaryRelinkDialogPresenter : RelinkDialogPresenter
    {
        private readonly IGuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;
        private Action _onCancel;

        public PrimaryRelinkDialogPresenter(IGuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        public override void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null)
        {
            base.Show(current, other, onResolved, onCancel);
            // The notice's close handler reads this field when the handler runs, not when it is
            // attached.
            _onCancel = onCancel;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            // _versionHandler exists only when Prepare had another account to query, so a missing
            // handler sends the flow to the normal chooser.
            if (this._versionHandler?.IsUpdatedVersion == true)
            {
                // need update app
                var simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
                simpleDialog.InitOkDialog("auth_updated_version_required_title".Localize(),
                                          "auth_updated_version_required_desc".Localize("application_name".Localize()),
                                          "ok_button".Localize(), false);
                // Closing the notice cancels the relink, and no account is resolved on this path.
                simpleDialog.OnCloseCallback += delegate { _onCancel?.Invoke(); };   
            }
            else
            {
                _selectDialog = _guiManager.ShowDialog<ChooseProgressDialog>();
                _selectDialog.Init(_currentPlayerData, _otherPlayerData);
                _selectDialog.IsModal = true;
                // The chooser reports the picked account's user id, and the arrow buttons stay
                // hidden while a confirmation is open.
                _selectDialog.Selected += delegate(string userId)
                {                   
                    ButtonsController.Instance.SetArrowsVisibility(false);

                    // Only an exact match with the other account's id counts as picking it. Any
                    // other id, null included, is handled as keeping the current account.
                    if ( userId == _otherPlayerData.AuthData.UserId )
                    {
                        //select other one
                        var simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
                        simpleDialog.IsModal = true;
                        simpleDialog.InitYesNoDialog("choose_progress_alert_title".Localize(),
                            "choose_progress_select_other_warning".Localize("social_facebook".Localize())
                            ,"yes_button".Localize(), "no_button".Localize());
                        simpleDialog.OnYesCallback += delegate
                        {
                            _selectDialog.Close();
                            CallResolved(_otherPlayerData.AuthData);
                        };
                        simpleDialog.OnNoCallback += delegate { ButtonsController.Instance.SetArrowsVisibility(true); };
                    }
                    else
                    // select current one
                    {
                        var simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
                        simpleDialog.IsModal = true;
                        simpleDialog.InitYesNoDialog("choose_progress_alert_title".Localize(),
                            "choose_progress_select_current_warning".Localize("social_facebook".Localize())
                            ,"yes_button".Localize(), "no_button".Localize());
                        simpleDialog.OnYesCallback += delegate
                        {
                            _selectDialog.Close();
                            CallResolved(_currentPlayerData.AuthData);
                        };
                        simpleDialog.OnNoCallback += delegate { ButtonsController.Instance.SetArrowsVisibility(true); };
                    }
                };
            }
        }
    }
}
