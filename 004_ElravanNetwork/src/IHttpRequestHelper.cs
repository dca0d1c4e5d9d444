/*
 * Supplies requests with endpoint URLs, client platform, version and language, retry counts and
 * delays per retry kind, and local and server times that may be unavailable.
 */
namespace Elravan.Network
{
    public enum RequestRetriesType
    {
        Default,
        Quick,
        COMMON
    }

    public interface IHttpRequestHelper
    {
        string GetUrl(UrlType urlType);
        string Platform { get; }
        string Version { get; }
        string Lang { get; }
        int GetMaxRetries(RequestRetriesType requestRetriesType);
        float GetRetryDelay(RequestRetriesType requestRetriesType,int retry);

        bool TryGetTime(out long time);
        bool TryGetServerTime(out long time);
    }
}
