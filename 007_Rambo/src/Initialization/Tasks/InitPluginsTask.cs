/*
 * Creates the native dialog manager and captures the device info provider and payment manager from
 * the service container, exposing all three as properties for later tasks. InitNetworkTask,
 * InitStatisticsTask and InitDebugChartsTask read DeviceInfo, so they depend on this task having
 * executed.
 */
using Elravan.Common;
using Elravan.Log;
using Elravan.Native.Dialogs;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Tasks
{
    public class InitPluginsTask : LoadingNode
    {
        private IServiceContainer _container;

        public InitPluginsTask(IServiceContainer container)
        {
            _container = container;
        }
        public override string ErrorCode
        {
            get { return "IPT"; }
        }
        /// <summary>
        /// All three properties stay null until OnExecute has run.
        /// </summary>
        public INativeDialogManager NativeDialogs { get; private set; }
        public IDeviceInfoProvider DeviceInfo { get; private set; }
        public IPaymentManager PaymentManager { get; private set; }

        protected override void OnExecute()
        {
            NativeDialogs = NativeDialogManagerFactory.Create();
            DeviceInfo = _container.Use<IDeviceInfoProvider>();
            PaymentManager = _container.Use<IPaymentManager>();

            Tracer.Log("InitPluginsTask complete. NetworkType = " + DeviceInfo.GetNetworkType(), TagType.Platform);
        }
    }
}
