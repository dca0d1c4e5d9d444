/*
 * Visual shown while placing or moving a map object. SetSize spreads four arrows and scales a grid
 * to the object's footprint. SetLocationMode shows the grid tinted by whether the position is
 * valid and switches the z-test shader's LOD. ShowAnimated fades the arrows in over 0.25 seconds,
 * or snaps them to their colour at quality level 0 or when not animated. At most one fade
 * coroutine runs at a time.
 */
using System.Collections;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Fx
{
    public class MoveEffect : MonoBehaviour
    {
        /// <summary>
        /// maximumLOD values applied to _zTestShader while moving and otherwise.
        /// </summary>
        private const int _zDepthAlwaysTopLOD = 100;
        private const int _zDepthNormalLOD = 200;

        [SerializeField] private Transform _leftArrow;
        [SerializeField] private Transform _rightArrow;
        [SerializeField] private Transform _forwardArrow;
        [SerializeField] private Transform _backArrow;
        [SerializeField] private Transform _grid;
        [SerializeField] private Shader _zTestShader;
        [SerializeField] private Color _arrowsColor;
        [SerializeField] private Renderer[] _arrowRenders;
        
        private Coroutine _appearAnimationCoroutine;

        /// <summary>
        /// size is the full width: size 4 places the arrows 2 units from the centre and scales the
        /// grid to 4.
        /// </summary>
        public void SetSize(float size)
        {
            _leftArrow.localPosition = Vector3.left * size / 2;
            _rightArrow.localPosition = Vector3.right * size / 2;
            _forwardArrow.localPosition = Vector3.forward * size / 2;
            _backArrow.localPosition = Vector3.back * size / 2;

            _grid.localScale = Vector3.one * size;
        }

        public void SetLocationMode(LocationMode mode, bool isValidPos)
        {
            if (mode == LocationMode.Moving)
            {
                _grid.GetComponent<Renderer>().enabled = true;
                // Renderer.material gives this grid its own instance, so the green or red tint
                // stays local.
                _grid.GetComponent<Renderer>().material.SetColor("_Color", isValidPos ? Color.green : Color.red);
                // maximumLOD is set on the shader asset, so it affects every material that uses
                // _zTestShader, not only this object.
                _zTestShader.maximumLOD = _zDepthAlwaysTopLOD;
            }
            else
            {
                _grid.GetComponent<Renderer>().enabled = false;
                _zTestShader.maximumLOD = _zDepthNormalLOD;
            }
        }

        public void ShowAnimated(bool animate)
        {
            // Quality level 0 is treated as low quality and always skips the fade.
            bool isLowQuality = QualitySettings.GetQualityLevel() == 0;
            if (!isLowQuality && animate)
            {
                // The running fade is stopped before a new one starts, so two fades never write
                // the arrow colours at once.
                StopAppearAnimation();
                _appearAnimationCoroutine = StartCoroutine(AppearAnimation());
            }
            else
            {
                FinishAppearAnimation();
            }
        }

        private IEnumerator AppearAnimation()
        {
            var toColor = _arrowsColor;
            // Same hue as the target, fully transparent, so the fade changes only alpha.
            var fromColor = new Color(toColor.r, toColor.g, toColor.b, 0);

            var duration = 0.25f;
            var currentDuration = 0f;

            while (currentDuration < duration)
            {
                var progress = currentDuration / duration;
                var currentColor = Color.Lerp(fromColor, toColor, progress);
                SetArrowsColor(currentColor);
                
                // Time is added after the yield, so the first frame shows alpha 0. Scaled
                // deltaTime means the fade stalls while timeScale is 0.
                yield return null;
                
                currentDuration += Time.deltaTime;
            }

            // The loop stops short of progress 1, so this call snaps the arrows to the exact
            // target colour and clears the coroutine handle.
            FinishAppearAnimation();
        }

        private void SetArrowsColor(Color color)
        {
            for (int i = 0; i < _arrowRenders.Length; i++)
            {
                // Each renderer gets its own material instance through Renderer.material.
                _arrowRenders[i].material.color = color;
            }
        }

        private void FinishAppearAnimation()
        {
            SetArrowsColor(_arrowsColor);
            StopAppearAnimation();
        }

        /// <summary>
        /// Clearing the handle lets ShowAnimated and FinishAppearAnimation call this repeatedly
        /// without stopping a coroutine twice.
        /// </summary>
        private void StopAppearAnimation()
        {
            if (_appearAnimationCoroutine == null)
            {
                return;
            }

            StopCoroutine(_appearAnimationCoroutine);
            _appearAnimationCoroutine = null;
        }
    }
}
