namespace Elravan.EditorShared.Logger
{
    /// <summary>
    /// The engine's quality levels, lowest first.
    /// </summary>
    public enum GraphicsQuality
    {
        Low,
        Medium,
        High
    }
}
