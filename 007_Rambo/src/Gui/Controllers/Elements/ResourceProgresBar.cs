/*
 * Animated progress bar that eases the shown progress from its current level to value divided by
 * capacity over _fillDuration seconds. Recalculate sets the start, the target and the start time.
 * Update then redraws each frame in one of three modes, a slider, a width-sliced image or a filled
 * image, until the target or the duration is reached. It reports progress and completion to an
 * optional listener. Start and Reset draw once using the same choice of mode.
 */
using System;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class ResourceProgresBar : ProgressBar
    {
        public interface IListener
        {
            void ProgressChanged(float progress);
            void Completed();
        }

        [SerializeField] private bool _sliced;

        private IListener _listener;

        /// <summary>
        /// Progress at the start of the current animation. An immediate recalculation sets it to
        /// the target, so the first frame already shows the end state.
        /// </summary>
        private float _startProgress;
        private float _curProgress;
        private float _startTime;
        /// <summary>
        /// False while an animation is running. Reset clears it, so Update runs again even without
        /// a new Recalculate.
        /// </summary>
        private bool _recalculated = false;

        public float CurrentProgres { get { return _curProgress; } }
        public bool InProgress { get { return !_recalculated; } }


        public void Start()
        {
            if (_slider != null)
                SliderUpdate();
            else if (_sliced)
                SlicedUpdate();
            else
                FilledUpdate();
        }

        public void Update()
        {
            if (_recalculated)
                return;

            if (_slider != null)
                SliderUpdate();
            else if (_sliced)
                SlicedUpdate();
            else
                FilledUpdate();

            if (_listener != null)
                _listener.ProgressChanged(_curProgress);

            // The animation ends when the shown progress reaches the target or the fill duration
            // has passed; Completed fires once and Update then does nothing until the next Recalculate.
            _recalculated = Math.Abs(_curProgress - _progress) <= Mathf.Epsilon
                || Time.time - _startTime >= _fillDuration;

            if (_recalculated && _listener != null)
                _listener.Completed();
        }

        public override void Reset()
        {
            base.Reset();
            _progress = _startProgress = _startTime = 0;
            _recalculated = false;

            if (_slider != null)
                SliderUpdate();
            else if (_sliced)
                SlicedUpdate();
            else
                FilledUpdate();
        }

        protected override void Recalculate(bool immediate)
        {
            _startTime = Time.time;
            // Starting from the shown progress lets a new target continue smoothly from a bar that
            // is still moving.
            _startProgress = _curProgress;

            // With no positive capacity the bar drops to zero.
            if (_capacity > Mathf.Epsilon)
                _progress = (float)_currentValue / _capacity;
            else
                _progress = _startProgress = 0;
            if (immediate)
                _startProgress = _progress;
            _recalculated = false;
        }

        private void UpdateProgress()
        {
            // Linear over time: from 0.2 to 0.8 with a 1 second duration, 0.5 seconds in gives
            // 0.5. The result is clamped to 0..1.
            _curProgress = Mathf.Clamp01(Mathf.Lerp(_startProgress, _progress, (Time.time - _startTime) / _fillDuration));
        }

        private void UpdateText()
        {
            // The text scales the larger of capacity and value, so an overfull 150 of 100 reads
            // 150 once the progress reaches 1.
            var value = Mathf.RoundToInt(Mathf.Max(_capacity, _currentValue) * _curProgress);
            SetText(string.Format(_format, ((long)value).SplitNumber(), _capacity.SplitNumber()));
        }

        private void SliderUpdate()
        {
            // Unlike the image modes, the slider path does not clamp the result, and its text
            // shows capacity times progress.
            _curProgress = Mathf.Lerp(_startProgress, _progress, (Time.time - _startTime) / _fillDuration);
            SetText(string.Format(_format, ((long)Mathf.RoundToInt(_capacity * _curProgress)).SplitNumber(), 
                _capacity.SplitNumber()));
            _slider.value = _curProgress;
        }

        private void FilledUpdate()
        {
            UpdateProgress();
            UpdateText();
            _progressBar.fillAmount = _curProgress;
        }

        private void SlicedUpdate()
        {
            UpdateProgress();
            UpdateText();
            var width = _startRect.width * _curProgress;
            // The width is a fraction of the rect recorded at Awake; the height stays fixed.
            _progressBar.rectTransform.sizeDelta = new Vector2(width, _startRect.height);
        }

        private void SetText(string text)
        {
            // The label is optional; without it only the bar is drawn.
            if (_valueText == null)
                return;
            _valueText.text = text;
        }

        public void SetListener(IListener listener)
        {
            _listener = listener;
        }
    }
}
