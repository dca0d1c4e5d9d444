using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A consumable won in the battle, in the battle end dialog's rewards: its icon and amount.
    /// </summary>
    public class ConsumableBattleEndRewardElement : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _amount;

        public void Init(HeroBoostConsumableDef def, int amount)
        {
            _icon.SetLoadableSprite(def.icon);
            _amount.text = "x" + Formatter.SplitNumber(amount);
        }
    }
}
