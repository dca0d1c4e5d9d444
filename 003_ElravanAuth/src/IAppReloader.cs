/*
 * Lets auth code ask the host application to reload itself.
 */
namespace Elravan.Auth
{
    public interface IAppReloader
    {
        void ReloadApp();
    }
}
