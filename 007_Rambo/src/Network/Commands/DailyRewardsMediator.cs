using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Network.Commands
{
    /// <summary>
    /// The daily rewards part of the task list: its panel of gifts the player can claim now.
    /// </summary>
    public class DailyRewardsMediator : MonoBehaviour
    {
        [SerializeField] private FreeDailyPanel _panel;

        public void Init(ISharedLogic logic, IGuiManager guiManager)
        {
            // The panel reaches the services through the GUI manager's container.
            _panel.Init(guiManager);
        }
    }
}
