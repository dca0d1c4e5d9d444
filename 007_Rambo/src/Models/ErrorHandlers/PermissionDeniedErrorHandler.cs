/*
 * Shows a permission-denied text and picks its close action from the game state at close time.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Services;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Models.ErrorHandlers
{
    public class PermissionDeniedErrorHandler : ErrorHandlerWithDialog
    {
        protected override Behaviour DefaultDialogClosedBehaviour
        {
            get
            {
                // Read when the dialog closes: in a carrier state the player is sent home,
                // otherwise nothing happens.
                return GameStateTools.IsCarrier(GameStateManager.GameState) ?
                    Behaviour.ReturnHome :
                    Behaviour.None;
            }
        }

        protected override LocalizedString DialogContentText => "clan_command_error_PermissionDenied".Localize();
    }
}
