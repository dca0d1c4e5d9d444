/*
 * Shows a fixed localized text in a dialog with the default title, button and close behaviour.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers.Batch
{
    internal class UnknownErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText => "duplicated_command_id_error_title".Localize();
    }
}
