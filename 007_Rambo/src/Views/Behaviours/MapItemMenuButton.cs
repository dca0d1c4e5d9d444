using Rambo.Gui.Controllers;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// One button of a map item's menu: its icon by the button type, an extra line that shows a
    /// price in premium currency or a plain text, and a value line (a time, a count).
    /// </summary>
    public class MapItemMenuButton : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Image _icon;
        [SerializeField] private SpritesMap _icons;
        [SerializeField] private GameObject _extraInfo;
        [SerializeField] private Text _extraInfoText;
        [SerializeField] private GameObject _currencyIcon;
        [SerializeField] private Text _valueText;

        public CanvasButtonType Type { get; private set; }

        public void Init(CanvasButtonType type, UnityAction action)
        {
            Type = type;
            name = type.ToString();

            if (_icons != null)
            {
                _icon.sprite = _icons.GetSprite(type.ToString());
            }

            _button.onClick.RemoveAllListeners();
            if (action != null)
            {
                _button.onClick.AddListener(action);
            }

            _extraInfo.SetActive(false);
            _valueText.gameObject.SetActive(false);
        }

        /// <summary>
        /// A price shows with the currency icon; a text (a free speed-up, an ad) shows without it.
        /// </summary>
        public void SetExtraInfo(string info, bool isText)
        {
            _extraInfo.SetActive(!string.IsNullOrEmpty(info));
            _extraInfoText.text = info;
            _currencyIcon.SetActive(!isText);
        }

        public void SetValue(string value)
        {
            _valueText.gameObject.SetActive(!string.IsNullOrEmpty(value));
            _valueText.text = value;
        }

        public void SetEnabled(bool enable)
        {
            _button.interactable = enable;
            GuiEffect.DesaturateEnable(!enable, gameObject, this);
        }

        /// <summary>
        /// A grayed out button still takes taps: the action explains why it can't be done.
        /// </summary>
        public void SetGrayedOut(bool grayedOut)
        {
            GuiEffect.DesaturateEnable(grayedOut, gameObject, this);
        }
    }
}
