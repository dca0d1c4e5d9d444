/*
 * Shows a value on a bar divided into stages. The bar shows progress within whichever stage range
 * holds the current value, and the text shows the value minus the stage start over the stage size.
 * SetCapacityStages builds the range boundaries, and SetValue either jumps or starts an animation
 * that Update advances by duration or by speed. Each step recomputes progress, raises
 * OnStageCapacityChanged when the stage index changes, and redraws the image by fill amount or by
 * width. Redraws are delayed one frame through a coroutine while the object is active, and done at
 * once otherwise.
 */
using Elravan.Log;
using Rambo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using Text = UnityEngine.UI.Text;
using Image = UnityEngine.UI.Image;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{

    public class StagedProgressBar : MonoBehaviour
    {
        public enum AnimationType
        {
            Duration,
            Speed
        }

        [SerializeField] protected Image _progressImage;

        [SerializeField] protected AnimationType _animationType;

        [SerializeField] protected float _animationDuration = 1f;
        [SerializeField] protected float _animationSpeed = 0.75f;
        [SerializeField] protected string _textFormat = "{0}";
        [SerializeField] protected Text _valueText;

        /// <summary>
        /// _currentValue is the value shown now; _currentProgress is its fraction within the
        /// current stage range.
        /// </summary>
        protected float _currentValue;
        protected float _currentProgress;

        protected float _startValue;
        protected float _endValue;
        protected float _animationStartTime;

        /// <summary>
        /// These are ascending boundaries, where each consecutive pair forms a range that includes
        /// its start and excludes its end.
        /// </summary>
        protected int[] _capacityStages;

        /// <summary>
        /// This holds the image's full size and serves as the 100% width for sliced bars.
        /// </summary>
        protected Rect _startRect;
        protected bool _isAnimationInProgress = false;

        /// <summary>
        /// This starts at 0, so the first stage-change event fires only once the value leaves stage
        /// 0.
        /// </summary>
        protected int _lastStageCapacityIndex;

        protected bool _errorMode;

        public event Action<int, int> OnStageCapacityChanged;

        /// <summary>
        /// Установка значения
        /// </summary>
        /// <param name="value">Новое значение</param>
        /// <param name="withAnimation">Запуск анимации</param>
        public void SetValue(int value, bool withAnimation = true)
        {
            _errorMode = false;
            if (withAnimation)
            {
                // The animation starts from the value shown now, so a call made mid-animation
                // continues from wherever the bar is.
                _startValue = _currentValue;
                _endValue = value;
                _animationStartTime = Time.time;
                _isAnimationInProgress = true;
            }
            else
            {
                _currentValue = value;
                CalculateCurrentProgress();

                // The coroutine waits a frame before drawing. Unity cannot start coroutines on an
                // inactive object, so the inactive path draws immediately.
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(UpdateProgressBarCoroutine());
                }
                else
                {
                    UpdateProgressBar();
                }

                _isAnimationInProgress = false;
            }
        }

        /// <summary>
        /// Установка стадий шкалы
        /// </summary>
        /// <param name="capacityStages">Набор значений стадий</param>
        public void SetCapacityStages(int[] capacityStages)
        {
            var stages = new List<int>(capacityStages);
            // One more boundary, one above the last, is added so the last given value forms its
            // own range: {0, 10, 25} becomes {0, 10, 25, 26}, so value 25 falls in [25, 26). The
            // input must not be empty.
            stages.Add(stages[stages.Count - 1] + 1);
            _capacityStages = stages.ToArray();

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(UpdateProgressBarCoroutine());
            }
            else
            {
                UpdateProgressBar();
            }
        }

        public void SetImage(Sprite sprite)
        {
            // A non-null sprite is shown at native size, and that size becomes the new full width
            // with the bar drawn full. A null sprite falls back to progress computed from the
            // current value.
            _progressImage.overrideSprite = sprite;

            if (sprite != null)
            {
                _progressImage.SetNativeSize();
                _startRect = _progressImage.rectTransform.rect;
                _currentProgress = 1f;
            }
            else
            {
                CalculateCurrentProgress();
            }

            UpdateProgressBar();
        }

        private void Awake()
        {
            if (_progressImage == null)
            {
                return;
            }

            // The full size is recorded before any sliced redraw can shrink the image.
            _startRect = _progressImage.rectTransform.rect;
        }

        private void OnEnable()
        {
            // The bar redraws on enable only when stages exist, since the range lookup needs them.
            if (_capacityStages != null && _capacityStages.Length > 0)
            {
                UpdateProgressBar();
            }
        }

        private void Update()
        {
            // Once a value falls outside every stage, animation stops until the next SetValue
            // clears _errorMode.
            if (!_isAnimationInProgress || _errorMode)
            {
                return;
            }

            if (_animationType == AnimationType.Speed)
            {
                int direction = _endValue > _startValue ? 1 : -1;
                // Speed mode moves the progress fraction by _animationSpeed per second and maps it
                // back to a value using the current stage's range, so each stage takes the same
                // time whatever its size: at 0.75, a full stage takes about 1.33 seconds.
                float progress = _currentProgress + direction * Time.deltaTime * _animationSpeed;
                int start, end, index;
                GetCurrentRange(out start, out end, out index);
                _currentValue = progress * (end - start) + start;

                // Passing the target snaps the value to it and ends the animation.
                if (direction == 1 && _currentValue > _endValue || direction == -1 && _currentValue < _endValue)
                {
                    _currentValue = _endValue;
                    _isAnimationInProgress = false;
                }
            }
            else if (_animationType == AnimationType.Duration)
            {
                float time = (Time.time - _animationStartTime) / _animationDuration;
                // Mathf.Lerp clamps its factor to 1, so the last frame lands exactly on _endValue.
                _currentValue = Mathf.Lerp(_startValue, _endValue, time);
                if (time >= 1)
                {
                    _isAnimationInProgress = false;
                }
            }

            CalculateCurrentProgress();
            UpdateProgressBar();
        }

        /// <summary>
        /// Finds the stage range holding _currentValue. Stages {0, 10, 25, 26} with value 12 give
        /// begin 10, end 25 and index 1. If no range matches, the outputs stay 0, an error is
        /// logged, and _errorMode halts Update.
        /// </summary>
        protected void GetCurrentRange(out int begin, out int end, out int index)
        {
            begin = 0;
            end = 0;
            index = 0;

            if (_capacityStages != null)
            {
                for (int i = 1; i < _capacityStages.Length; i++)
                {
                    int totalValue = _capacityStages[i - 1];
                    int capacityValue = _capacityStages[i];

                    if ((totalValue <= _currentValue) && (_currentValue < capacityValue))
                    {
                        begin = totalValue;
                        end = capacityValue;
                        index = i - 1;
                        return;
                    }
                }
            }

            Tracer.LogError("progress bar value " + _currentValue + " not in range", TagType.Progression);

            _errorMode = true;
        }

        protected void CalculateCurrentProgress()
        {
            int start;
            int end;
            int currentCapacityIndex;
            GetCurrentRange(out start, out end, out currentCapacityIndex);
            // Value 12 in range [10, 25) gives (12 - 10) / 15, about 0.133.
            _currentProgress = (_currentValue - start) / (end - start);

            if (currentCapacityIndex != _lastStageCapacityIndex)
            {
                // Listeners receive the new stage index and that stage's end boundary.
                OnStageCapacityChanged?.Invoke(currentCapacityIndex, end);
                _lastStageCapacityIndex = currentCapacityIndex;
            }
        }

        protected void UpdateProgressBar()
        {
            if (_progressImage.type == Image.Type.Sliced)
            {
                SlicedUpdate();
            }
            else
            {
                FilledUpdate();
            }
            ShowText();
        }

        protected IEnumerator UpdateProgressBarCoroutine()
        {
            yield return null;
            UpdateProgressBar();
        }

        private void FilledUpdate()
        {
            _progressImage.fillAmount = _currentProgress;
        }

        private void SlicedUpdate()
        {
            // Sliced bars change width against the recorded start width; other image types use
            // fillAmount instead.
            var width = _startRect.width * _currentProgress;
            _progressImage.rectTransform.sizeDelta = new Vector2(width, _startRect.height);
        }

        protected void ShowText()
        {
            int start, end, index;
            GetCurrentRange(out start, out end, out index);
            // The text shows progress within the stage: value 12 in [10, 25) with format "{0}/{1}"
            // reads 2/15, after the value is rounded and passed through SplitNumber.
            SetText(string.Format(_textFormat, ((long)Mathf.RoundToInt(_currentValue - start)).SplitNumber(), (end - start)));
        }

        protected void SetText(string text)
        {
            if (_valueText == null)
            {
                return;
            }

            _valueText.text = text;
        }
    }
}
