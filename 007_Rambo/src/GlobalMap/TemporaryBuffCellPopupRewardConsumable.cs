/*
 * Shows a reward consumable's icon, loaded asynchronously, and its amount. A null amount is shown
 * as "???". Dispose releases the icon loader, and can be called more than once.
 */
using System;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffCellPopupRewardConsumable : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Image _resourceImage;
        [SerializeField]
        private Text _resourceAmountText;

        private IResource<Sprite> _iconLoader;

        public void Init(string resourceIcon, int? amount)
        {
            _iconLoader = ResourceStorage.Instance.Get<Sprite>(resourceIcon);
            _iconLoader.GetAsset(sprite =>
            {
                _resourceImage.sprite = sprite;
            });

            _resourceAmountText.text = amount.HasValue ? amount.Value.ToString() : "???";
        }

        public void Dispose()
        {
            if (_iconLoader != null)
            {
                _iconLoader.Dispose();
                _iconLoader = null;
            }
        }
    }
}
