/*
 * Wraps a multicast Action and tells an IActionObserver when the set of subscribers goes from
 * empty to non-empty and back, so the observer can start or stop its work only while someone
 * listens.
 */
using System;
using System.Runtime.CompilerServices;

namespace Rambo.Common
{
	public class ObservableAction : IDisposable
	{
		public ObservableAction(IActionObserver observer)
		{
			if (observer == null)
				throw new ArgumentNullException("observer");

			this.observer = observer;
		}

		public bool HasSubscribers
		{
			get { return action != null; }
		}

		public void Invoke()
		{
			if (action != null)
				action();
		}

		public void Subscribe(Action action)
		{
			bool hadSubscribers = HasSubscribers;
			this.action += action;
			bool hasSubscribers = HasSubscribers;
			// Only the change between empty and non-empty notifies; adding handlers to a list that
			// already has some stays silent.
			if (hadSubscribers != hasSubscribers)
			{
				observer.OnObserversAppeared();
			}
		}

		public void Unsubscribe(Action action)
		{
			bool hadSubscribers = HasSubscribers;
			this.action -= action;
			bool hasSubscribers = HasSubscribers;
			if (hadSubscribers != hasSubscribers)
			{
				observer.OnObserversDisappeared();
			}
		}

		public void Dispose()
		{
			action = null;
			observer = null;
		}

		private IActionObserver observer;
		private Action action;
	}
}
