/*
 * Drives an inner scroller smoothly. Scroll(amount) starts a periodic tick that feeds the inner
 * scroller slices of the amount over the duration, optionally shaped by an AnimationCurve. It then
 * snaps to a whole value and raises ScrollCompleted. Each finished step, manual or automatic, arms
 * a delay that starts another unit step in the last direction, and reaching an end reverses that
 * direction. Both start methods return early while either event is active, so the delay and the
 * scroll never run together.
 */
using System;
using Elravan.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Scrollers
{
	internal class SmoothAutoScroller : IScroller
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
				return _currentScrollTickEvent != null;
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
		private readonly float _duration;
		private readonly float _delay;
		private readonly ITickScheduler _tickScheduler;
		private readonly AnimationCurve _animationCurve;

		private ITickEvent _currentDelayTickEvent;
		private ITickEvent _currentScrollTickEvent;
		private float _currentScrollTime;
		private float _targetScrollAmount;
		/// <summary>
		/// _targetScrollAmount belongs to the step in progress, while this field sets the sign of
		/// the next automatic step and is what mementos store.
		/// </summary>
		private float _lastTargetScrollAmount;

		public SmoothAutoScroller(IScroller scroller,
			float duration, float delay,
			ITickScheduler tickScheduler,
			AnimationCurve animationCurve = null)
		{
			if (scroller == null)
			{
				throw new ArgumentNullException("scroller");
			}

			if (float.IsNaN(duration) || duration < 0)
			{
				throw new ArgumentOutOfRangeException("duration", duration, string.Format("duration ({0}) is out of range", duration));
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
			_duration = duration;
			_delay = delay;
			_tickScheduler = tickScheduler;
			_animationCurve = animationCurve;
		}

		public void Scroll(float amount)
		{
			if (IsScrolling)
			{
				return;
			}

			StopDelayTicks();
			StartAutoScrollTicks(amount);
		}

		public void StartAutoScroll()
		{
			StartDelayTicks();
		}

		public void StopAutoScroll()
		{
			StopDelayTicks();
			StopAutoScrollTicks();
		}

		public void Dispose()
		{
			StopAutoScroll();
			_scroller.Dispose();
		}

		public ScrollerMemento CreateMemento()
		{
			return new SmoothAutoScrollerMemento(Mathf.Round(CurrentScrollValue), _lastTargetScrollAmount, _scroller.CreateMemento());
		}

		public void SetMemento(ScrollerMemento memento)
		{
			var smoothAutoScrollerMemento = memento as SmoothAutoScrollerMemento;
			if (smoothAutoScrollerMemento == null)
			{
				_scroller.SetMemento(memento);
				return;
			}

			_scroller.SetMemento(smoothAutoScrollerMemento._scrollerMemento);
			CurrentScrollValue = smoothAutoScrollerMemento._scrollValue;
			_lastTargetScrollAmount = smoothAutoScrollerMemento._lastTargetScrollAmount;

			if (IsScrolling || IsWaiting)
			{
				StopAutoScroll();
				StartAutoScroll();
			}
		}

		private void StartDelayTicks()
		{
			if (IsScrolling || IsWaiting)
			{
				return;
			}

			_currentDelayTickEvent = _tickScheduler.AddIn(_delay, OnDelayPassed);
		}

		private void StartAutoScrollTicks(float amount)
		{
			if (IsScrolling || IsWaiting)
			{
				return;
			}

			_targetScrollAmount = amount;
			_lastTargetScrollAmount = amount;

			_currentScrollTime = 0;
			// The tick handler measures elapsed time with Time.deltaTime and resets
			// _currentScrollTime to 0 for each step.
			_currentScrollTickEvent = _tickScheduler.AddPeriodical(0, true, OnAutoScrollTick);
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

		private void StopAutoScrollTicks()
		{
			if (_currentScrollTickEvent == null)
			{
				return;
			}

			_currentScrollTickEvent.Dispose();
			_currentScrollTickEvent = null;
		}

		private void OnDelayPassed()
		{
			StopDelayTicks();
			// Automatic steps always use a unit amount; a last direction of 0 counts as forward.
			StartAutoScrollTicks(_lastTargetScrollAmount >= 0 ? 1 : -1);
		}

		private void OnAutoScrollTick()
		{
			// Converted to milliseconds, so _duration is compared in milliseconds.
			var deltaTime = Time.deltaTime * 1000;
			var lastScrollTime = _currentScrollTime;
			_currentScrollTime += deltaTime;

			// The last partial tick is clamped to the end of the duration, and FinishAutoScroll
			// then snaps to the nearest whole value.
			if (_currentScrollTime >= _duration)
			{
				var remainingAmount = 1f;
				if (_duration <= 0)
				{
					// With zero duration the whole step is applied on the first tick: the curve's
					// full rise, or 1 without a curve.
					remainingAmount = _animationCurve != null ? _animationCurve.Evaluate(1) - _animationCurve.Evaluate(0) : 1f;
				}
				else
				{
					// Only what remains is applied. Linear with duration 300 and a last time of
					// 250 gives 50/300, about 0.167.
					remainingAmount = _animationCurve != null ? GetCurveScrollAmount(lastScrollTime, _duration) : (_duration - lastScrollTime) / _duration;
				}

				_scroller.Scroll(remainingAmount * _targetScrollAmount);
				FinishAutoScroll();
				return;
			}

			var scrollAmount = 0f;
			if (_animationCurve != null)
			{
				scrollAmount = GetCurveScrollAmount(lastScrollTime, _currentScrollTime);
			}
			else
			{
				// Linear slice: a 16 ms frame with a 300 ms duration adds 16/300, about 0.053.
				scrollAmount = deltaTime / _duration;
			}

			_scroller.Scroll(scrollAmount * _targetScrollAmount);
		}

		private float GetCurveScrollAmount(float lastScrollTime, float currentScrollTime)
		{
			var lastValue = _animationCurve.Evaluate(lastScrollTime / _duration);
			var currentValue = _animationCurve.Evaluate(currentScrollTime / _duration);

			// Slices add up to Evaluate(1) - Evaluate(0), so a curved step covers the curve's
			// rise, which need not be 1.
			return currentValue - lastValue;
		}

		private void FinishAutoScroll()
		{
			StopAutoScrollTicks();
			StartDelayTicks();

			// Snapping clears rounding drift left by the fractional slices.
			CurrentScrollValue = Mathf.Round(CurrentScrollValue);

			if (_targetScrollAmount > 0 && !CanScrollToNext
				|| _targetScrollAmount < 0 && !CanScrollToPrev)
			{
				// After a forward step that reached the end, the stored direction becomes
				// negative, so the next automatic step goes back.
				_lastTargetScrollAmount = -_targetScrollAmount;
			}

			if (ScrollCompleted != null)
			{
				ScrollCompleted(this);
			}
		}
	}

	internal class SmoothAutoScrollerMemento : ScrollerMemento
	{
		public readonly float _lastTargetScrollAmount;
		public readonly ScrollerMemento _scrollerMemento;

		/// <summary>
		/// The target amount passed in is stored as the last direction, which SetMemento restores.
		/// </summary>
		public SmoothAutoScrollerMemento(float scrollValue, float targetScrollAmount, ScrollerMemento scrollerMemento) : base(scrollValue)
		{			
			_lastTargetScrollAmount = targetScrollAmount;
			_scrollerMemento = scrollerMemento;
		}
	}

}
