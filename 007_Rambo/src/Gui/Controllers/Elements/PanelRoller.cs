/*
 * Toggles a panel between a collapsed and an expanded height by changing its RectTransform's
 * vertical size. The change is animated unless the quality level is 0, in which case the panel
 * jumps straight to the new height. Init must be called first with functions that return the two
 * heights; they are read on each click, so the heights may change between toggles. Each click
 * raises Expanding or Collapsing at once, and Expanded or Collapsed when the target size is
 * reached. IsExpanded becomes true only when an expansion finishes, but becomes false as soon as a
 * collapse starts.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class PanelRoller : MonoBehaviour
    {
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private float _animationTime = 0.3f;

        /// <summary>
        /// The running animation, kept so that a new click can stop it before starting another.
        /// </summary>
        private IEnumerator _coroutine;
        private Func<float> _collapsedHeightAccessor;
        private Func<float> _expandedHeightAccessor;
        private bool _inited;

        public event Action Expanding;
        public event Action Expanded;
        public event Action Collapsing;
        public event Action Collapsed;

        public bool IsExpanded
        {
            get;
            private set;
        }

        public void Init(Func<float> collapsedHeightAccessor, Func<float> expandedHeightAccessor)
        {
            _inited = true;
            _collapsedHeightAccessor = collapsedHeightAccessor;
            _expandedHeightAccessor = expandedHeightAccessor;
        }

        /// <summary>
        /// Clicks before Init are ignored. Any running animation is stopped first, and the new one
        /// starts from the panel's current height.
        /// </summary>
        public void OnRollClicked()
        {
            if (!_inited)
                return;
            
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
                _coroutine = null;
            }

            float toHeight;
            Action onFinish;

            // During an expansion IsExpanded is still false, so clicking again restarts the
            // expansion instead of collapsing. A click during a collapse starts expanding back.
            if (!IsExpanded)
            {
                if (Expanding != null)
                    Expanding();

                toHeight = _expandedHeightAccessor();
                onFinish = () =>
                {
                    IsExpanded = true;
                    if (Expanded != null)
                        Expanded();
                    _coroutine = null;
                };
            }
            else
            {
                IsExpanded = false;
                if (Collapsing != null)
                    Collapsing();

                toHeight = _collapsedHeightAccessor();
                onFinish = () =>
                               {
                                   if (Collapsed != null)
                                       Collapsed();
                                   _coroutine = null;
                               };
            }

            // At quality level 0 the animation is skipped: the size is set at once and the finish
            // callback runs within this call.
            if (QualitySettings.GetQualityLevel() != 0)
            {
                _coroutine = AnimatePanel(_rectTransform, toHeight, _animationTime, onFinish);
                StartCoroutine(_coroutine);
            }
            else
            {
                _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toHeight);
                onFinish();
            }
        }

        /// <summary>
        /// Lerps the height each frame from the starting height; Mathf.Lerp clamps t at 1, so the
        /// last frame cannot overshoot. With 0.3 s at 60 fps this takes about 18 frames, after
        /// which the exact target is set and onFinish runs.
        /// </summary>
        private IEnumerator AnimatePanel(RectTransform panel, float toHeight, float animationTime, Action onFinish)
        {
            float startHeight = panel.sizeDelta.y;
            var timePass = 0f;
            while (timePass <= animationTime)
            {
                timePass += Time.deltaTime;
                panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(startHeight, toHeight, timePass / animationTime));
                yield return null;
            }

            panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toHeight);
            onFinish();
        }

        private void OnDestroy()
        {
            Expanding = null;
            Expanded = null;
            Collapsing = null;
            Collapsed = null;

            _coroutine = null;
            _collapsedHeightAccessor = null;
            _expandedHeightAccessor = null;
        }
    }
}
