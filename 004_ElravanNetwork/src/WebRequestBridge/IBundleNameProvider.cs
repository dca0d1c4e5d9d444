/*
 * Maps a bundle URL to the name the bundle cache stores it under.
 */
namespace Elravan.Network.WebRequestBridge
{
    public interface IBundleNameProvider
    {
        string GetName(string url);
    }
}
