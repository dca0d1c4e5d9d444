/*
 * Resolves the player info manager from the service container and calls its Init; the manager must
 * be registered before this task executes.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Social;

namespace Rambo.Initialization.Tasks
{
    public class InitPlayerInfoTask : LoadingNode
    {
        private IServiceContainer _container;

        public InitPlayerInfoTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "IPI"; }
        }

        protected override void OnExecute()
        {
            _container.Use<IPlayerInfoManager>().Init();
        }
    }
}
