/*
 * Shows the same fixed text the common command handler falls back to, with the base defaults.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class ClanUnknownErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText => "clan_unknown_logic_error".Localize();
    }
}
