/*
 * Sets up a button with an optional text label and an icon. The icon comes either as a sprite or
 * by asset name through ResourceStorage. Each init replaces the button's click handler.
 */
using System;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class TextButton : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Image _buttonImage;
        /// <summary>
        /// Можно оставить null и слой не будет создан
        /// </summary>
        [SerializeField] private Text _text;

        public void InitWithSprite(Sprite sprite, string text, Action buttonCallback)
        {
            InitCommon(text, buttonCallback);
            SetImage(sprite);
        }

        public void InitWithResource(string assetName, string text, Action buttonCallback)
        {
            // Text and click handler are set before the sprite request, because SetImage runs as
            // the GetAsset callback, which may come later.
            InitCommon(text, buttonCallback);//первый!
            if (assetName == null)
            {
                // A null asset name hides the image instead of requesting an asset.
                SetImage(null);
                return;
            }

            ResourceStorage.Instance.Get<Sprite>(assetName).GetAsset(SetImage); //второй
        }

        public void SetButtonEnabled(bool value)
        {
            _button.enabled = value;
        }

        private void InitCommon(string text, Action buttonCallback)
        {
            if (_text != null)
            {
                _text.text = text;
            }

            if (_button != null)
            {
                // Assigning a fresh event drops all earlier listeners, including ones set in the
                // inspector, so re-initialising never stacks callbacks. A null callback makes the
                // click a no-op.
                Button.ButtonClickedEvent _eventClick = new Button.ButtonClickedEvent();
                _eventClick.AddListener(delegate
                {
                    if (buttonCallback != null)
                    {
                        buttonCallback();
                    }
                });
                _button.onClick = _eventClick;
            }
        }

        private void SetImage(Sprite sprite)
        {
            if (_buttonImage == null)
            {
                return;
            }

            // A null sprite hides the image object instead of showing an empty image.
            _buttonImage.gameObject.SetActive(sprite != null);

            if (_buttonImage != null)
            {
                _buttonImage.sprite = sprite;
            }
        }
    }
}
