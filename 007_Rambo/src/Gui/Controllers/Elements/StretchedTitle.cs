/*
 * Sizes a title's background image to fit its text, limiting the width to between a minimum and a
 * maximum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    public class StretchedTitle : MonoBehaviour {
        [SerializeField] private Image _back;
        [SerializeField] private Text _title;
        [SerializeField] private int _minWidth;
        [SerializeField] private int _maxWidth = 776;

        public void SetText(string text, bool useUpperCase = true) {
            _title.text = useUpperCase ? text.ToUpperInvariant() : text; 
            // Text width plus the rect's left and right insets: 300 wide with offsets 20 and -20
            // gives 340, which is then clamped to _minWidth.._maxWidth.
            float titleWidth = Mathf.Max(_title.preferredWidth + _title.rectTransform.offsetMin.x - _title.rectTransform.offsetMax.x, _minWidth);
            if (titleWidth > _maxWidth) {
                titleWidth = _maxWidth;
            }
            _back.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, titleWidth);
        }
    }
}
