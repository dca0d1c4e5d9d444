/*
 * Shows the account chooser once both accounts' info has loaded and resolves straight from the
 * pick, with no confirmation step. A null id closes the chooser and resolves with null. An id
 * equal to the current account's picks that account, and any other id picks the other account.
 */
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;

namespace Rambo.Auth
{
    public class PrimarySelectorDialogPresenter : RelinkDialogPresenter
    {
        private readonly IGuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;

        public PrimarySelectorDialogPresenter(IGuiManager guiManager)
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
                // A null id means no account was picked.
                if (userId == null)
                {
                    _selectDialog.Close();
                    CallResolved(null);
                }
                else
                {
                    _selectDialog.Close();
                    CallResolved(userId == _currentPlayerData.AuthData.UserId ? _currentPlayerData.AuthData : _otherPlayerData.AuthData);
                }
            };
        }
    }
}
