/*
 * Dropdown list entry whose Select override marks the chosen entry by showing an extra image and
 * switching its text between two colours set in the inspector.
 */
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{

    public class ClanTypeItem : DropdownListItem
    {

        [SerializeField]
        private Color _selectedTextColor;

        [SerializeField]
        private Color _normalTextColor;

        [SerializeField]
        private Image _image;

        public override void Select(bool selected)
        {
            _image.gameObject.SetActive(selected);
            _text.color = selected ? _selectedTextColor : _normalTextColor;
        }
    }
}
