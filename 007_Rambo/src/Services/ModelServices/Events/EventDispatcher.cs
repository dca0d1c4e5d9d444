/*
 * Type-keyed publish and subscribe between services. Subscribe files each subscription under its
 * exact generic type T, and Dispatch looks subscriptions up by the event's runtime type, so
 * subscribing to a base such as MiniGameEvent does not receive a dispatched MiniGameDestroyed.
 * Release removes every subscription owned by one subscriber across all types, then drops the
 * types left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;

namespace Rambo.Services.ModelServices.Events
{
	public class EventDispatcher : ServiceBase, IEventDispatcher
	{
		private interface ISubscibtion
		{
			IEventSubscriber EventSubscriber { get; }

			bool CanHandle(IEvent @event);

			void Handle(IEvent @event);
		}

		private class Subscibtion<TEvent> : ISubscibtion where TEvent : class, IEvent
		{
			private readonly Func<TEvent, bool> _filter;

			private readonly Action<TEvent> _callback;

			public Subscibtion(IEventSubscriber eventSubscriber,
							   Func<TEvent, bool> filter,
							   Action<TEvent> callback)
			{
				EventSubscriber = eventSubscriber;

			    _filter = filter;
				_callback = callback;
			}

			public IEventSubscriber EventSubscriber { get; private set; }

			public bool CanHandle(IEvent @event)
			{
				// A null filter accepts every event. The casts are valid because subscriptions are
				// filed under typeof(TEvent) and looked up by the exact runtime type.
				return _filter == null || _filter((TEvent)@event);
			}

			public void Handle(IEvent @event)
			{
				_callback((TEvent)@event);
			}
		}

		private readonly MultiDictionary<Type, ISubscibtion> _subscriptions = new MultiDictionary<Type, ISubscibtion>();

		public void Dispatch(IEvent evt)
		{
			var type = evt.GetType();

			// A callback may subscribe or release during dispatch, so the loop runs over a
			// snapshot; the membership check below skips entries released by earlier callbacks in
			// the same dispatch.
			var subscriptionsCopy = _subscriptions[type].ToArray();

			foreach (var subscibtion in subscriptionsCopy)
			{
				if (!_subscriptions[type].Contains(subscibtion))
					continue;

				if (!subscibtion.CanHandle(evt))
					continue;

			    subscibtion.Handle(evt);
			}
		}

		public void Subscribe<T>(IEventSubscriber subscriber, Action<T> callBack) where T : class, IEvent
		{
			Subscribe(subscriber, null, callBack);
		}

		public void Subscribe<T>(IEventSubscriber subscriber, Func<T, bool> filter, Action<T> callBack) where T : class, IEvent
		{
			_subscriptions.Add(typeof(T), new Subscibtion<T>(subscriber, filter, callBack));
		}

		public void Release(IEventSubscriber subscriber)
		{
			foreach (var pair in _subscriptions)
				pair.Value.RemoveAll(s => ReferenceEquals(s.EventSubscriber, subscriber));

			// Empty keys are collected first and removed afterwards, because removing them during
			// the loop above would change the collection being enumerated.
			List<Type> emptyTypes = _subscriptions.Where(p => !p.Value.Any()).Select(p => p.Key).ToList();
			emptyTypes.ForEach(t => _subscriptions.Remove(t));
		}

		public void Reset()
		{
		}
	}
}
