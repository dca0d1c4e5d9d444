/*
 * Tooltip slot display state: available, unavailable or highlighted.
 */
namespace Rambo.Gui.Tooltips {
    public enum SlotState {
        Available,
        Unavailable,
        Highlighted
    }
}
