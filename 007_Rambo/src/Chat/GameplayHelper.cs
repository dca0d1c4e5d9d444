using Rambo.GlobalMap;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Chat
{
    /// <summary>
    /// Joins the chat to the game: the rules, the global map, the windows and the models. DataCenter
    /// makes it with the other models; the client asks nothing of it yet.
    /// </summary>
    public class GameplayHelper
    {
        public GameplayHelper(ISharedLogic logic, GlobalMapView globalMapView, IGuiManager guiManager, IDataCenter dataCenter)
        {
        }
    }
}
