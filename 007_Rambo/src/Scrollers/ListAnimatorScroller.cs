/*
 * Scrolls through a source array using exactly two item views whose motion is played by a Unity
 * Animator. Scroll stores the wrapped target index and sets the forward or backward trigger.
 * StateMachineEventProvider behaviours on the animator, matched by Id, report when the forward
 * state exits or the backward state enters. Fill then rebinds both items to the new index.
 * Entering the idle state raises ScrollCompleted. Both directions wrap around, which is why
 * CanScrollToNext and CanScrollToPrev are always true.
 */
using System;
using Rambo.Common;
using UnityEngine;

namespace Rambo.Scrollers
{
	internal class ListAnimatorScroller<TSource, TItem> : IScroller
		where TItem : class, IScrollerItem<TSource>
	{
		public const string FORWARD_STATE_ID = "forward";
		public const string BACKWARD_STATE_ID = "backward";
		public const string IDLE_STATE_ID = "idle";

		public const string IDLE_STATE_NAME = "Idle";
		public const string FORWARD_TRIGGER_NAME = "scrollForward";
		public const string BACKWARD_TRIGGER_NAME = "scrollBackward";

		public event Action<IScroller> ScrollCompleted;

		public bool CanScrollToNext
		{
			get
			{
				return true;
			}
		}

		public bool CanScrollToPrev
		{
			get
			{
				return true;
			}
		}

		public float CurrentScrollValue
		{
			get
			{
				return _currentIndex;
			}

			set
			{
				// Items wrap through modulo in Fill. With 3 sources, a value of 5 shows sources 2
				// and 0 while the current index becomes 5.
				Fill(Mathf.RoundToInt(value));
			}
		}

		public bool IsScrolling
		{
			get
			{
				// Reports scrolling whenever layer 0's current state is not named Idle.
				return !_animator.GetCurrentAnimatorStateInfo(0).IsName(IDLE_STATE_NAME);
			}
		}

		private readonly TSource[] _sourceItems;
		private readonly TItem[] _items;
		private readonly Animator _animator;

		private int _currentIndex;
		private int _newCurrentIndex;

		public ListAnimatorScroller(TSource[] sourceItems, Animator animator, TItem[] items, int fromIndex)
		{
			if (sourceItems == null)
			{
				throw new ArgumentNullException("sourceItems");
			}

			if (items == null)
			{
				throw new ArgumentNullException("items");
			}

			if (items.Length != 2)
			{
				throw new ArgumentException("ListAnimatorScroller supports only 2 items", "items");
			}

			if (animator == null)
			{
				throw new ArgumentNullException("animator");
			}

			if (fromIndex < 0 || fromIndex >= sourceItems.Length)
			{
				throw new ArgumentOutOfRangeException("fromIndex", fromIndex, string.Format("fromIndex ({0}) is out of range", fromIndex));
			}

			_sourceItems = sourceItems;
			_items = items;
			_animator = animator;

			// Providers whose Id matches none of the three constants are ignored.
			var stateEventProviders = _animator.GetBehaviours<StateMachineEventProvider>();
			for (var i = 0; i < stateEventProviders.Length; ++i)
			{
				switch (stateEventProviders[i].Id)
				{
				case FORWARD_STATE_ID:
					stateEventProviders[i].StateExited += OnForwardStateExited;
					break;
				case BACKWARD_STATE_ID:
					stateEventProviders[i].StateEntered += OnBackwardStateEntered;
					break;
				case IDLE_STATE_ID:
					stateEventProviders[i].StateEntered += OnIdleStateEntered;
					break;
				}
			}

			Fill(fromIndex);
		}

		public void Scroll(float amount)
		{
			// Only the sign of amount matters. Zero sets no trigger, so no ScrollCompleted
			// follows.
			if (amount > 0)
			{
				// Wraps at both ends. With 3 sources, forward from 2 goes to 0 and backward from 0
				// goes to 2.
				_newCurrentIndex = _currentIndex + 1;
				if (_newCurrentIndex >= _sourceItems.Length)
				{
					_newCurrentIndex = 0;
				}
				_animator.SetTrigger(FORWARD_TRIGGER_NAME);
			}
			else if (amount < 0)
			{
				_newCurrentIndex = _currentIndex - 1;
				if (_newCurrentIndex < 0)
				{
					_newCurrentIndex = _sourceItems.Length - 1;
				}
				_animator.SetTrigger(BACKWARD_TRIGGER_NAME);
			}
		}

		/// <summary>
		/// Unsubscribes from the animator's state events the constructor subscribed to.
		/// </summary>
		public void Dispose()
		{
			var stateEventProviders = _animator.GetBehaviours<StateMachineEventProvider>();
			for (var i = 0; i < stateEventProviders.Length; ++i)
			{
				// Every provider loses all three handlers whatever its Id. Removing a handler that
				// was never added does nothing.
				stateEventProviders[i].StateExited -= OnForwardStateExited;
				stateEventProviders[i].StateEntered -= OnBackwardStateEntered;
				stateEventProviders[i].StateEntered -= OnIdleStateEntered;
			}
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
			for (var i = 0; i < _items.Length; ++i)
			{
				// The first item shows the current source and the second shows the next one,
				// wrapping. With 3 sources and index 2, the items show 2 and 0.
				var sourceIndex = (fromIndex + i) % _sourceItems.Length;
				var item = _items[i];

				item.Init(_sourceItems[sourceIndex], sourceIndex);
			}

			_currentIndex = fromIndex;
		}

		private void OnBackwardStateEntered(StateMachineEventProvider eventProvider)
		{
			// Backward rebinding happens as soon as the backward state starts, while forward
			// rebinding waits until the forward state ends.
			Fill(_newCurrentIndex);
		}

		private void OnForwardStateExited(StateMachineEventProvider eventProvider)
		{
			Fill(_newCurrentIndex);
		}

		private void OnIdleStateEntered(StateMachineEventProvider eventProvider)
		{
			if (ScrollCompleted != null)
			{
				ScrollCompleted(this);
			}
		}
	}
}
