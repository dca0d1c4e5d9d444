using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.SharedLogic;

namespace Rambo.Initialization.Tasks
{
    /// <summary>
    /// Stores the player's region in the game state: the country the server saw in the status
    /// request, else the device's country. The command runs only when the region has changed; an
    /// empty one gives the logic's default region.
    /// </summary>
    public class UpdateRegionTask : LoadingNode
    {
        private readonly GetStatusTaskAsync _getStatusTask;
        private readonly InitPluginsTask _initPluginsTask;
        private readonly IServiceContainer _container;

        public UpdateRegionTask(GetStatusTaskAsync getStatusTask, InitPluginsTask initPluginsTask, IServiceContainer container)
        {
            _getStatusTask = getStatusTask;
            _initPluginsTask = initPluginsTask;
            _container = container;
        }

        public override string ErrorCode
        {
            get { return "URT"; }
        }

        protected override void OnExecute()
        {
            var region = _getStatusTask.Region;
            if (string.IsNullOrEmpty(region) && _initPluginsTask.DeviceInfo != null)
            {
                region = _initPluginsTask.DeviceInfo.GetDeviceCountryCode();
            }

            var logic = _container.Use<ISharedLogic>();
            if (string.IsNullOrEmpty(region) || region != logic.Data.self.player.region)
            {
                logic.Commands.SetRegion(region, null);
            }
        }
    }
}
