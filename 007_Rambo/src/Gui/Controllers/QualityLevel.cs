namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The quality levels of the player settings, by index: at Low the GUI skips its animations.
    /// </summary>
    public enum QualityLevel
    {
        Low,
        Medium,
        High
    }
}
