/*
 * Prepares the web request layer from config, then resets the uncaught exception manager's pause
 * flag before attempting to log a crash report. Execution fails with a LoadingNodeFailedException
 * when the plugins task reports no network connection; a null plugins task skips that check.
 */
using Elravan.Common;
using Elravan.Log;
using UnityEngine;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Utils;
using Elravan.Network.WebRequestBridge;

namespace Rambo.Initialization.Tasks
{
    public class InitNetworkTask : LoadingNode
    {
        private readonly InitPluginsTask _initPluginsTask;

        public InitNetworkTask(InitPluginsTask initPluginsTask)
        {
            _initPluginsTask = initPluginsTask;
        }

        public override string ErrorCode
        {
            get { return "INT"; }
        }
        protected override void OnExecute()
        {
            if (_initPluginsTask != null && !_initPluginsTask.DeviceInfo.IsNetworkConnected())
            {
                throw new LoadingNodeFailedException(this, "Connection failure");
            }

            WebRequestFactory.Init(Config.Instance.NetworkLoaderType, new CacheProvider(),
                GameStateManager.OnLogCallback);

            if (!string.IsNullOrEmpty(Config.Instance.ProxyUrl))
            {
                WebRequestFactory.ProxiUrl = Config.Instance.ProxyUrl;
            }

            // The proxy is switched on whether or not a proxy URL was configured above.
            WebRequestFactory.UseProxy = true;

            // Timeouts are overridden only with positive values; zero or less leaves the factory's
            // own settings in place.
            if (Config.Instance.RequestTimeout > 0)
            {
                WebRequestFactory.RequestTimeout = Config.Instance.RequestTimeout;
            }
            
            if (Config.Instance.BundleRequestTimeout > 0)
            {
                WebRequestFactory.BundleRequestTimeout = Config.Instance.BundleRequestTimeout;
            }

            // The flag's previous value is copied before it is cleared, so it stays readable
            // through PausedBeforeExitCached.
            UncaughtExceptionManager.PausedBeforeExitCached = UncaughtExceptionManager.PausedBeforeExit;
            UncaughtExceptionManager.PausedBeforeExit = false;

            UncaughtExceptionManager.TryLogCrashReport();
        }
    }
}
