/*
 * A disposable tab with enable, disable, select, deselect and close calls, a Selected event and a
 * reselect flag.
 */
using System;

namespace Rambo.Gui.Tabs {
    public interface ITab : IDisposable {
        event Action Selected;

        bool IsReselectable { get; }
        void Enable();
        void Disable();
        void Select();
        void Deselect();
        void Close();
    }
}
