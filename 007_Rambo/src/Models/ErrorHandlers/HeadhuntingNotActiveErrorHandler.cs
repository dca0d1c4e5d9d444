/*
 * Shows a fixed localized text with the default title, button and close behaviour.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class HeadhuntingNotActiveErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText => "headhunting_not_active_error".Localize();
    }
}
