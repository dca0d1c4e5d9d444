/*
 * Recolors a Unity UI Button from either an inspector-filled array of color blocks or one of four
 * built-in presets, and passes its clicks to one replaceable callback. Awake finds the button if
 * none was assigned, replaces the runtime click listeners with its own handler, and applies the
 * default preset unless it is None. Because the class is marked to execute in edit mode, Awake
 * also runs in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    [ExecuteInEditMode]
    public class ColoredButton : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private ColorPreset _defaultPreset;

        /// <summary>
        /// Each base color has a darker twin used as the pressed color, about 20 percent darker per
        /// channel (208 to 165 for gray, 255 to 204 for red).
        /// </summary>
        private static readonly Color _gray = new Color32(208, 208, 208, 255);
        private static readonly Color _darkGray = new Color32(165, 165, 165, 255);

        private static readonly Color _green = new Color32(188, 220, 20, 255);
        private static readonly Color _darkGreen = new Color32(146, 172, 16, 255);

        private static readonly Color _blue = new Color32(100, 148, 255, 255);
        private static readonly Color _darkBlue = new Color32(78, 116, 200, 255);

        private static readonly Color _red = new Color32(255, 90, 69, 255);
        private static readonly Color _darkRed = new Color32(204, 72, 55, 255);

        /// <summary>
        /// None has no entry in _presets, so it stands for "no preset"; Awake skips it, and
        /// SetColor(ColorPreset.None) would find no key.
        /// </summary>
        public enum ColorPreset
        {
            None = 0,
            Gray = 1,
            Green = 2,
            Blue = 3,
            Red = 4
        }

        /// <summary>
        /// Every preset keeps the normal, highlighted and disabled colors the same, so only a press
        /// changes the look, with a 0.1 second fade; a multiplier of 1 leaves the colors unscaled.
        /// </summary>
        private static readonly Dictionary<ColorPreset, ColorBlock> _presets =
            new Dictionary<ColorPreset, ColorBlock>
            {
                {
                    ColorPreset.Gray,
                    new ColorBlock
                    {
                        colorMultiplier = 1,
                        fadeDuration = 0.1f,
                        normalColor = _gray,
                        highlightedColor = _gray,
                        pressedColor = _darkGray,
                        disabledColor = _gray
                    }
                },
                {
                    ColorPreset.Green,
                    new ColorBlock
                    {
                        colorMultiplier = 1,
                        fadeDuration = 0.1f,
                        normalColor = _green,
                        highlightedColor = _green,
                        pressedColor = _darkGreen,
                        disabledColor = _green
                    }
                },
                {
                    ColorPreset.Blue,
                    new ColorBlock
                    {
                        colorMultiplier = 1,
                        fadeDuration = 0.1f,
                        normalColor = _blue,
                        highlightedColor = _blue,
                        pressedColor = _darkBlue,
                        disabledColor = _blue
                    }
                },
                {
                    ColorPreset.Red,
                    new ColorBlock
                    {
                        colorMultiplier = 1,
                        fadeDuration = 0.1f,
                        normalColor = _red,
                        highlightedColor = _red,
                        pressedColor = _darkRed,
                        disabledColor = _red
                    }
                }
            };

        /// <summary>
        /// Alternatives chosen by position in SetColor(int); the array starts empty, so no index is
        /// valid until entries are added in the inspector.
        /// </summary>
        [SerializeField]
        private ColorBlock[] _colors = new ColorBlock[0];

        /// <summary>
        /// Only one callback is held; SetCallback replaces it rather than adding to it, and null
        /// makes clicks do nothing.
        /// </summary>
        private Action _clickCallback;

        private void Awake()
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            
            // Clearing first keeps OnButtonClicked from being registered twice if Awake runs
            // again, so one click calls the callback once.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnButtonClicked);

            if (_defaultPreset != ColorPreset.None)
            {
                SetColor(_defaultPreset);
            }
        }

        private void OnButtonClicked()
        {
            // The field is read at click time, so a callback set after Awake still takes effect.
            if (_clickCallback != null)
            {
                _clickCallback();
            }
        }

        public void SetCallback(Action callback)
        {
            _clickCallback = callback;
        }

        public void SetColor(int colorIdx)
        {
            // colorIdx must lie between 0 and _colors.Length - 1.
            _button.colors = _colors[colorIdx];
        }

        public void SetColor(ColorPreset presetColor)
        {
            // ColorBlock is a struct, so the button receives its own copy of the shared preset.
            _button.colors = _presets[presetColor];
        }
    }
}
