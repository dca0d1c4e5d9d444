/*
 * One grid cell of the strengthen dialog, showing a unit icon and a count.
 */
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class StrengthenSquadsDialogUnitItem : MonoBehaviour
    {
        [SerializeField] private Text _textCount;
        [SerializeField] private Image _icon;

        /// <summary>
        /// Loads the sprite by name through ResourceStorage and fills the cell in the asset
        /// callback, so the count text also stays unset until the sprite arrives.
        /// </summary>
        public void Init(string iconName, int count)
        {
            var iconRes = ResourceStorage.Instance.Get<Sprite>(iconName);
            iconRes.GetAsset(sprite => Init(sprite, count));
        }

        public void Init(Sprite icon, int count)
        {
            _icon.sprite = icon;
            _textCount.text = count.ToString();
        }
    }
}
