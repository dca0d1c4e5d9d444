/*
 * Pulses the colour of an Image's material between two colours each frame. Hilight swaps in the
 * highlight material and pulses from transparent white to opaque white. Unhilight stops the pulse
 * and clears the material.
 */
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx
{
    public class ImageColorAnimator : MonoBehaviour
    {
        [SerializeField] protected Image _bgGlow;
        [SerializeField] private Material _highlightMaterial;
        
        /// <summary>
        /// Replaced by the speed passed to AnimateColors.
        /// </summary>
        private float _changePerSecond = 0.7f;

        private Color _color1;
        private Color _color2;
        private float _t;
        private bool _wasFailed;
        private Material[] _materials;

        public void Hilight()
        {
            _bgGlow.material = _highlightMaterial;
            AnimateColors(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 2);
        }

        /// <summary>
        /// Setting _t to Mathf.Epsilon makes it positive, which starts the pulse in Update; zero
        /// means idle.
        /// </summary>
        public virtual void AnimateColors(Color color1, Color color2, float speed)
        {
            _color1 = color1;
            _color2 = color2;
            _changePerSecond = speed;
            _t = Mathf.Epsilon;
        }

        private void Update()
        {
            if (_t > 0)
            {
                // PingPong(_t, 1) rises from 0 to 1 and falls back. At speed 2, one full
                // there-and-back cycle takes one second. The colour is written to the Image's
                // assigned material itself.
                _bgGlow.material.color = Color.Lerp(_color1, _color2, Mathf.PingPong(_t, 1));
                // Unscaled time keeps the pulse running while Time.timeScale is 0.
                _t += Time.unscaledDeltaTime * _changePerSecond;
            }
        }

        public void Unhilight()
        {
            _t = 0;
            // With no material assigned, the Image falls back to its default material.
            _bgGlow.material = null;
        }
    }
}
