/*
 * Plays show animations over a list of items, one after another. Init supplies the items and a
 * function returning the first index to animate. TryAnimate stops every item, resets those before
 * that index and prepares the rest. It then starts a chain in which each item's show animation
 * receives the method that starts the next item. The first TryAnimate call only prepares; later
 * calls animate when a dialog is open. At quality level 0 nothing is prepared or played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui
{
    public class ListAnimator
    {
        private const float _showElementAnimationPercent = 0.15f;

        private int _currentElementIndex = -1;
        private int _currentElementAnimated;
        /// <summary>
        /// False until the first TryAnimate, which sets it without animating; Clear does not reset
        /// it.
        /// </summary>
        private bool _showElementsAnimation;
        private Func<int> _currentIndexAccessor;
        private readonly List<IListAnimatedItem> _elements = new List<IListAnimatedItem>();

        public void Init(IEnumerable<IListAnimatedItem> elements, Func<int> currentIndexAccessor)
        {
            Clear();
            _elements.AddRange(elements);
            _currentIndexAccessor = currentIndexAccessor;
        }

        public void Clear()
        {
            _elements.Clear();
            _currentIndexAccessor = null;
        }

        public void TryAnimate(bool isDialogOpened)
        {
            PrepareToAnimation();
            if (isDialogOpened && _showElementsAnimation)
            {
                RunAnimation();
            }
            else
            {
                _showElementsAnimation = true;
            }
        }

        private void PrepareToAnimation()
        {
            if (QualitySettings.GetQualityLevel() == 0)
            {
                return;
            }

            if (_currentIndexAccessor == null)
            {
                return;
            }

            var fisrtEnabledElement = _currentIndexAccessor();
            for (var i = 0; i < _elements.Count; ++i)
            {
                _elements[i].StopAnimation();
                // Example: with five items and a first index of 2, items 0 and 1 are reset and
                // items 2 to 4 are prepared; the chain then plays 2, 3 and 4.
                if (i < fisrtEnabledElement)
                {
                    _elements[i].ResetAnimationState();
                }
                else
                {
                    _elements[i].PrepareToShowAnimation();
                }
            }
            _currentElementIndex = fisrtEnabledElement;
        }

        private void RunAnimation()
        {
            if (QualitySettings.GetQualityLevel() == 0)
            {
                return;
            }

            // The stored start index is consumed, so a run without a fresh prepare starts from 0.
            if (_currentElementIndex != -1)
            {
                _currentElementAnimated = _currentElementIndex;
                _currentElementIndex = -1;
            }
            else
            {
                _currentElementAnimated = 0;
            }

            RunAnimationElement();
        }

        private void RunAnimationElement()
        {
            if (_currentElementAnimated < _elements.Count)
            {
                _elements[_currentElementAnimated].PlayShowAnimation(RunAnimationElement, _showElementAnimationPercent);
                _currentElementAnimated++;
            }
        }
    }
}
