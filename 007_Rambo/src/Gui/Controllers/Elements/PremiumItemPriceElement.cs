/*
 * Displays a price or a countdown on a purchase button, styled from a list of named presets. Each
 * Init method first applies the preset that matches settingId and then sets the text. InitCommon
 * shows a plain price, InitSale also shows an old price, and InitTime replaces the text with a
 * remaining-time string refreshed about every half second. The countdown runs as a chain of
 * coroutines, each starting the next. Every call to InitCommon or InitTime stops that chain
 * through StopAllCoroutines before deciding whether to start a new one.
 */
using System;
using System.Collections;
using Elravan.Resources;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumItemPriceElement : MonoBehaviour
    {
        [SerializeField] private RectTransform _textOffsetObj;
        [SerializeField] private HorizontalLayoutGroup _textHorLayoutObj;
        [SerializeField] private Image _slot;
        [SerializeField] private Text _oldText;
        [SerializeField] private Text _text;
        [SerializeField] private Text _bottomText;
        [SerializeField] private Settings[] _settings;

        /// <summary>
        /// Time.time when the countdown started. It is null while a static price is shown, which
        /// ends the update chain.
        /// </summary>
        private float? _syncTime;
        
        /// <summary>
        /// InitCommon hides the old price, so it must run before the old price is shown again here.
        /// </summary>
        public void InitSale(string settingId, string text, string oldText, string bottomText = null)
        {
            InitCommon(settingId, text, bottomText);

            _oldText.gameObject.SetActive(true);
            _oldText.text = oldText;
        }

        public void InitCommon(string settingId, string text, string bottomText = null)
        {
            ApplySettings(settingId);

            _oldText.gameObject.SetActive(false);
            _text.text = text;

            // Clears the countdown so a running timer stops overwriting the price text.
            SetSyncTime(null, 0);
            
            SetBottomText(bottomText);
        }

        public void InitTime(string settingId, long durationMs, string bottomText = null)
        {
            ApplySettings(settingId);

            if (_oldText != null)
                _oldText.gameObject.SetActive(false);
            
            // The countdown starts now, and durationMs is the total time remaining at this moment.
            SetSyncTime(Time.time, durationMs);
            
            SetBottomText(bottomText);
        }

        private void SetSyncTime(float? time, long duration)
        {
            _syncTime = time;
            
            // Stops any earlier countdown chain so only one coroutine writes the text; the first
            // tick then runs after a zero delay.
            StopAllCoroutines();
            if (_syncTime.HasValue)
            {
                StartCoroutine(OnTimeUpdate(0, duration));
            }
        }
        
        private void SetBottomText(string bottomText)
        {
            if (_bottomText == null)
                return;
            
            // Null or empty text hides the bottom label.
            _bottomText.gameObject.SetActive(!string.IsNullOrEmpty(bottomText));
            _bottomText.text = bottomText;
        }

        /// <summary>
        /// Goes through every preset. The one whose Id matches styles the slot and the text, and
        /// each preset's icon is shown only if its Id matches. With no match nothing is restyled,
        /// but all preset icons are hidden. With duplicate Ids, the last match wins.
        /// </summary>
        private void ApplySettings(string settingId)
        {
            foreach (var i in _settings)
            {
                if (i.Id == settingId)
                {
                    var rect = (RectTransform)_slot.transform;
                    // Only the horizontal edges move: the left inset is SlotPaddingLeft, and the
                    // right inset is SlotPaddingRight, negated because offsetMax is measured
                    // outward.
                    rect.offsetMin = new Vector2(i.SlotPaddingLeft, rect.offsetMin.y);
                    rect.offsetMax = new Vector2(-i.SlotPaddingRight, rect.offsetMax.y);
                    _slot.sprite = i.SlotSprite;
                    // A preset without a sprite disables the slot image instead of showing it
                    // empty.
                    if (i.SlotSprite == null)
                    {
                        _slot.enabled = false;
                    }
                    else
                    {
                        _slot.enabled = true;
                    }
                    var textRect = (_textOffsetObj == null ? (RectTransform) _text.transform : _textOffsetObj);
                    textRect.offsetMin = new Vector2(i.TextOffset, textRect.offsetMin.y);
                    _text.color = i.TextColor;
                    // The best-fit maximum follows the font size, so a preset size of 20 caps
                    // auto-resized text at 20.
                    _text.resizeTextMaxSize = _text.fontSize = i.TextSize;
                    if (i.Font != null)
                    {
                        _text.font = i.Font;
                    }

                    // A positive Width stops the layout group from controlling child width, so the
                    // fixed width is kept; 0 or less hands control back to the layout. Height
                    // below works the same way.
                    if (i.Width > 0)
                    {
                        _textHorLayoutObj.childControlWidth = false;
                        _text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, i.Width);
                    }
                    else
                    {
                        _textHorLayoutObj.childControlWidth = true;
                    }

                    if (i.Height > 0)
                    {
                        _textHorLayoutObj.childControlHeight = false;
                        _text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, i.Height);
                    }
                    else
                    {
                        _textHorLayoutObj.childControlHeight = true;
                    }
                }

                if (i.Icon != null)
                    i.Icon.gameObject.SetActive(i.Id == settingId);
            }
        }

        /// <summary>
        /// Waits delay seconds, writes the remaining time, then starts the next tick 0.5 s later.
        /// Remaining ms is durationMs minus elapsed seconds times 1000; for example, 60000 with
        /// 10.25 s elapsed gives 49750. The chain ends when _syncTime becomes null or coroutines
        /// are stopped.
        /// </summary>
        private IEnumerator OnTimeUpdate(float delay, long duration)
        {
            yield return new WaitForSeconds(delay);
            
            if (_syncTime != null)
            {
                _text.text = Converter.MsToFormatedString(duration - (long)((Time.time - _syncTime.Value) * 1000), false, false, false);
                StartCoroutine(OnTimeUpdate(0.5f, duration));
            }
        }

        /// <summary>
        /// One style preset, set in the inspector and selected by Id. A Width or Height of 0 leaves
        /// that dimension to the layout group.
        /// </summary>
        [Serializable]
        private class Settings
        {
            [SerializeField] private string _id = string.Empty;
            [SerializeField] private float _slotPaddingLeft;
            [SerializeField] private float _slotPaddingRight;
            [SerializeField] private float _textOffset;
            [SerializeField] private Sprite _slotSprite;
            [SerializeField] private Image _icon;
            [SerializeField] private Color _textColor = Color.white;
            [SerializeField] private int _textSize = 20;
            [SerializeField] private Font _font;
            [SerializeField] private int _width;
            [SerializeField] private int _height;

            public string Id
            {
                get
                {
                    return _id;
                }
            }

            public float SlotPaddingLeft
            {
                get
                {
                    return _slotPaddingLeft;
                }
            }

            public float SlotPaddingRight
            {
                get
                {
                    return _slotPaddingRight;
                }
            }

            public float TextOffset
            {
                get
                {
                    return _textOffset;
                }
            }

            public Sprite SlotSprite
            {
                get
                {
                    return _slotSprite;
                }
            }

            public Image Icon
            {
                get
                {
                    return _icon;
                }
            }

            public Color TextColor
            {
                get
                {
                    return _textColor;
                }
            }

            public int TextSize
            {
                get
                {
                    return _textSize;
                }
            }

            public Font Font
            {
                get
                {
                    return _font;
                }
            }

            public int Width
            {
                get
                {
                    return _width;
                }
            }

            public int Height
            {
                get
                {
                    return _height;
                }
            }
        }
    }
}
