/*
 * Shows an item reward: resource icons come at once from a local sprite map, while other icons are
 * loaded by name. The amount text is set in both cases.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Resources;

namespace Rambo.Gui.Controllers.Lottery
{
    public class WheelItemSlot : MonoBehaviour
    {
        [SerializeField]
        private Image _itemIcon;

        [SerializeField]
        private Text _amount;

        [SerializeField]
        private SpritesMap _spritesMap;

        public void Show(string name, bool isResource, string amount="")
        {
            gameObject.SetActive(true);

            if (isResource) {
               // The resource path sets the sprite directly and does not change whether the image
               // object is active.
               _itemIcon.sprite = _spritesMap.GetSprite (name);
            } else {
                SetIcon(name, _itemIcon);
            }
                         
            _amount.text = amount;
        }

        public void Hide ()
        {
            gameObject.SetActive (false);
        }

        private void SetIcon (string iconName, Image img)
        {
            // An empty name hides the icon; otherwise the icon is shown when the loaded sprite
            // arrives.
            if (iconName != string.Empty)
                ResourceStorage.Instance.Get<Sprite> (iconName).GetAsset ((sprite) =>
                {
                    img.sprite = sprite;
                    img.gameObject.SetActive (true);
                });
            else
                img.gameObject.SetActive (false);
        }
    }
}
