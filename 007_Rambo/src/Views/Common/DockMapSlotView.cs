namespace Rambo.Views.Common
{
    /// <summary>
    /// The view of the slot with id "dock", where the dock is built. It behaves as any build slot
    /// (the market at the dock's def while available, the headquarters hint while locked); its own
    /// type is what the slot factory makes for the slot "dock".
    /// </summary>
    public class DockMapSlotView : MapSlotView
    {
    }
}
