using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The experience bar of a level scale: the thresholds of the levels, the value reached and the
    /// value a choice would give (shown behind it). The level is the last threshold the value has
    /// passed. A staged bar is split in equal parts, one a level; an unstaged one shows the current
    /// level only. Animated, the value runs to its new place and each level it passes is told.
    /// </summary>
    public class BoostHeroDialogProgressBar : MonoBehaviour
    {
        private const float DefaultDuration = 1f;

        [SerializeField] private Image _fill;
        [SerializeField] private Image _previewFill;
        [SerializeField] private Text _valueText;

        /// <summary>
        /// Raised with the level the value reaches while it runs.
        /// </summary>
        public Action<int> OnLevelChanged;

        private int[] _levels = { 0 };
        private bool _staged = true;

        private float _value;
        private float _previewValue;
        private int _level;

        private float _animationFrom;
        private float _animationTo;
        private float _animationStart;
        private float _animationDuration;
        private bool _notifyLevels;
        private bool _animating;
        private Action _onComplete;

        public void Init(int[] levels, bool staged = true)
        {
            _levels = levels != null && levels.Length > 0 ? levels : new[] { 0 };
            _staged = staged;
            _animating = false;
            _level = GetLevel(_value);
            Redraw();
        }

        public void SetValue(int value, int previewValue, Action onComplete = null)
        {
            _animating = false;
            _value = value;
            _previewValue = previewValue;
            _level = GetLevel(_value);
            Redraw();

            if (onComplete != null)
            {
                onComplete();
            }
        }

        public void SetValueAnimated(int value, int previewValue, float duration = DefaultDuration, bool notifyLevels = true,
            Action onComplete = null)
        {
            _previewValue = previewValue;
            _animationFrom = _value;
            _animationTo = value;
            _animationStart = Time.time;
            _animationDuration = Mathf.Max(duration, 0.01f);
            _notifyLevels = notifyLevels;
            _onComplete = onComplete;
            _animating = true;
            Redraw();
        }

        private void Update()
        {
            if (!_animating)
            {
                return;
            }

            var t = Mathf.Clamp01((Time.time - _animationStart) / _animationDuration);
            _value = Mathf.Lerp(_animationFrom, _animationTo, t);

            var level = GetLevel(_value);
            if (level != _level)
            {
                _level = level;
                if (_notifyLevels && OnLevelChanged != null)
                {
                    OnLevelChanged(level);
                }
            }

            Redraw();

            if (t >= 1f)
            {
                _animating = false;
                var onComplete = _onComplete;
                _onComplete = null;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        private int GetLevel(float value)
        {
            var level = 0;
            for (int i = 1; i < _levels.Length; i++)
            {
                if (value >= _levels[i])
                {
                    level = i;
                }
            }

            return level;
        }

        /// <summary>
        /// The part of the bar a value fills: in a staged bar the levels below it plus its part of
        /// its level, in an unstaged one its part of the shown level.
        /// </summary>
        private float GetFill(float value)
        {
            if (_levels.Length < 2)
            {
                return 1f;
            }

            var level = _staged ? GetLevel(value) : _level;
            if (level >= _levels.Length - 1)
            {
                return 1f;
            }

            var part = Mathf.Clamp01((value - _levels[level]) / Mathf.Max(1, _levels[level + 1] - _levels[level]));
            return _staged ? (level + part) / (_levels.Length - 1) : part;
        }

        private void Redraw()
        {
            _fill.fillAmount = GetFill(_value);
            _previewFill.fillAmount = Mathf.Max(GetFill(_previewValue), _fill.fillAmount);

            if (_valueText != null)
            {
                var next = _level + 1 < _levels.Length ? _levels[_level + 1] : _levels[_level];
                _valueText.text = Mathf.RoundToInt(_value) + "/" + next;
            }
        }
    }
}
