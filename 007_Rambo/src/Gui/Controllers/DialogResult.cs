namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// How a dialog was left: confirmed, or closed any other way.
    /// </summary>
    public enum DialogResult
    {
        Ok,
        Cancel
    }
}
