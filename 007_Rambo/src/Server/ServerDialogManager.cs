/*
 * Shows one server-described dialog and, once it closes, runs the actions of the chosen button.
 * ProcessAction picks the kind of dialog from the button count. The close callback runs
 * ProcessActions and then raises Complete. Complete gets false when the chosen button or the
 * dialog asks to stop processing, and true otherwise. A dialog with no buttons, or with any count
 * other than one or two, is not shown and completes with true.
 */
using System;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;
using Elravan.Locale;
using Rambo.Server;

namespace Rambo.Server {
    /// <summary>
    /// Обрабатывает запросы от сервера
    /// </summary>
    // Server request handler
    class ServerDialogManager {
        // GUI manager
        readonly IGuiManager _guiManager;
        // диалог
        // Dialog
        SimpleDialog _dlg;

        /// <summary>
        /// Starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event Action<bool> Complete = delegate {}; 
        // Данные по диалогу
        // Data on dialog
        ServerDialogData _dialogData;
        // данные по кнопкам
        // Button data
        ServerDialogButtonData _curButton;

        public ServerDialogManager(IGuiManager gui, ServerDialogData dialogData) 
        {
            _guiManager = gui;
            _dialogData = dialogData;
        }

        public void ProcessAction() {
            if (_dialogData == null || _dialogData.Buttons == null) 
            {
                Complete(true);
                return;
            }

            if( _dialogData.Buttons.Length == 1 ) 
            { // один button - информационное сообщение
                _dlg = _guiManager.ShowDialog<SimpleDialog>();
                _dlg.IsModal = false;
                _dlg.InitOkDialog( _dialogData.Title.Localize(), _dialogData.Message.Localize(),
                                  _dialogData.Buttons[0].Title.Localize(), false );
                _dlg.OnCloseCallback += DlgOnOnCloseCallback;

                // With a single button, its actions run whenever the dialog closes.
                _curButton = _dialogData.Buttons[0];
            } 
            else if( _dialogData.Buttons.Length == 2 ) 
            { // два button - подтверждение
                _dlg = _guiManager.ShowDialog<SimpleDialog>();
                _dlg.IsModal = false;
                _dlg.InitYesNoDialog( _dialogData.Title.Localize(), _dialogData.Message.Localize(),
                                     _dialogData.Buttons[0].Title.Localize(), _dialogData.Buttons[1].Title.Localize() );
                _dlg.OnYesCallback += DlgOnOnYesCallback;
                _dlg.OnCloseCallback += DlgOnOnCloseCallback;
                // The second button stays chosen unless the yes callback switches the choice to
                // the first button before the close callback runs.
                _curButton = _dialogData.Buttons[1];
            } 
            else
            {
                Complete(true);
            }
        }

        void DlgOnOnYesCallback() {
            _curButton = _dialogData.Buttons[0];
            _dlg.OnYesCallback -= DlgOnOnYesCallback;
        }

        void DlgOnOnCloseCallback() {
            _dlg.OnCloseCallback -= DlgOnOnCloseCallback;
            ProcessActions();
            // Example: stopProcessing false on the dialog and true on the chosen button gives
            // Complete(false).
            Complete(!(_curButton.StopProcessing || _dialogData.StopProcessing));
        }

        void ProcessActions() {
            if (_curButton.Actions == null) {
                return;
            }

            foreach (ServerButtonAction actionData in _curButton.Actions) {
                // Unknown action names are skipped. "reload" uses the "reason" parameter when one
                // is present, and "gotoLink" runs only when a "link" parameter exists.
                if (actionData.Action == "reload") {

                    string reason = "reload by server dialog";
                    if (actionData.Parameters != null && actionData.Parameters.ContainsKey("reason"))
                    {
                        reason = actionData.Parameters["reason"].ToString();
                    }

                    GameStateManager.ReloadApp(reason);

                } else if (actionData.Action == "gotoLink" && actionData.Parameters != null && actionData.Parameters.ContainsKey("link")) {

                    UnityEngine.Application.OpenURL(actionData.Parameters["link"].ToString());

                } else if (actionData.Action == "close") {

                    GameStateManager.CloseApp();
                    break; // после этого приложения уже не будет

                }
            }
        }
    }
}
