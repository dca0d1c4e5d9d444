using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tab of the offer dialog, one per offer of the set: the icon of the offer's price tier and
    /// its number. Its id is the offer's index; the dialog selects it and stacks the tabs.
    /// </summary>
    public class OfferDialogTab : DialogTab
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _label;

        public void Init(Sprite icon, string label)
        {
            _icon.sprite = icon;
            _label.text = label;
        }
    }
}
