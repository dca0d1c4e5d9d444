/*
 * Resolves the Facebook ad campaigns manager from the service container and calls its Initialize,
 * so that manager must be registered before this task runs.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Statistic.FacebookAdCampaigns;

namespace Rambo.Initialization.Tasks
{
    public class InitFacebookAdCampaignManagerTask : LoadingNode
    {
        private readonly IServiceContainer _container;

        public InitFacebookAdCampaignManagerTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "IFEM"; }
        }

        protected override void OnExecute()
        {
            var adManagers = _container.Use<IFacebookAdCampaignsManager>();

            adManagers.Initialize();
        }
    }
}
