/*
 * Contract for a popup that takes a configuration dictionary in Prepare and is then shown and
 * closed. It raises plain events around preparing, showing and closing, and Dismiss and Action
 * events that carry PopupEventArgs.
 */
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
    public interface IPopup
    {
        event EventHandler BeforePrepare;
        event EventHandler AfterPrepare;
        event EventHandler BeforeShow;
        event EventHandler BeforeClose;
        event EventHandler AfterClose;

        event EventHandler<PopupEventArgs> Dismiss;
        event EventHandler<PopupEventArgs> Action;

        void Prepare(Dictionary<string, object> configuration);
        void Show();
        void Close();

        void OnDismiss(PopupEventArgs eventArgs);
        void OnAction(PopupEventArgs eventArgs);
    }

}
