using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Locales;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// One reward in a list of rewards: its icon, its amount and the tooltip that names it. A null
    /// amount shows no number.
    /// </summary>
    public class RewardElement : MonoBehaviour, IAdapteeReward
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private GameObject _iconBackground;
        [SerializeField]
        private Text _value;
        [SerializeField]
        private ButtonHelpTooltip _tooltip;
        [SerializeField]
        private GameObject _notAvailable;

        public Image RewardIcon
        {
            get { return _icon; }
        }

        public LocalizedString TooltipText { get; private set; }

        public void Init(Sprite icon, int? value, LocaleString? tooltip = null)
        {
            _icon.sprite = icon;
            SetValue(value, Formatter.SplitNumber, true);
            SetTooltip(tooltip);
        }

        /// <summary>
        /// The icon is loaded by its id.
        /// </summary>
        public void Init(string iconId, int? value, LocaleString? tooltip = null)
        {
            _icon.SetLoadableSprite(iconId);
            SetValue(value, Formatter.SplitNumber, true);
            SetTooltip(tooltip);
        }

        /// <summary>
        /// The formatter writes the amount ("+25"); unless hideZeroValue is off, an amount of zero
        /// shows no number.
        /// </summary>
        public void Init(Sprite icon, int value, float scale, Func<long, string> formatter, LocaleString? tooltip = null,
            bool hideZeroValue = true)
        {
            _icon.sprite = icon;
            SetScale(scale);
            SetValue(value, formatter, hideZeroValue);
            SetTooltip(tooltip);
        }

        public void SetScale(float scale)
        {
            _icon.transform.localScale = Vector3.one * scale;
        }

        public void ShowIconBackground(bool show)
        {
            _iconBackground.SetActive(show);
        }

        /// <summary>
        /// Marks a reward the player can't receive now.
        /// </summary>
        public void SetAsNotAvailableReward()
        {
            _notAvailable.SetActive(true);
            GuiEffect.DesaturateEnable(true, _icon.gameObject, this);
        }

        public void EnableTooltip(bool enable)
        {
            _tooltip.enabled = enable;
        }

        private void SetValue(int? value, Func<long, string> formatter, bool hideZeroValue)
        {
            var show = value.HasValue && (value.Value != 0 || !hideZeroValue);
            _value.gameObject.SetActive(show);
            _value.text = show ? formatter(value.Value) : null;
        }

        private void SetTooltip(LocaleString? tooltip)
        {
            TooltipText = tooltip.HasValue ? tooltip.Value.Value : null;
            _tooltip.enabled = tooltip.HasValue;
            if (tooltip.HasValue)
            {
                _tooltip.SetText(TooltipText);
            }
        }
    }
}
