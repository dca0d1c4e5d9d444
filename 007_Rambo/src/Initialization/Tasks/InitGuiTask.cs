/*
 * Builds the GUI layer from the results of the data, logic, payment, player-info and auth tasks.
 * It creates the GUI factory over the shared resource storage, gives the GuiManager those tasks'
 * results, and initializes the dynamic canvas with the data center. All of this runs synchronously
 * inside Start, which then raises Complete.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Canvases;

namespace Rambo.Initialization.Tasks
{
	public class InitGuiTask : ILoadingTask
	{
        #region Constructors

		public InitGuiTask(GuiManager guiManager, InitDataCenterTask dataTask, InitSharedLogicTask logicTask, InitPaymentsTask paymentsTask, InitPlayerInfoTask playerInfoTask, AuthTaskAsync authTask)
		{
			GuiManager = guiManager;
            _dataTask = dataTask;
            _logicTask = logicTask;
            _paymentsTask = paymentsTask;
            _playerInfoTask = playerInfoTask;
            _authTask = authTask;
		}

		#endregion

		#region Properties
        #region ILoadingTask Members

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		
		public int Priority { get; private set; }

		public int Weight
		{
			get { return 0; }
		}
		
		public float Progress
		{
			get { return -1.0f; }
		}
		
		public string LoadingText
		{
			get{ return null; }
		}
		
		public string ErrorMsg { get; private set; }
        public string ErrorCode
        {
            get { return "IGT"; }
        }

		#endregion

		public GuiManager GuiManager { get; private set; }

		#endregion

		#region Methods

		#region ILoadingTask Members

		public void Start()
		{
            GuiManager.Init(new GuiFactory(ResourceStorage.Instance, new GuiMap()));
		    // Each argument is read from another task at this point, so those tasks must have
		    // completed before Start runs. Nothing here raises Error, so an exception from any of
		    // these calls leaves Start before Complete is raised.
		    GuiManager.SetEnvironment(_dataTask.DataCenter, _logicTask.Logic, _paymentsTask.PaymentManager, _playerInfoTask.PlayerInfoManager, _authTask.AuthManager);

            DynamicCanvas.Instance.Init(_dataTask.DataCenter);

		    if (Complete != null)
				Complete(this);
		}

		public void Stop()
		{
		}

		#endregion

		#endregion

        private readonly InitSharedLogicTask _logicTask;
        private readonly InitDataCenterTask _dataTask;
        private readonly InitPaymentsTask _paymentsTask;
        private readonly InitPlayerInfoTask _playerInfoTask;
        private readonly AuthTaskAsync _authTask;
	}
}
