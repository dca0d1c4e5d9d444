/*
 * A titled button with an icon that runs a callback when clicked. The icon is either a sprite
 * passed in directly or is loaded by asset id from ResourceStorage, which calls UpdateIcon once
 * the sprite is available. A resource loaded this way is disposed when the element is destroyed.
 */
using System;
using Elravan.Locale;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PresentationScreenGoToElement : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Image _icon;

        private Action _clickCallback;
        private Elravan.Common.Resources.IResource<Sprite> _localIconResource;

        public void Init(string titleLocaleKey, string iconAssetId, Action clickCallback)
        {
            InitCommon(titleLocaleKey, clickCallback);
            // The resource handle is kept so that OnDestroy can dispose it.
            _localIconResource = ResourceStorage.Instance.Get<Sprite>(iconAssetId);
            _localIconResource.GetAsset(UpdateIcon);
        }

        public void Init(string titleLocaleKey, Sprite iconAsset, Action clickCallback)
        {
            InitCommon(titleLocaleKey, clickCallback);
            _icon.sprite = iconAsset;
            _icon.preserveAspect = true;
        }

        private void InitCommon(string titleLocaleKey, Action clickCallback)
        {
            _clickCallback = clickCallback;
            _title.text = titleLocaleKey.Localize();
        }

        private void UpdateIcon(Sprite sprite)
        {
            _icon.sprite = sprite;
            _icon.preserveAspect = true;
        }

        /// <summary>
        /// Does nothing if Init was never called or was given a null callback.
        /// </summary>
        public void OnClick()
        {
            if (_clickCallback != null)
            {
                _clickCallback();
            }
        }

        private void OnDestroy()
        {
            if (_localIconResource != null)
            {
                _localIconResource.Dispose();
            }
        }
    }
}
