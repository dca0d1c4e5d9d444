/*
 * Base for error handlers that holds the service container, which stays null until SetContainer,
 * and can pass the same container on to another dependent. OnContainerSet is empty and not
 * virtual.
 */
using Elravan.Common;
using Elravan.Server;

namespace Rambo.Models.ErrorHandlers
{
    public abstract class ProcessingErrorHandler: IContainerDependent
    {
        protected IServiceContainer Container;

        public abstract void Handle(IProcessingTask task);

        public void SetContainer(IServiceContainer container)
        {
            Container = container;
            OnContainerSet();
        }

        public void OnContainerSet()
        {
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(Container);
        }
    }
}
