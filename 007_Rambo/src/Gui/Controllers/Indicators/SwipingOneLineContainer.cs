/*
 * A single page of indicator icons used by SwipingContainer. Indicators are only reparented under
 * it, so its child count serves as its indicator count. It fades its CanvasGroup alpha after an
 * optional delay. Fade writes the tween parameters to fields that one coroutine reads every frame,
 * so calling Fade during a running tween reuses that coroutine instead of starting a second one.
 * SkipAnimation, OnDisable and OnDispose all stop the coroutine, but only SkipAnimation snaps
 * alpha to the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Log;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/SwipingOneLineContainer")]
    public class SwipingOneLineContainer: BaseIndicatorContainer
    {
        private Coroutine alphaTweenCoroutine = null;
        
        private float _startAlpha;
        private float _targetAlpha;
        private float _timeElapsed;
        private float _alphaTweenTime;
        private float _fadeDelay;

        private float _delayTimeElapsed;
        
        public override void AddIndicator(IIndicatorView indicator)
        {
            indicator.Transform.SetParent(transform);
            // Making the icon the last sibling keeps the icons in the order they were added.
            indicator.Transform.SetAsLastSibling();
        }

        public override void RemoveIndicator(IIndicatorView indicator)
        {
            throw new NotSupportedException();
        }

        public override bool HasActiveIndicators()
        {
            // Counts every child transform, so anything else parented here also counts as an
            // indicator.
            return transform.childCount > 0;
        }

        public override int ActiveIndicatorsCount
        {
            get { return transform.childCount; }
        }

        public bool BlockRayCast
        {
            get { return CanvasGroup.blocksRaycasts; }
            set { CanvasGroup.blocksRaycasts = value; }
        }

        public void Hide()
        {
            CanvasGroup.alpha = 0;
        }
    
        public void Show()
        {
            CanvasGroup.alpha = 1;
        }

        public void Fade(float fromAlpha, float toAlpha, float time, float delay)
        {
            _startAlpha = fromAlpha;
            _alphaTweenTime = time;
            _targetAlpha = toAlpha;
            _timeElapsed = 0;
            _delayTimeElapsed = 0;
            _fadeDelay = delay;
            // Alpha jumps to the start value at once, even when a delay is set.
            CanvasGroup.alpha = fromAlpha;
            
            // Coroutines can't run on an inactive object, so the fade is completed at once
            // instead.
            if (!isActiveAndEnabled)
            {
                SkipAnimation();
                return;
            }
            
            // A running coroutine reads the reset fields on its next step, so it is reused.
            if (alphaTweenCoroutine == null)
            {
                alphaTweenCoroutine = StartCoroutine(AlphaTweenCoroutine());
            }
        }

        public void SkipAnimation()
        {
            StopAllCoroutines();
            alphaTweenCoroutine = null;
            CanvasGroup.alpha = _targetAlpha;
            _fadeDelay = 0;
        }


        private void OnIndicatorActiveChanged(IIndicatorView indicator, bool active)
        {
            if (!active)
            {
                indicator.OnActiveChange -= OnIndicatorActiveChanged;
                RemoveIndicator(indicator);
            }
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            // Disabling leaves alpha wherever the tween stopped; the next Fade starts again from
            // its own start value.
            alphaTweenCoroutine = null;
        }

        private IEnumerator AlphaTweenCoroutine()
        {
            while (_delayTimeElapsed < _fadeDelay)
            {
                _delayTimeElapsed += Time.deltaTime;
                yield return null;
            }
            
            while (_timeElapsed < _alphaTweenTime)
            {
                _timeElapsed += Time.deltaTime;
                // For example, when fading from 1 to 0 over 0.4 s, alpha at 0.1 s is Lerp(1, 0,
                // 0.25) = 0.75. Lerp clamps its factor, so overshooting on the last frame still
                // gives 0.
                CanvasGroup.alpha = Mathf.Lerp(_startAlpha, _targetAlpha, _timeElapsed / _alphaTweenTime);
                yield return null;
            }

            // Setting the exact target also covers a tween time of zero, where the loop never
            // runs.
            CanvasGroup.alpha = _targetAlpha;
            alphaTweenCoroutine = null;
        }

        protected override void OnDispose()
        {
            StopAllCoroutines();
            alphaTweenCoroutine = null;
            base.OnDispose();
        }

        public override IEnumerable<IIndicatorView> GetIndicators(Predicate<IIndicatorView> predicate)
        {
            throw new NotSupportedException();
        }
    }
}
