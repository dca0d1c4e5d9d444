/*
 * Widens the counter's background to fit the number of digits, after the base counter has set the
 * value.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class StretchCounter : Counter
    {
        [SerializeField] protected RectTransform _counterBack;
        [SerializeField] protected int[] _stretchValues = { 38, 46, 54 };

        public override void SetValue(int value)
        {
            base.SetValue(value);

            var length = value.ToString().Length;

            if (_stretchValues.Length == 0)
            {
                return;
            }

            // The digit count picks the width: with the defaults, 1 digit gives 38 and 3 digits
            // give 54, and longer numbers reuse the last width.
            var width = _stretchValues.Length < length ? _stretchValues[_stretchValues.Length - 1] : _stretchValues[length - 1];

            _counterBack.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }
    }
}
