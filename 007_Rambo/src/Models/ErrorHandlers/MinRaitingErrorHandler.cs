/*
 * Handles both minimum-level and minimum-rating errors with one clan-join error dialog, leaving
 * other open dialogs in place.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class MinRaitingErrorHandler : ErrorHandlerWithDialog
    {
        protected override bool MustCloseAllDialogs => false;

        protected override LocalizedString DialogTitle => "clan_join_error_title".Localize();

        protected override LocalizedString DialogContentText => "clan_join_error_rating".Localize();

        protected override LocalizedString DialogButtonText => "close_button".Localize();
    }
}
