/*
 * Pages through a source array by showing up to maxVisibleItems pooled items at once and
 * cross-fading pages through alpha instead of moving them. All current items share one alpha
 * value, and _applyAlphaFunction selects the Appear or Disappear mode. Scroll doubles the amount
 * and passes it repeatedly to the current mode function. Each call uses up part of the amount, may
 * swap the page or the mode, and returns the rest until nothing remains. CurrentScrollValue turns
 * page and alpha into a fractional page number, so a memento can restore a half-finished fade.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Rambo.Common.Pool;
using UnityEngine;

namespace Rambo.Scrollers
{
	internal class AlphaScroller<TSource, TItem> : IScroller where TItem : class, IScrollerItem<TSource>
    {
        public event Action<IScroller> ScrollCompleted;

		public bool CanScrollToNext
		{
			get
			{
				return LastCurrent != null && LastCurrent.SourceIndex < _sourceItems.Length - 1;
			}
		}

		public bool CanScrollToPrev
		{
			get
			{
				return FirstCurrent != null && FirstCurrent.SourceIndex > 0;
			}
		}

		public float CurrentScrollValue
		{
			get
			{
				var first = FirstCurrent;
				if (first == null)
				{
					return 0;
				}

				var page = first.SourceIndex / _maxVisibileItems;
				// Delegate equality compares target and method, so this tests whether the current
				// mode is Appear. In Appear mode, alpha 0 on page 2 reads as 1.5. In Disappear
				// mode, alpha 0.5 on page 2 reads as 2.25.
				if (_applyAlphaFunction == new Func<float, float>(AppearApplyAlpha))
				{
					return page + 0.5f * (_currentAlpha - 1);
				}

				return page - 0.5f * (_currentAlpha - 1);
			}

			set
			{
				// Skipping equal values avoids refilling or re-tinting the items for no change.
				if (value == CurrentScrollValue) return;

				// With no items the page is -1, so any target differs and forces a refill.
				var currentPage = FirstCurrent != null ? FirstCurrent.SourceIndex / _maxVisibileItems : -1;
				var targetPage = Mathf.RoundToInt(value);
				var offset = value - targetPage;

				// This is the inverse of the getter. For 2.25, the target page is 2, the offset is
				// 0.25, alpha is 0.5 and the mode is Disappear. For 1.75, the target page is 2,
				// the offset is -0.25, alpha is 0.5 and the mode is Appear.
				_currentAlpha = 1 - 2 * Mathf.Abs(offset);
				if (offset >= 0)
				{
					_applyAlphaFunction = DisappearApplyAlpha;
				}
				else
				{
					_applyAlphaFunction = AppearApplyAlpha;
				}

				if (targetPage == currentPage)
				{
					SetItemsAlpha(_currentAlpha);
				}
				else
				{
					RemoveCurrentItems();
					Fill(targetPage * _maxVisibileItems);
				}
			}
		}

		public bool IsScrolling
		{
			get
			{
				// Changes are applied synchronously inside Scroll, so there is no ongoing scroll
				// to report.
				return false;
			}
		}

        private readonly TSource[] _sourceItems;
        private readonly int _maxVisibileItems;
        private readonly List<TItem> _currentItems; 
		private readonly GenericPool<TItem> _pool;
        private float _currentAlpha;
        private Func<float, float> _applyAlphaFunction;

        private TItem FirstCurrent
        {
            get
            {
                return _currentItems.Count > 0 ? _currentItems[0] : null;
            }
        }

        private TItem LastCurrent
        {
            get
            {
                return _currentItems.Count > 0 ? _currentItems[_currentItems.Count - 1] : null;
            }
        }

        public AlphaScroller(TSource[] sourceItems, Func<TItem> factoryMethod, int maxVisibleItems, int fromIndex)
        {
            if (sourceItems == null)
            {
                throw new ArgumentNullException("sourceItems");
            }

            if (factoryMethod == null)
            {
                throw new ArgumentNullException("factoryMethod");
            }

            if (maxVisibleItems <= 0)
            {
                throw new ArgumentOutOfRangeException("maxVisibleItems", maxVisibleItems, string.Format("maxVisibleitems ({0}) is out of range", maxVisibleItems));
            }

            if (fromIndex < 0)
            {
                throw new ArgumentOutOfRangeException("fromIndex", fromIndex, string.Format("fromIndex ({0}) is out of range", fromIndex));
            }

            _sourceItems = sourceItems;
            _maxVisibileItems = maxVisibleItems;
            _currentAlpha = 1;
            _applyAlphaFunction = AppearApplyAlpha;

            _pool = new GenericPool<TItem>(factoryMethod, maxVisibleItems);
            _currentItems = new List<TItem>(_maxVisibileItems);

            Fill(fromIndex);
        }

        public void Scroll(float amount)
        {
            // Doubling makes an amount of 1 a full page step. Fading out takes 1 (alpha 1 to 0)
            // and fading the next page in takes the other 1. Traced: Appear at alpha 1 switches to
            // Disappear and returns 2. Disappear lowers alpha to 0 and returns 1. Disappear at 0
            // loads the next page and switches to Appear, returning 1. Appear raises alpha to 1
            // and returns 0, which ends the loop.
            amount *= 2;
            while (amount != 0)
            {
                amount = _applyAlphaFunction(amount);
            }

            if (ScrollCompleted != null)
            {
				ScrollCompleted(this);
            }
        }

        public void Dispose()
        {
            RemoveCurrentItems();
            _pool.Dispose();
        }

        public ScrollerMemento CreateMemento()
        {
            return new ScrollerMemento(CurrentScrollValue);
        }

        public void SetMemento(ScrollerMemento memento)
        {
            CurrentScrollValue = memento._scrollValue;
        }

        private void Fill(int fromIndex)
        {
            // The last page may hold fewer items. New items take the current alpha, so a page
            // swapped in at alpha 0 starts invisible.
            var toIndex = fromIndex + _maxVisibileItems;
            if (toIndex > _sourceItems.Length)
            {
                toIndex = _sourceItems.Length;
            }

            for (var i = fromIndex; i < toIndex; i++)
            {
                var item = _pool.GetObject();
                item.Init(_sourceItems[i], i);
                item.Alpha = _currentAlpha;

                _currentItems.Add(item);
            }
        }

        private float AppearApplyAlpha(float amount)
        {
            // At the first page with full alpha, a backward amount is discarded by returning 0,
            // which ends the Scroll loop.
            if (_currentAlpha == 1 && amount < 0 && !CanScrollToPrev)
            {
                return 0;
            }

            if (_currentAlpha == 1 && amount > 0)
            {
                _applyAlphaFunction = DisappearApplyAlpha;
                return amount;
            }

            if (_currentAlpha == 0 && amount < 0)
            {
                _applyAlphaFunction = DisappearApplyAlpha;

                // Steps back one page, clamped at 0. With 3 visible items and a first index of 4,
                // the new page starts at 1.
                var fromIndex = FirstCurrent.SourceIndex - _maxVisibileItems;
                if (fromIndex < 0)
                {
                    fromIndex = 0;
                }

                RemoveCurrentItems();
                Fill(fromIndex);
                return amount;
            }

            // A returned rest keeps the sign of the overshoot, so the loop continues in the same
            // direction.
            _currentAlpha += amount;

            float rest;
            if (_currentAlpha >= 1)
            {
                rest = _currentAlpha - 1;
                _currentAlpha = 1;
            }
            else if (_currentAlpha <= 0)
            {
                rest = _currentAlpha;
                _currentAlpha = 0;
            }
            else
            {
                rest = 0;
            }

            SetItemsAlpha(_currentAlpha);
            return rest;
        }

        private float DisappearApplyAlpha(float amount)
        {
            // At the last page with full alpha, a forward amount is discarded, ending the loop.
            if (_currentAlpha == 1 && amount > 0 && !CanScrollToNext)
            {
                return 0;
            }

            if (_currentAlpha == 0 && amount > 0)
            {
                _applyAlphaFunction = AppearApplyAlpha;

                var fromIndex = LastCurrent.SourceIndex + 1;

                RemoveCurrentItems();
                Fill(fromIndex);
                return amount;
            }

            if (_currentAlpha == 1 && amount < 0)
            {
                _applyAlphaFunction = AppearApplyAlpha;
                return amount;
            }

            // Here alpha falls as amount grows. A negative amount raises alpha, and any excess
            // over 1 comes back as a negative rest.
            _currentAlpha -= amount;

            float rest;
            if (_currentAlpha >= 1)
            {
                rest = 1 - _currentAlpha;
                _currentAlpha = 1;
            }
            else if (_currentAlpha <= 0)
            {
                rest = -_currentAlpha;
                _currentAlpha = 0;
            }
            else
            {
                rest = 0;
            }

            SetItemsAlpha(_currentAlpha);
            return rest;
        }

        private void SetItemsAlpha(float alpha)
        {
            foreach (var item in _currentItems)
            {
                item.Alpha = alpha;
            }
        }

        private void RemoveCurrentItems()
        {
            for (var i = _currentItems.Count - 1; i >= 0; --i)
            {
                var item = _currentItems[i];
				// Removing from the end avoids shifting the list while items go back to the pool.
				_pool.StoreObject(item);
                _currentItems.RemoveAt(i);
            }
        }
    }
}
