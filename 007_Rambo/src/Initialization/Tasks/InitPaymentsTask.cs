/*
 * Initializes the payment manager and then the payment listener, both resolved from the service
 * container; the two must be registered there before this task runs.
 */
using Elravan.Common;
using Elravan.Payments;
using Rambo.Initialization.Abstract;
using Rambo.Statistic;

namespace Rambo.Initialization.Tasks
{
    public class InitPaymentsTask : LoadingNode
    {
        private readonly IServiceContainer _container;

        public InitPaymentsTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode {get { return "IPA"; }}

        protected override void OnExecute()
        {
            _container.Use<IPaymentManager>().Init();
            _container.Use<IPaymentListener>().Init();
        }
    }
}
