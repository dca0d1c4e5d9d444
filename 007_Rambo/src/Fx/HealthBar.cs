/*
 * Drives a shader-based health bar. Init stores three colours, resets the bar to full and hides
 * it. SetCurrentValue clamps the value, keeps the bar hidden while it stays full, and otherwise
 * writes _Health and picks a colour by thirds. Init must run first, or the colour slots hold
 * default colours.
 */
using Rambo.Common;
using UnityEngine;

namespace Rambo.Fx
{
    public class HealthBar : MonoBehaviour
    {
        [SerializeField] MeshRenderer _bar;

        float _cur;
        /// <summary>
        /// Slot 0 is used above 0.66, slot 1 above 0.33, and slot 2 at or below 0.33.
        /// </summary>
        readonly Color[] _colors = new Color[3];

        public void Init(Color color1, Color color2, Color color3)
        {
            _colors[0] = color1;
            _colors[1] = color2;
            _colors[2] = color3;

            _cur = 1f;
            // Renderer.material gives this renderer its own material instance, so other bars are
            // not affected.
            _bar.material.SetFloat("_Health", 1f);
            _bar.material.SetColor("_Color", _colors[0]);
            _bar.enabled = false;
        }

        public void SetCurrentValue(float value)
        {
            var prev = _cur;
            _cur = Mathf.Clamp01(value);

            // The bar is hidden only when both the old and new values are full. Going from 0.5 to
            // 1 shows a full bar; a second call with 1 hides it.
            if (prev >= 1f && _cur >= 1f)
            {
                _bar.enabled = false;
                return;
            }
            _bar.enabled = true;

            _bar.material.SetFloat("_Health", _cur);

            // For example, 0.8 uses slot 0, 0.5 uses slot 1, and exactly 0.33 falls through to
            // slot 2.
            if (_cur > 0.66f)
            {
                _bar.material.SetColor("_Color", _colors[0]);
            }
            else if (_cur > 0.33f)
            {
                _bar.material.SetColor("_Color", _colors[1]);
            }
            else
            {
                _bar.material.SetColor("_Color", _colors[2]);
            }
        }
    }
}
