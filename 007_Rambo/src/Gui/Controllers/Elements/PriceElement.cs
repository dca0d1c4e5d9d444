/*
 * Shows a price as an icon and a text label, colouring both for the normal or the
 * not-enough-resources case. The int overload formats the value with SplitNumber and switches the
 * text colour, the text outline and the icon outline colour. The string overload always uses the
 * normal colours.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PriceElement : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _valueLabel;

        [SerializeField] private Color _costNormalColor;
        [SerializeField] private Color _costLockedColor;
        [SerializeField] private Color _costNormalOutlineColor;
        [SerializeField] private Color _costLockedOutlineColor;
        [SerializeField] private float _iconScale = 1;

        public void Init(Sprite icon, int value, bool notEnoughResources, float?iconScale = null)
        {
            // A passed scale is stored in _iconScale, so later calls that omit it keep using it.
            if (iconScale != null)
                _iconScale = iconScale.Value;

            // When resources are short the text gets the locked colour and its outline is turned
            // off.
            SetText(((long)value).SplitNumber(), notEnoughResources ? _costLockedColor : _costNormalColor, !notEnoughResources);
            SetIcon(icon, notEnoughResources ? _costLockedOutlineColor : _costNormalOutlineColor);
        }

        public void Init(Sprite icon, string value)
        {
            SetIcon(icon, _costNormalOutlineColor);
            SetText(value, _costNormalColor, true);
        }

        private void SetText(string text, Color textColor, bool enableOutline)
        {
            _valueLabel.text = text;
            _valueLabel.color = textColor;
            var outline = _valueLabel.GetComponent<Outline>();
            if (outline != null)
            {
                outline.enabled = enableOutline;
            }
        }

        private void SetIcon(Sprite icon, Color outlineColor)
        {
            // _icon is optional; without it only the text is updated.
            if (_icon != null)
            {
                _icon.sprite = icon;
                _icon.SetNativeSize();
                _icon.transform.localScale = Vector3.one * _iconScale;
                var outline = _icon.GetComponent<Outline>();
                if (outline != null)
                {
                    outline.effectColor = outlineColor;
                    // An outline colour with zero alpha disables the outline instead of drawing an
                    // invisible one.
                    outline.enabled = outlineColor.a > 0;
                }
            }
        }
    }
}
