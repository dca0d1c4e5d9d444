/*
 * Wraps a Unity InputField so that each edit is filtered and republished through the Text
 * property, which raises Changed only on a real change. The placeholder can cycle between two
 * colors forever, and Blink pulses both the text and the placeholder toward a given color. Blink
 * and LerpTextColor share the phase counter _blinkCnt and the captured _initialColor.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using CharsValidator = Rambo.Utils.CharsValidator;

namespace Rambo.Gui.Controllers.Elements
{
    [RequireComponent(typeof(InputField))]
    public class CustomInputField : MonoBehaviour
    {
        [SerializeField]
        private Image _back;
        [SerializeField]
        private InputField _field;
        [SerializeField]
        private Text _placeholder;
        [SerializeField]
        private Color _placeholderColor1 = new Color(193 / 255f, 193 / 255f, 193 / 255f);
        [SerializeField]
        private Color _placeholderColor2 = new Color(1, 1, 1);

        /// <summary>
        /// Matches are removed from input, not kept.
        /// </summary>
        private Regex _allowedCharsRegex;
        private string _text;
        private bool _enabled;
        private const float _blinkTime = 0.5f;
        private Color? _initialColor;
        /// <summary>
        /// Half-phase counter of the running blink; null means no blink is in progress.
        /// </summary>
        private int? _blinkCnt;
        private Coroutine _blinkCoroutine;

        public event Action<string> Changed;

        public string Text
        {
            get {return _text; }
            set
            {
                // Changed fires only when the value differs, so assigning the same text again
                // raises no event.
                bool changed = _text != value;
                _text = value;
                _field.text = _text;

                if (changed  && Changed != null)
                {
                    Changed(_text);
                }
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Disabling the InputField component stops editing, and alpha drops to 0.5;
                // enabling forces alpha to 1 whatever it was before.
                _enabled = value;
                _field.enabled = _enabled;

                if (_placeholder != null)
                {
                    _placeholder.color = SetAlpha(_placeholder.color, _enabled ? 1 : 0.5f);
                }

                if (_back != null)
                {
                    _back.color = SetAlpha(_back.color, _enabled ? 1 : 0.5f);
                }
            }
        }

        private Color SetAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        public string Placeholder
        {
            get { return _placeholder != null ? _placeholder.text : null; }
            set
            {
                if (_placeholder != null)
                {
                    _placeholder.text = value;
                }
            }
        }

        private void Awake()
        {
            // Assigns a new event object rather than adding to the existing one, so any listeners
            // on the previous object no longer run.
            InputField.OnChangeEvent onChangeEvent = new InputField.OnChangeEvent();
            onChangeEvent.AddListener(OnChanged);
            _field.onValueChanged = onChangeEvent;

            // The endless placeholder cycle starts only if there is a placeholder and the two
            // colors differ.
            if (_placeholder != null && _placeholderColor1 != _placeholderColor2)
            {
                StartCoroutine(BlinkPlaceholder());
            }
        }

        public void SetAllowedChars(string pattern)
        {
            // Example: pattern "[^0-9]" turns typed "a1b2" into "12".
            _allowedCharsRegex = new Regex(pattern);
        }

        public void SetFocus()
        {
            _field.Select();
            _field.ActivateInputField();
        }

        private void OnChanged(string text)
        {
            // First strips what CharsValidator rejects, then every match of the allowed-chars
            // regex if one is set.
            var t = CharsValidator.RemoveNonCharacters(_field.text);
            t = _allowedCharsRegex != null ? _allowedCharsRegex.Replace(t, string.Empty) : t;

            Text = t;
            // Switching lineType around SetAllDirty makes the text graphic rebuild; the original
            // line type is restored afterward.
            var lineType = _field.lineType;
            _field.lineType = InputField.LineType.SingleLine;
            _field.textComponent.SetAllDirty();
            _field.lineType = lineType;
        }

        public void Blink(Color color)
        {
            // Stops a running blink so two coroutines do not fight over the same colors.
            if (_blinkCoroutine != null)
            {
                StopCoroutine(_blinkCoroutine);
            }
            // Two blinks are four half-phases of 0.5 s, about 2 seconds.
            _blinkCoroutine = StartCoroutine(Blink(color, 2));
        }

        private IEnumerator Blink(Color color, int blinkCount)
        {
            if (blinkCount <= 0)
            {
                // blinkCount must be at least 1.
                throw new Exception("blinkCount must be greater than 0");
            }
            // The text color is captured only on the first blink, so interrupting a blink midway
            // does not record the blink color as the resting color.
            _initialColor = _initialColor ?? _field.textComponent.color;
            _blinkCnt = 0;
            float timePass = 0;
            
            LerpColorData placeholderLerpData = _placeholder == null ? null : new LerpColorData
            {
                Text = _placeholder,
                InitialColor = _placeholderColor1,
                ResultingColor = color
            };
            LerpColorData textLerpData = new LerpColorData
            {
                Text = _field.textComponent,
                InitialColor = _initialColor.Value,
                ResultingColor = color
            };
            
            while (_blinkCnt != null)
            {
                timePass += Time.deltaTime;

                if (placeholderLerpData != null)
                {
                    LerpTextColor(placeholderLerpData, timePass);
                }
                LerpTextColor(textLerpData, timePass);
                

                if (timePass > _blinkTime)
                {
                    timePass = 0;
                    // The loop ends when the counter reaches blinkCount * 2 and is set to null.
                    // With 2 blinks, phases 0 to 3 run, and reaching 4 stops it.
                    _blinkCnt = _blinkCnt != null ? _blinkCnt + 1 : null;

                    if (_blinkCnt != null && _blinkCnt >= blinkCount * 2)
                    {
                        _blinkCnt = null;
                    }
                }

                yield return null;
            }
        }

        private void LerpTextColor(LerpColorData lerpData, float time)
        {
            var text = lerpData.Text;
            // Even phases fade toward the blink color and odd phases fade back. Phase 0 starts
            // from StartColor, so a restarted blink continues from the current color. Color.Lerp
            // clamps t, so time slightly past 0.5 s gives the end color.
            int? mod = _blinkCnt % 2;

            text.color = mod == 0 && mod != null ?
                Color.Lerp(_blinkCnt == 0 && _blinkCnt != null ? lerpData.StartColor : lerpData.InitialColor, lerpData.ResultingColor, time / _blinkTime) :
                Color.Lerp(lerpData.ResultingColor, lerpData.InitialColor, time / _blinkTime);
        }

        private IEnumerator BlinkPlaceholder()
        {
            float timePass = 0;
            while (true)
            {
                timePass += Time.deltaTime;
                // Every 0.5 s the two colors swap, so the placeholder ping-pongs between them for
                // as long as the object runs coroutines.
                _placeholder.color = Color.Lerp(_placeholderColor1, _placeholderColor2, timePass / _blinkTime);

                if (timePass > _blinkTime)
                {
                    var c = _placeholderColor1;
                    _placeholderColor1 = _placeholderColor2;
                    _placeholderColor2 = c;

                    timePass = 0;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Setting Text records that component's current color as StartColor.
        /// </summary>
        private class LerpColorData
        {
            private Text _text;

            public Text Text
            {
                get {return _text; }
                set
                {
                    _text = value;
                    StartColor = _text.color;
                }
            }

            public Color InitialColor { get; set; }
            public Color ResultingColor { get; set; }

            public Color StartColor { get; private set;  }


        }
    }
}
