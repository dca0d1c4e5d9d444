/*
 * Fallback dialog for clan command errors that picks its text from the server message.
 */
using Elravan.Locale;

namespace Rambo.Models.ErrorHandlers
{
    public class CommonServerCommandErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText
        {
            get
            {
                // Message "NotAMember" gives key "clan_command_error_NotAMember". CurrentTask is
                // set only between Handle and the dialog closing.
                var key = $"clan_command_error_{CurrentTask.Result.Message}";
                key = Locale.ContainsKey(key) ? key : "clan_unknown_logic_error";
                return key.Localize();
            }
        }
    }
}
