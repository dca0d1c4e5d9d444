/*
 * Shows a fixed localized message in a dialog and returns home when it closes, unless a close
 * behaviour is set explicitly.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class BaseAttackFailErrorHandler : ErrorHandlerWithDialog
    {
        protected override ErrorHandlerWithDialog.Behaviour DefaultDialogClosedBehaviour =>
            ErrorHandlerWithDialog.Behaviour.ReturnHome;

        protected override LocalizedString DialogContentText => "clan_hh_base_state_not_valid".Localize();
    }
}
