using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A reward of a mission quest: the resource, the hero parts or the chest the quest gives, or
    /// the reputation with one of the npcs ("force", "loyality") a story choice gives. Resource
    /// and reputation icons come from the element's sprites; hero parts and chests load their own.
    /// </summary>
    public class DailyQuestRewardElement : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _amount;
        [SerializeField] private SpritesMap _resourceIcons;

        public void Init(DefData defs, MissionQuestRewardState reward)
        {
            if (reward.resource != null)
            {
                InitResourceReward(reward.resource.type, reward.resource.amount);
            }
            else if (reward.heroPart != null)
            {
                _icon.SetLoadableSprite(defs.heroes[reward.heroPart.defId].smallIcon);
                SetAmount(reward.heroPart.amount);
            }
            else if (reward.chest != null)
            {
                _icon.SetLoadableSprite(defs.chests[reward.chest].icon);
                _amount.gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public void InitResourceReward(string resourceType, int amount)
        {
            _icon.sprite = _resourceIcons.GetSprite(resourceType);
            SetAmount(amount);
        }

        private void SetAmount(int amount)
        {
            _amount.gameObject.SetActive(true);
            _amount.text = "+" + Formatter.SplitNumber(amount);
        }
    }
}
