/*
 * A loading step that gives the data center preview settings for a duel club map and then switches
 * the shared logic to that map. The constructor copies the map id and builds read-only preview
 * parameters from the map's location and the given modifier ids. Start passes the parameters to
 * the data center, starts the switch and waits. Whichever of the switch's Complete or Error fires
 * first detaches both handlers and is passed on as this task's Complete or Error.
 */
using System;
using System.Collections.Generic;
using Elravan.Server;
using Rambo.Initialization;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Models;
using lanvetor.rambo.gameData;

namespace Rambo.Common.Tasks
{
	/// <summary>
	/// Loading step of a duel club base preview: the base's map is shown read-only in its location
	/// with the stage's battle modifiers on it.
	/// </summary>
	public class SwitchToDuelClubMapPreview : ILoadingTask
	{
		readonly IDataCenter _dataCenter;
		readonly ISharedLogic _logic;

		readonly string _mapId;

		readonly IMapPreviewParameters _mapParameters;

		IProcessingTask _switch;

		public SwitchToDuelClubMapPreview(IDataCenter dataCenter, ISharedLogic logic, DuelClubMapData mapData, List<string> modifierIds)
		{
			_dataCenter = dataCenter;
			_logic = logic;
			_mapId = mapData.mapId;
			_mapParameters = new MapPreviewParameters
			{
				LocationId = mapData.location,
				ReadOnlyMode = true,
				BattleModifierIds = modifierIds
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

			_switch = _logic.Switch(_mapId, false);
			_switch.Complete += OnSwitchComplete;
			_switch.Error += OnSwitchError;
		}

		public void Stop()
		{
			// Calling Stop before Start, or calling it a second time, does nothing.
			if(_switch == null)
				return;

			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;
			_switch.Stop();
			_switch = null;
		}

		void OnSwitchComplete(IProcessingTask task)
		{
			// Both handlers come off together, so the task reports only once even if the switch
			// later raises the other event.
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
