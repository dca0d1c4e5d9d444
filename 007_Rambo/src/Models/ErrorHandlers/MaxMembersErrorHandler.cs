/*
 * Shows a join error in a dialog with a clan-join title and close button, keeping other open
 * dialogs.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class MaxMembersErrorHandler : ErrorHandlerWithDialog
    {
        protected override bool MustCloseAllDialogs => false;

        protected override LocalizedString DialogTitle => "clan_join_error_title".Localize();
        protected override LocalizedString DialogContentText => "clan_join_error_maxmembers".Localize();
        protected override LocalizedString DialogButtonText => "close_button".Localize();
    }
}
