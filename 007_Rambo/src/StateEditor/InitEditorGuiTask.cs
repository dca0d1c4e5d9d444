/*
 * Loading task that sets up the GUI for the state editor. It reads the DataCenter and Logic that
 * earlier tasks produced, so it must start after both have finished. Start initializes the GUI
 * manager with a factory, sets its environment, initializes the dynamic canvas, and signals
 * Complete synchronously before returning.
 */
using System;
using Elravan.Auth;
using Elravan.Gui;
using Elravan.Payments;
using Elravan.Resources;
using Elravan.Server;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Initialization;
using Rambo.SharedLogic;
using Rambo.Initialization.Tasks;
using Rambo.Social;

namespace Rambo.StateEditor
{
	public class InitEditorGuiTask : ILoadingTask
	{
		private readonly InitSharedLogicTask _logicTask;
		private readonly InitDataCenterTask _dataTask;

		public InitEditorGuiTask(GuiManager guiManager, InitDataCenterTask dataTask, InitSharedLogicTask logicTask)
		{
			GuiManager = guiManager;
			_dataTask = dataTask;
			_logicTask = logicTask;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }

		public GuiManager GuiManager { get; private set; }

		public string ErrorCode { get { return "IEGT"; } }

		public void Start()
		{
			GuiManager.Init(new GuiFactory(ResourceStorage.Instance, new GuiMap()));
			// The last three environment arguments are passed as null here.
			GuiManager.SetEnvironment(_dataTask.DataCenter, _logicTask.Logic, null, null, null);
			DynamicCanvas.Instance.Init(_dataTask.DataCenter);

			if (Complete != null)
				Complete(this);
		}

		public void Stop()
		{
		}
	}
}
