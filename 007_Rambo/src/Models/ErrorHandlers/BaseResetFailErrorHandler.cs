/*
 * Shows the same message as the base-attack failure handler, but keeps the default close
 * behaviour.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class BaseResetFailErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText => "clan_hh_base_state_not_valid".Localize();
    }
}
