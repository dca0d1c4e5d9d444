/*
 * Arranges indicators in a single row. All added indicators are kept in one list, and the active
 * ones are kept in a second list sorted by the comparer. Indicators report activity through
 * OnActiveChange and closing through CloseHandler; the container subscribes when an indicator is
 * added and unsubscribes on remove or close. Each activation inserts at the binary-search position
 * and moves the transform to the same sibling index, so the on-screen order follows the sorted
 * list. Each activity change ends with UpdateContainerView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [RequireComponent(typeof(CanvasGroup))]
    [Resource("Gui/Indicators/OneLineContainer")]
    public class OneLineContainer : BaseIndicatorContainer
    {
        /// <summary>
        /// Every indicator ever added and not yet removed, active or not.
        /// </summary>
        private List<IIndicatorView> _indicators = new List<IIndicatorView>();
        /// <summary>
        /// Active indicators only, kept sorted so BinarySearch can find insertion points.
        /// </summary>
        private List<IIndicatorView> _activeIndicators = new List<IIndicatorView>();
        private IIndicatorViewComparer indicatorViewComparer = new IIndicatorViewComparer();

        public override void AddIndicator(IIndicatorView indicator)
        {
            _indicators.Add(indicator);
            indicator.Transform.SetParent(this.transform);
            // The current state is applied before subscribing, so an indicator that is already
            // active is placed immediately.
            OnIndicatorActiveChange(indicator, indicator.IsActive);
            indicator.OnActiveChange += OnIndicatorActiveChange;
            indicator.CloseHandler += OnIndicatorClose;
        }

        public override void RemoveIndicator(IIndicatorView indicator)
        {
            // Both the active-change and close handlers are detached here.
            indicator.OnActiveChange -= OnIndicatorActiveChange;
            indicator.CloseHandler -= OnIndicatorClose;
            // List.Remove does nothing for an absent item, so removing an inactive indicator from
            // the active list is harmless.
            _indicators.Remove(indicator);
            _activeIndicators.Remove(indicator);
        }

        public override bool HasActiveIndicators()
        {
            return _activeIndicators.Count > 0;
        }

        public override int ActiveIndicatorsCount
        {
            get { return _activeIndicators.Count; }
        }

        private void OnIndicatorClose(IView view)
        {
            RemoveIndicator(view as IIndicatorView);
        }

        private void OnIndicatorActiveChange(IIndicatorView indicator, bool active)
        {
            if (active)
            {
                // A non-negative result means an element comparing equal is already present, so
                // nothing is inserted again.
                int I = _activeIndicators.BinarySearch(indicator, indicatorViewComparer);
                if (I < 0)
                {
                    // A negative result is the bitwise complement of the insertion point; e.g. if
                    // the item sorts before position 2, BinarySearch returns -3 and ~(-3) gives 2.
                    I = ~I;
                    _activeIndicators.Insert(I, indicator);
                    indicator.Transform.SetSiblingIndex(I);
                }
            }
            else
            {
                _activeIndicators.Remove(indicator);
            }

            UpdateContainerView();
        }

        public override IEnumerable<IIndicatorView> GetIndicators(Predicate<IIndicatorView> predicate)
        {
            // Searches all indicators, including inactive ones, and returns a new list.
            return _indicators.FindAll(predicate);
        }
    }
}
