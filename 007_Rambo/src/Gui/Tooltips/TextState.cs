/*
 * Tooltip text display state: available, unavailable or warning.
 */
namespace Rambo.Gui.Tooltips {
    public enum TextState {
        Available,
        Unavailable,
        Warning
    }
}
