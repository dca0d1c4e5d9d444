/*
 * Row of the clan war success and fail tooltip that shows an enemy name and an already formatted
 * level or damage text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{

    public class ClanWarSuccessFailTooltipElement : MonoBehaviour
    {
        [SerializeField]
        private Text _playerName;
        [SerializeField]
        private Text _playerLvl;

        public void Init(string playerName, string playerLvl)
        {
            _playerName.text = playerName;
            _playerLvl.text = playerLvl;
        }

    }
}
