/*
 * Shows the clan-creation name error in a dialog with a clan-create title and close button,
 * leaving any already open dialogs open.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class BadClanNameErrorHandler: ErrorHandlerWithDialog
    {
        protected override bool MustCloseAllDialogs => false;

        protected override LocalizedString DialogTitle => "clan_create_title".Localize();
        protected override LocalizedString DialogContentText => "clan_create_error_badName".Localize();
        protected override LocalizedString DialogButtonText => "close_button".Localize();
    }
}
