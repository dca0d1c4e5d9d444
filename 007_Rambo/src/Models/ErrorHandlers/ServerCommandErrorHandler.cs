/*
 * Base for error dialogs shown when a server command fails. A subclass supplies the locale key for
 * the text and may override the title, the button, whether all dialogs close first, and what
 * happens on close. Initialize must be called once before Handle. Handle shows an OK dialog, using
 * the unknown-error key when the locale lacks the key. When the dialog closes it reloads the app,
 * returns home or does nothing.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Models.ErrorHandlers
{
    public abstract class ServerCommandErrorHandler
    {
        protected enum Behaviour
        {
            None,
            ReloadApp,
            ReturnHome
        }

        private bool _initialized;

        protected ServerCommandErrorHandler()
        {
        }

        /// <summary>
        /// ReloadApp receives the subclass's DialogContentText key, even when the dialog showed the
        /// fallback key instead.
        /// </summary>
        private void OnDialogClosed()
        {
            switch (DialogClosedBehaviour) {
                case Behaviour.None:
                    break;
                case Behaviour.ReloadApp:
                    GameStateManager.ReloadApp(DialogContentText);
                    break;
                case Behaviour.ReturnHome:
                    ReturnHome();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Does nothing when GameStateTools says the current state is already a location.
        /// </summary>
        private static void ReturnHome()
        {
            if (GameStateTools.IsLocation(GameStateManager.GameState)) {
                return;
            }

            GameStateManager.ReturnHome();
        }

        /// <summary>
        /// A second call throws, so the dependencies are set exactly once.
        /// </summary>
        public void Initialize(ISharedLogic sharedLogic, IGuiManager guiManager)
        {
            if (_initialized) {
                throw new InvalidOperationException();
            }

            SharedLogic = sharedLogic;
            GuiManager = guiManager;
            _initialized = true;
        }

        public void Handle()
        {
            if (!_initialized) {
                throw new InvalidOperationException("Not initialized.");
            }

            if (MustCloseAllDialogs) {
                GuiManager.CloseAllDialogs();
            }

            var contentText = DialogContentText;

            // A key missing from the locale, for example one not yet added, is replaced by
            // "clan_unknown_logic_error" for display only.
            if (!Locale.ContainsKey(contentText))
                contentText = "clan_unknown_logic_error"; 
            
            var dlg = GuiManager.ShowDialog<SimpleDialog>();
            dlg.InitOkDialog(DialogTitle, contentText, DialogButtonText);
            // The close callback is attached after InitOkDialog, and only when the dialog closes
            // does OnDialogClosed run.
            dlg.OnCloseCallback += OnDialogClosed;
        }

        protected ISharedLogic SharedLogic {get; private set;}
        protected IGuiManager GuiManager {get; private set;}
        protected abstract string DialogContentText {get;}

        protected virtual bool MustCloseAllDialogs
        {
            get { return true; }
        }

        protected virtual Behaviour DialogClosedBehaviour
        {
            get { return Behaviour.None; }
        }

        protected virtual string DialogTitle
        {
            get { return "error_title"; }
        }

        protected virtual string DialogButtonText
        {
            get { return "ok_button"; }
        }
    }

    /// <summary>
    /// Always shows the generic unknown-error text, with the default title, button and close
    /// behaviour.
    /// </summary>
    public class UnknownErrorHandler : ServerCommandErrorHandler
    {
        public UnknownErrorHandler()
        {
        }

        protected override string DialogContentText
        {
            get { return "clan_unknown_logic_error"; }
        }
    }
}
