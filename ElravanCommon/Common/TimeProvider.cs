namespace Elravan.Common
{
    /// <summary>
    /// The game's clock, which the shared logic exposes.
    /// </summary>
    public class TimeProvider
    {
    }
}
