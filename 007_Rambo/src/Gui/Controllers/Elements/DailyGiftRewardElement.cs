/*
 * Fills one daily-gift card from a GiftDescription. Init loads the icon and then resizes it
 * natively, sets the value text and its color, and shows the lock overlay. It also decides whether
 * to show a countdown timer and which one of three description labels to show. The button callback
 * is attached separately through AddButtonCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using UnityEngine.Events;

namespace Rambo.Gui.Controllers.Elements
{
    public class DailyGiftRewardElement : MonoBehaviour
    {
        [SerializeField]
        private ColorsMap _colorMap;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private RectTransform _valueBackground;
        [SerializeField]
        private GameObject _lockedObject;
        [SerializeField]
        private Button _button;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private Text _cooldownDescription;
        [SerializeField]
        private Text _lockedDescription;
        [SerializeField]
        private PremiumItemPriceElement _timer;

        public void Init(GiftDescription gift)
        {
            _icon.SetLoadableSprite(gift.sprite)
                .Then((sprite) =>
                {
                    _icon.SetNativeSize();
                });

            // Example: an unlocked gift with a null or 0 value and waitTime 3600 gets a timer,
            // while a value of 5 or a locked gift does not.
            bool hasTimer = !gift.locked && gift.value.GetValueOrDefault(0) < 1 && gift.waitTime > 0;
            TrySetValue(gift.value);
            SetLocked(gift.locked);
            SetTimer(hasTimer, gift.waitTime);
            SetDescription(hasTimer, gift.locked);
        }

        private void SetDescription(bool hasTimer, bool giftLocked)
        {
            // Exactly one description is active: locked, cooldown when a timer shows, otherwise
            // the normal one.
            _description.gameObject.SetActive(!giftLocked && !hasTimer);
            _cooldownDescription.gameObject.SetActive(!giftLocked && hasTimer);
            _lockedDescription.gameObject.SetActive(giftLocked);
        }

        private void SetTimer(bool hasTimer, double updateTime)
        {
            if (!hasTimer)
            {
                _timer.gameObject.SetActive(false);
                return;
            }

            // The wait time is cast to long, dropping any fraction.
            _timer.InitTime("Time", (long)updateTime);
            _timer.gameObject.SetActive(true);
        }

        private void SetLocked(bool locked)
        {
            _lockedObject.SetActive(locked);
        }

        public void AddButtonCallback(UnityAction callback)
        {
            // Removing before adding keeps repeated calls with the same delegate from registering
            // it twice.
            _button.onClick.RemoveListener(callback);
            _button.onClick.AddListener(callback);
        }

        void TrySetValue(int? value, string prefix = null)
        {
            if (_text == null)
            {
                return;
            }
           
            // A null value hides the text and its background, though the text is still set from 0.
            _text.gameObject.SetActive(value != null);
            if (_valueBackground != null)
            {
                _valueBackground.gameObject.SetActive(value != null);
            }
            _text.text = prefix != null ? string.Format("{0}{1}", prefix, Formatter.ClipThousands(value.Value, " ")) : Formatter.ClipThousands(value != null ? value.Value : 0, " ");
            // Positive values use the "non_zero_color" entry, while zero, negative or null values
            // use "zero_color".
            if (value.GetValueOrDefault() > 0)
            {
                _text.color = _colorMap.GetColor("non_zero_color");
            }
            else
            {
                _text.color = _colorMap.GetColor("zero_color");
            }
        }
    }
}
