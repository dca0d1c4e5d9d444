/*
 * Dispatch sends an IEvent. Subscribe registers a callback for event class T, optionally behind a
 * Func<T,bool> filter, and is keyed by subscriber. Release takes that same subscriber.
 */
using System;
using Elravan.Common;

namespace Rambo.Services.ModelServices.Events {
    public interface IEventDispatcher : IModelService, IResettable, IViewService {
        void Dispatch(IEvent evt);
        void Subscribe<T>(IEventSubscriber subscriber, Action<T> callBack) where T : class, IEvent;
        void Subscribe<T>(IEventSubscriber subscriber, Func<T, bool> filter, Action<T> callBack) where T : class, IEvent;
        void Release(IEventSubscriber subscriber);
    }
}
