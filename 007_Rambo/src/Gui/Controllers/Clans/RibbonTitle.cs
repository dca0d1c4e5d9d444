/*
 * Tints a ribbon title's two gradient halves and its tail images from one base color and sets its
 * label text. Start applies the colors once, and SetColor reapplies them. Because of
 * ExecuteInEditMode, Start also runs in the editor.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    [ExecuteInEditMode]
    public class RibbonTitle : MonoBehaviour
    {
        [SerializeField]
        private Text _titleText = null;
        [SerializeField]
        private UIGradient _leftGradientPart = null;
        [SerializeField]
        private UIGradient _rightGradientPart = null;
        [SerializeField]
        private Image[] _tails = null;
        [SerializeField]
        private Color _color = Color.red;
        [SerializeField, Range(0, 1)]
        private float _highlighting = 0.1f;

        void Start()
        {
            ApplyColors();
        }

        private void ApplyTailsColor()
        {
            // Tails are optional, so a ribbon without tail images is skipped here.
            if (_tails == null)
                return;
            foreach (var t in _tails)
            {
                t.color = _color;
            }
        }

        private void ApplyColors()
        {
            var alpha = new Color(_highlighting, _highlighting, _highlighting);

            // The two halves mirror each other: each runs from the base color at its outer end to
            // the lighter color at the centre, so the ribbon looks highlighted in the middle.
            _leftGradientPart.m_color1 = _color;
            _leftGradientPart.m_color2 = _color + alpha;

            _rightGradientPart.m_color1 = _color + alpha;
            _rightGradientPart.m_color2 = _color;

            ApplyTailsColor();
        }

        public void SetColor(Color color)
        {
            // The stored color must be updated before ApplyColors, which reads _color rather than
            // the argument.
            _color = color;
            ApplyColors();
        }

        public void SetText(LocalizedString titleText)
        {
            if (_titleText == null)
                return;
            // The explicit cast resolves the localized value to the display string at the time of
            // this call.
            _titleText.text = (string)titleText;
        }
    }
}
