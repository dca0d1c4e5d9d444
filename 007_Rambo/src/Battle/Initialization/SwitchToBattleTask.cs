/*
 * Loading task that switches into battle mode, then runs the start-battle commands and sends them
 * as one batch. After that it decodes the current battle's defs and initial state and exposes them
 * as battle data. A failure of the switch, or any command failure reported while the command queue
 * runs, is raised as this task's Error. Stop detaches every handler and stops a switch still in
 * progress.
 */
using System;
using Elravan.Common;
using Elravan.Server;
using Rambo.Battle;
using Rambo.Common;
using Rambo.Initialization;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Battle.Initialization
{
	public class SwitchToBattleTask : ILoadingTask, IBattleDataProvider
	{
		private readonly ISharedLogic _logic;
		private readonly IBattleHelper _battleHelper;

		private IProcessingTask _switch;

		public SwitchToBattleTask(ISharedLogic logic, IBattleHelper battleHelper)
		{
			_logic = logic;
			_battleHelper = battleHelper;
		}

		#region ILoadingTask implementation

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }

		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }

		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "STB"; } }

		#endregion

		#region IBattleDataProvider implementation

		public evtedor.battle.Defs Defs { get; private set; }
		public evtedor.battle.InitState InitState { get; private set; }

		#endregion

		public void Start()
		{
			// Stop relies on _switch being set here to detach from the switch task and stop it.
			_switch = _battleHelper.SwitchToBattle();
			_switch.Complete += OnSwitchComplete;
			_switch.Error += OnSwitchError;
		}

		public void Stop()
		{
			_logic.CommandFailed -= HandleLogicError;
			if (_switch != null)
			{
				_switch.Complete -= OnSwitchComplete;
				_switch.Error -= OnSwitchError;
				_switch.Stop();
				_switch = null;
			}
		}

		private void OnSwitchComplete(IProcessingTask task)
		{
			// Detached first so the switch task cannot report again once this task moves on.
			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;

			var queue = new TaskQueue<ICommonTask>(1);
			_battleHelper.AddStartBattleTasks(queue);
			// Last step of the queue; the queue advances only when the batch task completes,
			// because callback is called from that task's Complete.
			TaskQueueTools.AddCallbackTask(queue, callback =>
			{
				var batchTask = _logic.SendBatch();
				batchTask.Complete += processingTask => callback();
			});

			// Kept for the whole queue run so that any failed command becomes this task's Error;
			// it is removed on completion or on the first failure.
			_logic.CommandFailed += HandleLogicError;
			queue.Complete += _ =>
			{
				// The current battle's defs and state arrive in haxe's serialized form and are
				// decoded into the typed objects exposed through IBattleDataProvider.
				Defs = (evtedor.battle.Defs)haxe.Unserializer.run(_logic.Data.self.currentBattle.defs);
				InitState = (evtedor.battle.InitState)haxe.Unserializer.run(_logic.Data.self.currentBattle.state);
				_logic.CommandFailed -= HandleLogicError;
				if (Complete != null)
				{
					Complete(this);
				}
			};
			queue.Start();
		}

		private void HandleLogicError(string error)
		{
			_logic.CommandFailed -= HandleLogicError;
			if (Error != null)
			{
				Error(this);
			}
		}

		private void OnSwitchError(IProcessingTask task)
		{
			_switch.Complete -= OnSwitchComplete;
			_switch.Error -= OnSwitchError;

			if (Error != null)
			{
				Error(this);
			}
		}
	}
}
