/*
 * Resolves the subscription promotion service from the service container and calls its Initialize;
 * that service must be registered in the container before this task runs.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Services;

namespace Rambo.Initialization.Tasks
{
    public class InitializeSubscriptionPromotionServiceTask : LoadingNode
    {
        private readonly IServiceContainer _container;

        public InitializeSubscriptionPromotionServiceTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "ISPS"; }
        }

        protected override void OnExecute()
        {
            var promotionService = _container.Use<ISubscriptionPromotionService>();
            promotionService.Initialize();
        }
    }
}
