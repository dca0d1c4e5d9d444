using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// A line of the npc chain points the battle earned, in the middle of the battle end dialog
    /// (for the base, the streak bonus, the health bonus): its label and the points. A label that
    /// runs over two lines takes the double height.
    /// </summary>
    public class BattleEndDialogNpcChainCenterRewardElement : MonoBehaviour
    {
        [SerializeField] private Text _label;
        [SerializeField] private Text _value;
        [SerializeField] private LayoutElement _layout;
        [SerializeField] private float _doubleHeight = 80f;

        public void Init(string label, int value, bool doubleHeight = false)
        {
            _label.text = label;
            _value.text = "+" + Formatter.SplitNumber(value);

            if (doubleHeight && _layout != null)
            {
                _layout.preferredHeight = _doubleHeight;
            }
        }
    }
}
