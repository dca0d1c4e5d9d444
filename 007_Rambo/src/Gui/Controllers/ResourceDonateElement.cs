/*
 * Edits the amount of one resource to donate through a slider and an input field that both feed
 * SetValue. SetValue clamps the amount to the lower of the two limits from SetLimits. It then
 * mirrors the amount into the slider, input and label, raises OnValueChanged with the resource
 * key, and swaps the input for the max-value field once the cap is reached. Init and SetLimits
 * must run first: before SetLimits both limits are zero, so every value is clamped to zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// ResourceDonateElement
    /// </summary>
    public class ResourceDonateElement : MonoBehaviour
    {
        // ResourceSprite component
        [SerializeField]
        Image _image;

        // Text for slilder value
        [SerializeField]
        Text _sliderValue;
        // Text for slilder max value
        [SerializeField]
        Text _sliderMaxValue;
        // Delimiter text
        [SerializeField]
        Text _delimiter;
        // InputField for value
        [SerializeField]
        InputField _inputValue;

        // slider component
        [SerializeField]
        DonateSlider _slider;

        [SerializeField]
        RectTransform _limiter;
        [SerializeField]
        RectTransform _fakeBackGround;
        [SerializeField]
        GameObject _maxValueField;


        private string _resource;
        private int _maxValue;
        private int _maxCapacity;
        /// <summary>
        /// Starts at -1, so GetValue returns -1 until SetValue has run once.
        /// </summary>
        private int _value = -1;

        public event Action<string, int> OnValueChanged;

        public void Init(string resource, Sprite icon)
        {
            _resource = resource;
            _slider.SetSliderLimiter(_limiter, _fakeBackGround);
            _image.sprite = icon;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetValue(int value)
        {
            // Capacity is the smaller limit: with maxValue 500 and maxCapacity 300 it is 300, so
            // SetValue(450) stores 300. Only the upper bound is enforced here.
            int capacity = _maxCapacity < _maxValue ? _maxCapacity : _maxValue;            
            // Не дадим перейти границу
            if(value > capacity)
            {
                value = capacity;
            }

            _value = value;

            _slider.value = _value;

            // Zero leaves the input empty instead of showing a 0.
            if(_value > 0)
            {
                _inputValue.text = _value.ToString();
            } else
            {
                _inputValue.text = string.Empty;
            }

            _sliderValue.text = Formatter.SplitNumber(_value);

            if (OnValueChanged != null)
            {
                OnValueChanged(_resource, _value);
            }

            // The activeSelf checks toggle the fields only when the state changes: reaching the
            // cap hides the input and shows the max-value field, and dropping below it brings the
            // input back.
            if(_value == capacity && !_maxValueField.activeSelf)
            {
                UpdateInputFieldStatus(false);
            } else if(_value < capacity && !_inputValue.gameObject.activeSelf)
            {
                UpdateInputFieldStatus(true);
            }
        }

        private void UpdateInputFieldStatus(bool isInputActive)
        {
            _inputValue.gameObject.SetActive(isInputActive);
            _maxValueField.SetActive(!isInputActive);
        }

        public void SetLimits(int maxValue, int maxCapacity)
        {
            _maxValue = maxValue;
            _maxCapacity = maxCapacity;
            _slider.SetLimitParameters(_maxValue, _maxCapacity);

            // The label shows maxValue even when maxCapacity is lower and is the real cap.
            _sliderMaxValue.text = Formatter.SplitNumber(_maxValue);
        }

        /// <summary>
        /// Disabling hides the slider and its labels, replaces the slash delimiter with disableText
        /// and clears the input, but leaves the stored value unchanged.
        /// </summary>
        public void SetEnabled(bool enabled, string disableText)
        {
            _inputValue.interactable = enabled;
            _slider.interactable = enabled;
            if (enabled)
            {
                _slider.SetActive(true);
                _sliderValue.gameObject.SetActive(true);
                _sliderMaxValue.gameObject.SetActive(true);
                _delimiter.text = "/";
            }
            else
            {
                _slider.SetActive(false);
                _sliderValue.gameObject.SetActive(false);
                _sliderMaxValue.gameObject.SetActive(false);
                _delimiter.text = disableText;
                _inputValue.text = string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get
            {
                // Reflects the interactable flag that SetEnabled sets.
                return _slider.interactable;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns></returns>
        public int GetValue()
        {
            return _value;
        }

        /// <summary>
        /// Called when [slider value changed].
        /// </summary>
        public void OnSliderValueChanged()
        {
            // The float slider value is truncated toward zero, so 12.7 becomes 12.
            SetValue((int)_slider.value);
        }

        /// <summary>
        /// called when [input value changed]
        /// </summary>
        public void OnInputValueChanged()
        {
            var value = 0;
            // A failed parse, such as empty, non-numeric or out-of-range text, leaves value at 0,
            // so SetValue(0) clears the input.
            int.TryParse(_inputValue.text, out value);
            SetValue(value);
        }
    }
}
