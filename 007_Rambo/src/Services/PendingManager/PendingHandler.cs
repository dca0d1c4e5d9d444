/*
 * Base for handlers that queue actions in FIFO order and run them once the subclass's IsReady
 * allows. Handle enqueues and tries to drain at once. Subclasses call CheckReady from the
 * subscriptions that OnContainerSet installs through Subscribe, and disposal removes them through
 * Unscribe.
 */
namespace Rambo.Services.PendingManager
{
    using System;
    using System.Collections.Generic;
    using Rambo.Common;
    using Rambo.Services.ModelServices.Events;

    public abstract class PendingHandler : Handler<Action>, IDisposable, IEventSubscriber
    {
        private readonly Queue<Action> _pendingActions = new Queue<Action>();

        /// <summary>
        /// Disposal goes only through the explicit interface, so callers must cast to IDisposable.
        /// Subclasses extend OnDisposed instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            OnDisposed();
        }
        
        protected virtual void OnDisposed()
        {
            Use<IEventDispatcher>().Release(this);
            Unscribe();
        }

        /// <summary>
        /// Drains the queue in one pass while IsReady stays true; an action enqueued by a running action
        /// also runs in this pass if still ready.
        /// </summary>
        protected void CheckReady()
        {
            if (!IsReady)
            {
                return;
            }

            while (IsReady && _pendingActions.Count > 0)
            {
                _pendingActions.Dequeue().Invoke();
            }
        }
        
        /// <summary>
        /// These overloads ignore their arguments, so CheckReady can be attached as a handler to
        /// events that pass parameters.
        /// </summary>
        protected void CheckReady<T>(T arg)
        {
            CheckReady();
        }
        
        protected void CheckReady<T1, T2>(T1 argA, T2 argB)
        {
            CheckReady();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Subscribe();
        }

        public override void Handle(Action action)
        {
            _pendingActions.Enqueue(action);
            CheckReady();
        }

        public abstract bool IsReady { get; }

        protected abstract void Subscribe();

        protected abstract void Unscribe();
    }
}
