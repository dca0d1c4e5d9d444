using Elravan.Auth;

namespace Rambo.Auth
{
    /// <summary>
    /// Reloads the game when the auth manager has switched the player to another account.
    /// </summary>
    public class AuthChangedReloader : IAppReloader
    {
        public void ReloadApp()
        {
            GameStateManager.ReloadApp("Auth changed");
        }
    }
}
