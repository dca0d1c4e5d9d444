/*
 * Shows one reward as an icon and a count such as "x3". The sprite is given directly or loaded by
 * name from ResourceStorage. The name-loaded resource is kept so it can be disposed in OnDestroy.
 */
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class ContractRewardItem : MonoBehaviour
    {
        [SerializeField]
        Image _icon;

        [SerializeField]
        Text _textCount;

        Elravan.Common.Resources.IResource<Sprite> _localIconResource;

        public void Init(Sprite iconSprite, int count)
        {
            _icon.sprite = iconSprite;
            _textCount.text = "x" + count;
        }

        public void Init(string icon, int count)
        {
            // When the asset is not ready yet, the second request sets the icon later through the
            // GetAsset callback.
            _localIconResource = ResourceStorage.Instance.Get<Sprite>(icon);
            var localSprite = _localIconResource.Asset;
            if (localSprite != null)
            {
                UpdateIcon(localSprite);
            }
            else
            {
                ResourceStorage.Instance
                    .Get<Sprite>(icon)
                    .GetAsset(UpdateIcon);
            }

            _textCount.text = "x" + count;
        }

        private void UpdateIcon(Sprite icon)
        {
            _icon.sprite = icon;
        }

        private void OnDestroy()
        {
            _localIconResource?.Dispose();
        }
    }
}
