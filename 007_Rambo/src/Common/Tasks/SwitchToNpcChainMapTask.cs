/*
 * Loads the map of an NPC chain cell as one loading task. The constructor looks up the cell's map
 * id and builds chain-specific map parameters from the data center's chain model. Start
 * initializes the map with those parameters and begins a switch flagged as an NPC map. When the
 * switch completes or fails, the result goes straight to Complete or Error, with no follow-up
 * commands. Stop unhooks and stops a pending switch.
 */
using System;
using Elravan.Common;
using Elravan.Server;
using Rambo.GlobalMap;
using Rambo.Initialization;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Models;

namespace Rambo.Common.Tasks
{
	public class SwitchToNpcChainMapTask : ILoadingTask
	{
		readonly IDataCenter _dataCenter;
		readonly ISharedLogic _logic;

		readonly string _mapId;
		readonly DamageSource _damageSource;

		readonly IMapPreviewParameters _mapParameters;

		IProcessingTask _switch;

		public SwitchToNpcChainMapTask(IDataCenter dataCenter, ISharedLogic logic, int chainMapCellId)
		{
			_dataCenter = dataCenter;
			_logic = logic;

			// The map id is looked up once, here, so a later change to the chain model does not
			// affect this task.
			_mapId = dataCenter.NpcChainsModel.GetChainCellMapId(chainMapCellId);
			
			_mapParameters = new NpcChainMapParameters(_dataCenter.NpcChainsModel, chainMapCellId);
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
			
			// Always passes true, because a chain cell's map is treated as an NPC map.
			_switch = _logic.Switch(_mapId,true);
			_switch.Complete += OnSwitchComplete;
			_switch.Error += OnSwitchError;
		}

		public void Stop()
		{
			if(_switch == null)
				return;

			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;
			// Handlers are detached before stopping, so the stopped switch cannot call back into
			// this task.
			_switch.Stop();
			_switch = null;
		}

		

		void OnSwitchComplete(IProcessingTask task)
		{
			// Unhooked before Complete is raised, so a repeated event from the switch is ignored.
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
