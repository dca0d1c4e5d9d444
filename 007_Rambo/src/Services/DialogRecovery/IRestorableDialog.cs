/*
 * A GUI dialog whose state can be read and restored, and whose saving is checked per game state.
 */
using Elravan.Common;

namespace Rambo.Services.DialogRecovery {
    public interface IRestorableDialog : IGuiView {
        object DialogState { get; }
        void Restore(object dialogState);
        bool CanSave(GameState gameState);
    }
}
