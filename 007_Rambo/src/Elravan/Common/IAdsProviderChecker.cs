namespace Elravan.Common
{
    /// <summary>
    /// Tells whether an ad provider can be used on this platform.
    /// </summary>
    public interface IAdsProviderChecker
    {
        bool IsProviderAvailable(string provider);
    }
}
