/*
 * Adds bar visuals to ProgresBase and calls the abstract Recalculate only when the value or the
 * capacity actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public abstract class ProgressBar : ProgresBase
    {
        [SerializeField] protected Image _progressBar;
        [SerializeField] protected Slider _slider;
        [SerializeField] protected float _fillDuration = 1;

        protected float _progress;
        protected Rect _startRect;

        protected abstract void Recalculate(bool immediate);

        void Awake()
        {
            // Records the bar image's starting rect, which ResourceProgresBar's sliced mode uses
            // as the full-width size.
            if (_progressBar == null)
                return;
            var rect = _progressBar.rectTransform;
            if (rect != null)
                _startRect = rect.rect;
        }

        public override void SetValue(long value, bool immediate = false)
        {
            var isIndent = value != _currentValue;
            base.SetValue(value, immediate);
            // Setting the same value again skips Recalculate, so a running animation is not
            // restarted; immediate is passed through.
            if (isIndent)
                Recalculate(immediate);
        }

        public override void SetCapacity(long value)
        {
            var isIndent = value != _capacity;
            base.SetCapacity(value);
            // A capacity change always recalculates with immediate true, so the bar jumps to the
            // new level instead of animating.
            if (isIndent)
                Recalculate(true);
        }

        public void SetFillDuration(float duration)
        {
            this._fillDuration = duration;
        }
    }
}
