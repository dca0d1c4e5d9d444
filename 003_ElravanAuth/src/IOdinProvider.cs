/*
 * Source of the ODIN string that is passed to the auth handlers and manager.
 */
namespace Elravan.Auth
{
    public interface IOdinProvider
    {
        string GetOdin();
    }
}
