/*
 * Shows a fixed text and returns home when the dialog closes, unless a close behaviour is set
 * explicitly.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class NotAMemberErrorHandler : ErrorHandlerWithDialog
    {
        protected override Behaviour DefaultDialogClosedBehaviour => Behaviour.ReturnHome;

        protected override LocalizedString DialogContentText => "clan_command_error_NotAMember".Localize();
    }
}
