/*
 * Shows the duplicated-command dialog while keeping other dialogs open, and reloads the app on
 * close. The reload is only a default, so Handle does not disable batch auto-sending unless
 * ReloadApp is also set explicitly.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class DuplicatedCommandErrorHandler : ErrorHandlerWithDialog
    {
        protected override bool MustCloseAllDialogs => false;

        protected override Behaviour DefaultDialogClosedBehaviour => Behaviour.ReloadApp;

        protected override LocalizedString DialogTitle => "duplicated_command_id_error_title".Localize();
        protected override LocalizedString DialogContentText => "duplicated_command_id_error_message".Localize();
        protected override LocalizedString DialogButtonText => "close_button".Localize();
    }
}
