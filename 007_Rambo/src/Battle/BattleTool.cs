/*
 * Routes screen clicks to the currently selected battle action and connects the static action
 * layer to command recording and to public events. Switch builds a new action, Click runs on it
 * unless actions are locked, and every result callback raises ActionExecuted and bumps a per-name
 * usage count. Dispose tears down the shared action state.
 */
using System;
using System.Collections.Generic;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using evtedor.battle;

namespace Rambo.Battle {
	public class BattleTool : IClickEventListener, IDisposable {
		private BattleAction _currentTool;
		/// <summary>
		/// While true, clicks are dropped; Switch still changes the selection.
		/// </summary>
		public bool LockBattleActions {
			get;
			set;
		}

		public event Action<string, object[]> ActionSelected;
		public event Action<BattleAction, BattleActionClickResult, int> ActionExecuted;

		readonly evtedor.battle.State _battleLogicState;

		private ISharedLogic _logic;

		private Dictionary<string, int> _usedActions = new Dictionary<string, int>();


		/// <summary>
		/// Because BattleAction's state is static, a second BattleTool replaces the first one's
		/// wiring. Recording is wired only when logic is non-null.
		/// </summary>
		public BattleTool(ISharedLogic logic, evtedor.battle.State battleLogicState) {
			_logic = logic;
			BattleAction.Initialize(battleLogicState, logic != null ? RecordBattleAction : (BattleAction.OnBattleAction)null, CallExecuted);
			_currentTool = null;
		}

		/// <summary>
		/// Records only while the player data has a current battle.
		/// </summary>
		private void RecordBattleAction(string name, double x, double y, int arg, int time) {
			if (_logic.Data.self.currentBattle != null) {
				_logic.Commands.RecordBattleAction(name, x, y, arg, time);
			}
		}

		public int GetActionUseCount(string action) {
			return _usedActions.ContainsKey(action) ? _usedActions[action] : 0;
		}

		/// <summary>
		/// Builds a new action on every call, discarding the previous one's args and coords. Args
		/// are forwarded only when non-empty.
		/// </summary>
		public void Switch(string actionName, params object[] args) {
			_currentTool = BattleAction.Create(actionName);
			if (args != null && args.Length > 0) {
				_currentTool.SetArgs(args);
			}

			if (ActionSelected != null) {
				ActionSelected(actionName, args);
			}
		}
		

		public void Release() {
			_currentTool = null;
		}

		public void OnClick(UnityEngine.Vector2 coords) {
			if (LockBattleActions) {
				return;
			}

			if (_currentTool != null) {
				_currentTool.Click(coords);
			}			
		}

		/// <summary>
		/// Clears the shared action state, both events and the counts, but leaves _currentTool set.
		/// </summary>
		public void Dispose() {
			BattleAction.Dispose();
			ActionExecuted = null;
			ActionSelected = null;
			_usedActions.Clear();
		}

		/// <summary>
		/// Counts each callback by action name whatever the result, so a deploy over three squad
		/// ids adds three. The event is raised before the count is updated.
		/// </summary>
		private void CallExecuted(BattleAction type, BattleActionClickResult result, int arg) {
			if (ActionExecuted != null) {
				ActionExecuted(type, result, arg);
			}
			if (_usedActions.ContainsKey(type.Name)) {
				_usedActions[type.Name]++;
			} else {
				_usedActions.Add(type.Name, 1);
			}
		}
	}
}
