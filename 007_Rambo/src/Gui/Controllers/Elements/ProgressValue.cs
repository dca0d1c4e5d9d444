/*
 * Text-only progress display. Every SetValue or SetCapacity rewrites the label from _format, with
 * the current value as {0} and the capacity as {1}, each optionally formatted through SplitNumber.
 */
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements
{
    public class ProgressValue : ProgresBase
    {
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private bool _useNumberSplitter = true;

        public override void SetValue(long value, bool immediate = false)
        {
            base.SetValue(value, immediate);
            _valueText.text = string.Format(_format,
                _useNumberSplitter ? _currentValue.SplitNumber() : _currentValue.ToString(),
                _useNumberSplitter ? _capacity.SplitNumber() : _capacity.ToString());
        }

        public override void SetCapacity(long value)
        {
            base.SetCapacity(value);
            // Reuses SetValue to redraw the label; if SetValue has not been called yet, the shown
            // value is the -1 default.
            SetValue(_currentValue);
        }

        public void SetPos(Vector2 pos)
        {
            // Without an assigned RectTransform, positioning is skipped and GetSize returns zero.
            if (_rectTransform == null)
                return;
            _rectTransform.anchoredPosition = pos;
        }

        public Vector2 GetSize()
        {
            if (_rectTransform == null)
                return Vector2.zero;
            return _rectTransform.sizeDelta;
        }
    }
}
