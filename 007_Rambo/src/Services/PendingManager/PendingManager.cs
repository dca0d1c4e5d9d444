/*
 * Maps each PendingEvent to one handler, keyed by the enum value's name. Await hands an action to
 * the container under that key. The container and both handlers are created in OnContainerSet, so
 * Await and Reset need that call to have happened first.
 */
namespace Rambo.Services.PendingManager
{
    using System;
    using Elravan.Common;
    using Rambo.Common;
    using Rambo.SharedLogic;

    public class PendingManager : ServiceBase, IPendingManager
    {
        private HandlersContainer<Action> _handlersContainer;

        private void RegisterHandler<T>(PendingEvent pendingEvent) where T : PendingHandler, new()
        {
            _handlersContainer.Register<T>(pendingEvent.ToString());
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            _handlersContainer = new HandlersContainer<Action>(this);
            
            RegisterHandler<IdlePendingHandler>(PendingEvent.Idle);
            RegisterHandler<LocationIdlePendingHandler>(PendingEvent.LocationIdle);
        }

        public void Await(PendingEvent pendingEvent, Action action)
        {
            _handlersContainer.Handle(pendingEvent.ToString(), action);
        }

        public void Reset()
        {
            _handlersContainer.RemoveAll();
        }
    }
}
