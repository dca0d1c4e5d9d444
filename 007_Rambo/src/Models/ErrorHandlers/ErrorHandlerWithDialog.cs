/*
 * Base for handlers that show one OK dialog per error and act when it closes. Handle may close
 * other dialogs, records the task, reads the subclass's text properties and subscribes
 * OnDialogClosed. On close the handler returns home, reloads the app or does nothing. An
 * explicitly set close behaviour wins over the subclass default, and CurrentTask lasts only from
 * Handle until the dialog closes.
 */
using System;
using Elravan.Log;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Gui.Controllers;
using Rambo.Services;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Models.ErrorHandlers
{
    public abstract class ErrorHandlerWithDialog : ProcessingErrorHandler
    {
        public enum Behaviour
        {
            /// <summary>
            /// Zero value, so a handler that never gets SetCloseBehaviour falls back to
            /// DefaultDialogClosedBehaviour.
            /// </summary>
            Undefined,

            None,
            ReloadApp,
            ReturnHome
        }

        protected IProcessingTask CurrentTask { get; private set; }

        protected IGuiManager GuiManager => Container.Use<IGuiManager>();
        protected IReloader Reloader => Container.Use<IReloader>();

        protected virtual bool MustCloseAllDialogs => true;

        protected virtual Behaviour DefaultDialogClosedBehaviour => Behaviour.None;

        protected virtual LocalizedString DialogTitle => "error_title".Localize();
        protected virtual LocalizedString DialogContentText => LocalizedString.Empty;
        protected virtual LocalizedString DialogButtonText => "ok_button".Localize();

        private Behaviour _closeBehaviour;

        private void OnDialogClosed()
        {
            // An explicit behaviour wins. For example, the batch service sets ReloadApp on its
            // PermissionDenied handler, so that handler's game-state check is never used there.
            switch (_closeBehaviour != Behaviour.Undefined ? _closeBehaviour : DefaultDialogClosedBehaviour)
            {
                case Behaviour.None:
                    break;
                case Behaviour.ReloadApp:
                    // DialogContentText is read before CurrentTask is cleared, so text built from
                    // the task still resolves.
                    Reloader.ReloadApp(DialogContentText);
                    break;
                case Behaviour.ReturnHome:
                    ReturnHome();
                    break;
                default:
                    CurrentTask = null;
                    throw new ArgumentOutOfRangeException();
            }

            CurrentTask = null;
        }

        public void SetCloseBehaviour(Behaviour behaviour)
        {
            _closeBehaviour = behaviour;
        }

        private static void ReturnHome()
        {
            if (GameStateTools.IsLocation(GameStateManager.GameState))
                return;
            GameStateManager.ReturnHome();
        }

        public override void Handle(IProcessingTask task)
        {

            if (Container == null)
                throw new InvalidOperationException("Not initialized.");

            // Set after the close: closing an earlier error's dialog clears CurrentTask.
            if (MustCloseAllDialogs)
                GuiManager.CloseAllDialogs();

            CurrentTask = task;

            // Only an explicitly set ReloadApp stops batch auto-sending here; a subclass default
            // of ReloadApp does not.
            if (_closeBehaviour == Behaviour.ReloadApp)
                Container.Use<ISharedLogic>().DisableBatchAutoSending("error with reload");

            // Read after CurrentTask is assigned because some subclasses build the text from the
            // task.
            var content = DialogContentText;

            var newDialog = GuiManager.ShowDialog<SimpleDialog>();
            newDialog.InitOkDialog(DialogTitle, content, DialogButtonText);
            newDialog.OnCloseCallback += OnDialogClosed;
        }
    }
}
