/*
 * Loading step that, when executed, takes the scientific revenue service from the service
 * container and starts its session; it reports "ISRT" as its error code.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class InitScientificRevenueTask : LoadingNode
    {
        private IServiceContainer _container;

        public InitScientificRevenueTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "ISRT"; }
        }

        protected override void OnExecute()
        {
            _container.Use<IScientificRevenueService>().StartSession();
        }
    }
}
