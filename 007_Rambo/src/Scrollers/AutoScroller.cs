/*
 * Wraps another scroller and advances it automatically. After StartAutoScroll, a tick-scheduler
 * event fires once the delay has passed and scrolls one unit. Each ScrollCompleted from the inner
 * scroller re-arms that wait, so steps repeat until StopAutoScroll. The direction ping-pongs: the
 * stored target flips to -1 at the last position and to +1 at the first. A manual Scroll cancels a
 * pending wait but is dropped while the inner scroller reports it is still scrolling.
 */
using System;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Scrollers
{
	internal class AutoScroller : IScroller
	{
		public event Action<IScroller> ScrollCompleted;

		public bool CanScrollToNext
		{
			get
			{
				return _scroller.CanScrollToNext;
			}
		}

		public bool CanScrollToPrev
		{
			get
			{
				return _scroller.CanScrollToPrev;
			}
		}

		public bool IsScrolling
		{
			get
			{
				return _scroller.IsScrolling;
			}
		}

		public bool IsWaiting
		{
			get
			{
				return _currentDelayTickEvent != null;
			}
		}

		public float CurrentScrollValue
		{
			get
			{
				return _scroller.CurrentScrollValue;
			}
			set
			{
				_scroller.CurrentScrollValue = value;
			}
		}

		private readonly IScroller _scroller;
		private readonly float _delay;
		private readonly ITickScheduler _tickScheduler;

		private ITickEvent _currentDelayTickEvent;
		private float _currentTargetScrollAmount;

		public AutoScroller(IScroller scroller, float delay, ITickScheduler tickScheduler)
		{
			if (scroller == null)
			{
				throw new ArgumentNullException("scroller");
			}

			if (float.IsNaN(delay) || delay < 0)
			{
				throw new ArgumentOutOfRangeException("delay", delay, string.Format("delay ({0}) is out of range", delay));
			}

			if (tickScheduler == null)
			{
				throw new ArgumentNullException("tickScheduler");
			}

			_scroller = scroller;
			_delay = delay;
			_tickScheduler = tickScheduler;
			// Auto-scrolling starts in the forward direction.
			_currentTargetScrollAmount = 1;
		}

		public void Scroll(float amount)
		{
			if (_scroller.IsScrolling)
			{
				return;
			}

			StopDelayTicks();
			_scroller.Scroll(amount);
		}

		public void StartAutoScroll()
		{
			_scroller.ScrollCompleted += OnScrollCompleted;

			StartDelayTicks();
		}

		public void StopAutoScroll()
		{
			_scroller.ScrollCompleted -= OnScrollCompleted;

			StopDelayTicks();
		}

		public void Dispose()
		{
			StopAutoScroll();
			_scroller.Dispose();
		}

		public ScrollerMemento CreateMemento()
		{
			// The value is rounded to a whole position and stored with the current direction and
			// the inner scroller's memento.
			return new AutoScrollerMemento(Mathf.Round(CurrentScrollValue), _currentTargetScrollAmount, _scroller.CreateMemento());
		}

		public void SetMemento(ScrollerMemento memento)
		{
			// A plain memento is handed straight to the inner scroller.
			var autoScrollerMemento = memento as AutoScrollerMemento;
			if (autoScrollerMemento == null)
			{
				_scroller.SetMemento(memento);
				return;
			}

			_scroller.SetMemento(autoScrollerMemento._scrollerMemento);
			// Applied after the inner memento, so the rounded outer value decides the final
			// position.
			CurrentScrollValue = autoScrollerMemento._scrollValue;
			_currentTargetScrollAmount = autoScrollerMemento._targetScrollAmount;

			// When a wait or scroll is active, stopping and starting again resets the delay timer.
			// Unsubscribing first keeps OnScrollCompleted attached only once.
			if (IsScrolling || IsWaiting)
			{
				StopAutoScroll();
				StartAutoScroll();
			}
		}

		private void StartDelayTicks()
		{
			// Keeps at most one pending delay event.
			if (IsWaiting)
			{
				return;
			}

			_currentDelayTickEvent = _tickScheduler.AddIn(_delay, OnDelayPassed);
		}

		private void StopDelayTicks()
		{
			if (_currentDelayTickEvent == null)
			{
				return;
			}

			_currentDelayTickEvent.Dispose();
			_currentDelayTickEvent = null;
		}

		private void OnDelayPassed()
		{
			StopDelayTicks();

			// At the last position a forward target becomes -1, and at the first a backward target
			// becomes +1.
			if (_currentTargetScrollAmount > 0 && !_scroller.CanScrollToNext)
			{
				_currentTargetScrollAmount = -1;
			}
			else if (_currentTargetScrollAmount < 0 && !_scroller.CanScrollToPrev)
			{
				_currentTargetScrollAmount = 1;
			}

			// Goes through Scroll, so the step is skipped if the inner scroller is still busy.
			Scroll(_currentTargetScrollAmount);
		}

		private void OnScrollCompleted(IScroller scroller)
		{
			// Each completed step, manual or automatic, starts the next wait while auto-scroll is
			// subscribed.
			StartDelayTicks();

			if (ScrollCompleted != null)
			{
				ScrollCompleted(this);
			}
		}
	}

	internal class AutoScrollerMemento : ScrollerMemento
	{
		public readonly float _targetScrollAmount;
		public readonly ScrollerMemento _scrollerMemento;

		public AutoScrollerMemento(float scrollValue, float targetScrolllAmount, ScrollerMemento scrollerMemento) : base(scrollValue)
		{
			_targetScrollAmount = targetScrolllAmount;
			_scrollerMemento = scrollerMemento;
		}
	}
}
