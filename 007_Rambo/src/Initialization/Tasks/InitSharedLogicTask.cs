/*
 * Initializes the shared logic from the service container with the processing queue, then
 * initializes the batch and server command error handling services. InitDefinitionsTask and
 * InitWorldTaskAsync reach the shared logic through the Logic property.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Models.ErrorHandlers;
using Rambo.SharedLogic;

namespace Rambo.Initialization.Tasks
{

    public class InitSharedLogicTask : LoadingNode
    {
        private readonly IProcessingProvider _processingQueueProvider;
        private readonly IServiceContainer _container;

        public InitSharedLogicTask(IProcessingProvider processingQueueProvider, IServiceContainer container)
        {
            _processingQueueProvider = processingQueueProvider;
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "ISL"; }
        }

        public ISharedLogic Logic
        {
            get
            {
                // No instance is cached here, so each read returns whatever the container
                // currently gives for ISharedLogic.
                return _container.Use<ISharedLogic>();
            }
        }

        protected override void OnExecute()
        {
            Logic.Init(_processingQueueProvider.ProcessingQueue);

            // The error handling services listen to the logic from here on, before the first
            // request of the world goes out.
            _container.Use<IBatchErrorHandlingService>().Init();
            _container.Use<IServerCommandErrorHandlingService>().Init();
        }
    }
}
