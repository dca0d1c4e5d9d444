/*
 * Shows one place range of the top rewards list: it sets an uppercase place label, switches the
 * place background to the received sprite when the player's place falls in that range, then passes
 * the remaining setup to the base milestone item's Init.
 */
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class TopRewardItem : MilestoneItem
    {
        [SerializeField] private Text _placeLabel;
        [SerializeField] private Image _placeBackground;

        public void Init(string placeLabel, ISharedLogic logic, IDataCenter dataCenter, string defId,
            float resourceRewardMultiplier, SpritesMap _spritesMap, bool recieved)
        {
            _placeLabel.text = placeLabel.ToUpperInvariant();
            
            if (recieved)
            {
                _placeBackground.sprite = _spritesMap["recievedLabelBack"];
            }
            
            Init(logic, dataCenter, _spritesMap, defId, resourceRewardMultiplier, recieved, false, null, true);
        }
    }
}
