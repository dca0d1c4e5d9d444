using System.Collections.Generic;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// A cell held by an enemy: its base can be previewed and attacked, and once the change period
	/// since the enemy came has passed, another enemy can be asked for.
	/// </summary>
	public abstract class EnemyView : GlobalMapItemView
	{
		protected bool _canChangeEnemy;

		private ITickEvent _changeEnemyTick;

		/// <summary>
		/// The map of the enemy base that a preview or a battle loads.
		/// </summary>
		protected abstract string EnemyMapId { get; }

		/// <summary>
		/// Whether the cell has the map EnemyMapId gives: a won NPC cell has none until its NPC comes back.
		/// </summary>
		protected virtual bool HasEnemyMap => !string.IsNullOrEmpty(_model.NpcMapId);

		protected virtual double ChangePeriod
		{
			get { return DataCenter.Defs.commonVariables.changeEnemyPeriod; }
		}

		public override void Init(ISharedLogic logic, GlobalMapItem model, IDataCenter dataCenter, IGuiManager guiManager, ITickScheduler tickScheduler)
		{
			base.Init(logic, model, dataCenter, guiManager, tickScheduler);

			_model.PlayerIdChanged += OnEnemyChanged;
			UpdateCanChangeEnemy();
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			if (HasEnemyMap)
			{
				buttons.Add(CanvasButtonType.PreviewBase, Preview);
				buttons.Add(CanvasButtonType.StartBattle, StartBattle);
			}

			if (_canChangeEnemy)
				buttons.Add(CanvasButtonType.ChangeEnemy, ChangeEnemy);
		}

		protected void StartBattle()
		{
			GameStateManager.StartCellBattle(_model.CellId, EnemyMapId);
		}

		protected void Preview()
		{
			GameStateManager.MapCellPreview(_model.CellId, EnemyMapId);
		}

		/// <summary>
		/// The button goes at once, so it cannot be pressed twice while the rules find the new
		/// enemy.
		/// </summary>
		protected void ChangeEnemy()
		{
			_canChangeEnemy = false;
			InitMenuButtons();
			_model.ChangeEnemy();
		}

		private void OnEnemyChanged(string cellId, string playerId)
		{
			UpdateCanChangeEnemy();
		}

		/// <summary>
		/// The change counts from the cell's time, as the rules check it; until then a tick waits
		/// for the moment and brings the button back.
		/// </summary>
		private void UpdateCanChangeEnemy()
		{
			DisposeChangeEnemyTick();

			var allowedAt = _model.Time.GetValueOrDefault() + ChangePeriod;
			_canChangeEnemy = _logic.TimeProvider.GetTime() >= allowedAt;
			if (!_canChangeEnemy)
			{
				_changeEnemyTick = _logic.GlobalTicks.AddAt(allowedAt, OnChangeEnemyAllowed);
			}

			InitMenuButtons();
		}

		private void OnChangeEnemyAllowed()
		{
			DisposeChangeEnemyTick();
			_canChangeEnemy = true;
			InitMenuButtons();
		}

		private void DisposeChangeEnemyTick()
		{
			if (_changeEnemyTick != null)
			{
				_changeEnemyTick.Dispose();
				_changeEnemyTick = null;
			}
		}

		protected override void OnDispose()
		{
			DisposeChangeEnemyTick();
			// _model can be null if the view was disposed before Init assigned it.
			if (_model != null)
			{
				_model.PlayerIdChanged -= OnEnemyChanged;
			}
			base.OnDispose();
		}
	}
}
