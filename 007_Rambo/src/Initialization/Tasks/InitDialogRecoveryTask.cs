/*
 * Resolves the dialog recovery service from the service container and initializes it; the service
 * must be registered in the container before this task executes.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Services.DialogRecovery;

namespace Rambo.Initialization.Tasks
{
    public class InitDialogRecoveryTask : LoadingNode
    {
        private readonly IServiceContainer _container;

        public InitDialogRecoveryTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "IDR"; }
        }

        protected override void OnExecute()
        {
            var dialogRecoveryService = _container.Use<IDialogRecoveryService>();
            dialogRecoveryService.Initialize();
        }
    }
}
