/*
 * Loads a map as one loading task. Start sets up the data center's map with preview parameters
 * built in the constructor, then asks the shared logic to switch to the map, saying whether the
 * target cell is an NPC map. When the switch completes in read-only mode, server commands are
 * queued to run one at a time: they fill in a missing cell or battle report reward and refresh the
 * mine or cell level. The task's Complete fires when that queue finishes, and a switch error fires
 * Error instead. Stop unhooks and stops a switch that is still running.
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
	public class SwitchToMapTask : ILoadingTask
	{
		readonly IDataCenter _dataCenter;
		readonly ISharedLogic _logic;

		readonly string _mapId;
		readonly string _cellId;
		readonly int? _battleReportId;

		readonly bool _readonlyMode;

		/// <summary>
		/// Built once in the constructor and passed unchanged to InitializeMap on every Start.
		/// </summary>
		readonly IMapPreviewParameters _mapParameters;

		IProcessingTask _switch;

		public SwitchToMapTask(IDataCenter dataCenter, ISharedLogic logic, string mapId, string cellId, string locationId = null, 
								int? battleReportId = null, bool readonlyMode = false, DamageSource damageSource = DamageSource.ItemState)
		{
			_dataCenter = dataCenter;
			_logic = logic;
			_readonlyMode = readonlyMode;

			_mapId = mapId;
			_cellId = cellId;
			_battleReportId = battleReportId;
			_mapParameters = new MapPreviewParameters
			{
				LocationId = locationId, 
				ReadOnlyMode = _readonlyMode, 
				DamageSource = damageSource,
				StatModifier = MapItemStatModifier.Default,
                MapCellId = _cellId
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

		/// <summary>
		/// True only when an id is given and that open cell has a non-empty npcMapId; the
		/// dictionary lookup expects the id to be among the player's open cells.
		/// </summary>
		bool IsCellNpc(string cellId)
        {
			if (cellId == null || string.IsNullOrEmpty(_logic.Data.self.globalMap.openCells[cellId].npcMapId))
				return false;
			
			return true;
        }

		public void Start()
		{
			// The data center's map is initialized before the switch starts, so the switch runs
			// against the new map parameters.
			_dataCenter.InitializeMap(_mapParameters);
			
			// The second argument flags an NPC map and is worked out from the cell at Start time,
			// not in the constructor.
			_switch = _logic.Switch(_mapId,IsCellNpc(_cellId));
			_switch.Complete += OnSwitchComplete;
			_switch.Error += OnSwitchError;
		}

		public void Stop()
		{
			if(_switch == null)
				return;

			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;
			// Handlers are removed before Stop, so no event from the stopped switch reaches this
			// task.
			_switch.Stop();
			_switch = null;
		}

		

		void OnSwitchComplete(IProcessingTask task)
		{
			// The switch handlers are unhooked first, so any later event from the same switch
			// cannot run this method again.
			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;

			// Holds at most the follow-up commands added below; outside read-only mode it stays
			// empty and only relays completion.
			var queue = new TaskQueue<ICommonTask>(1, TaskQueueMode.OneByOne);

			if (_readonlyMode)
			{
                if (_cellId != null)
				{
					var cell = _dataCenter.GlobalMapModel.GetOpenCell(_cellId);
					// A reward counts as missing when the reward, its resources list or its
					// consumables are null, or when resources is empty.
					if (cell.Reward == null || cell.Reward.resources == null || cell.Reward.resources.Count == 0 || cell.Reward.consumables == null)
					{
						TaskQueueTools.AddCallbackTask(queue, cb => _logic.Commands.SetCellBattleReward(_cellId, cb));
					}

					// Mines get their mine level refreshed. Other cells are refreshed only when
					// they are owned by a player, meaning PlayerId is non-empty.
					if (cell is MineMapItem)
						TaskQueueTools.AddCallbackTask(queue, cb => _logic.Commands.UpdateMineLevel(_cellId, cb));
					else if(!string.IsNullOrEmpty(cell.PlayerId))
						TaskQueueTools.AddCallbackTask(queue, cb => _logic.Commands.UpdateCellLevel(_cellId, cb));
				}
				else if (_battleReportId.HasValue)
				{
					// Used only when no cell id was given; the report's reward is requested only
					// if none is stored yet.
					if (_logic.Data.self.battleReports[_battleReportId.Value].battleReward == null)
					{
						TaskQueueTools.AddCallbackTask(queue, cb => _logic.Commands.SetBattleReportBattleReward(_battleReportId.Value, cb));
					}
				}
			}

			// Complete is raised from the queue's completion rather than from the switch, so
			// callers see the task finish only after the reward and level commands are done.
			queue.Complete += _ => 
                {
                    if (Complete != null)
                        Complete(this);
                };
			queue.Start();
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
