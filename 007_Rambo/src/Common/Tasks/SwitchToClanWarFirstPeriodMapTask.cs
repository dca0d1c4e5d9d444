using System;
using Elravan.Server;
using Rambo.Initialization;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Models;

namespace Rambo.Common.Tasks
{
	/// <summary>
	/// Loading step of a preview of a base that is not a cell of the global map (a district of the
	/// clan war's first period, a headhunting base): the map is shown read-only in its own
	/// location, with the given stat modifier, and switched to as an NPC map.
	/// </summary>
	public class SwitchToClanWarFirstPeriodMapTask : ILoadingTask
	{
		readonly IDataCenter _dataCenter;
		readonly ISharedLogic _logic;

		readonly string _mapId;

		readonly IMapPreviewParameters _mapParameters;

		IProcessingTask _switch;

		public SwitchToClanWarFirstPeriodMapTask(IDataCenter dataCenter, ISharedLogic logic, string mapId, string locationId,
			MapItemStatModifier statModifier)
		{
			_dataCenter = dataCenter;
			_logic = logic;
			_mapId = mapId;
			_mapParameters = new MapPreviewParameters
			{
				LocationId = locationId,
				ReadOnlyMode = true,
				StatModifier = statModifier
			};
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 1000; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }

		public bool SendLoadingEvent { get; private set; }

		public string ErrorMsg { get; private set; }

		public string ErrorCode { get { return "STM"; } }

		public void Start()
		{
			_dataCenter.InitializeMap(_mapParameters);

			_switch = _logic.Switch(_mapId, true);
			_switch.Complete += OnSwitchComplete;
			_switch.Error += OnSwitchError;
		}

		public void Stop()
		{
			if(_switch == null)
				return;

			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;
			_switch.Stop();
			_switch = null;
		}

		void OnSwitchComplete(IProcessingTask task)
		{
			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;

			if (Complete != null)
				Complete(this);
		}

		void OnSwitchError(IProcessingTask task)
		{
			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;

			if (Error != null)
				Error(this);
		}
	}
}
