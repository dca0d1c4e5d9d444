using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Gui.Controllers.BattleReports
{
	/// <summary>
	/// The slide-out list of the player's battle reports, newest first. Selecting a row opens its
	/// info popup; a tap outside the panel and its popup closes the panel through the owner's
	/// callback.
	/// </summary>
	public class BattleReportsPanel : MonoBehaviour
	{
		[SerializeField] private BattleReportCell _cellPrefab;
		[SerializeField] private RectTransform _cellsContainer;
		[SerializeField] private RectTransform _infoContainer;
		[SerializeField] private GameObject _emptyLabel;

		private IGuiManager _guiManager;
		private ISharedLogic _logic;
		private IDataCenter _dataCenter;
		private Action _close;
		private TouchOutsideHandler _touchOutsideHandler;

		private readonly List<BattleReportCell> _cells = new List<BattleReportCell>();
		private BattleReportCell _selectedCell;
		private BattleReportInfoBase _info;

		/// <summary>
		/// The touch handler lives on the owner's object (the screen), so the popups opened from
		/// this panel share it with the panel.
		/// </summary>
		public void Init(IGuiManager guiManager, ISharedLogic logic, IDataCenter dataCenter, GameObject owner, Action close)
		{
			_guiManager = guiManager;
			_logic = logic;
			_dataCenter = dataCenter;
			_close = close;

			_touchOutsideHandler = owner.GetComponent<TouchOutsideHandler>();
			if (_touchOutsideHandler == null)
				_touchOutsideHandler = owner.AddComponent<TouchOutsideHandler>();
			_touchOutsideHandler.AddHost(gameObject);
			_touchOutsideHandler.OnPointerOutsideClick += OnPointerOutside;

			var reports = _logic.Data.self.battleReports.Values.OrderByDescending(r => r.time).ToList();
			foreach (var report in reports)
			{
				var cell = _cellPrefab.gameObject.InstantiateInParent<BattleReportCell>(_cellsContainer, false);
				cell.Init(report, _logic, OnCellClick);
				_cells.Add(cell);
			}

			_emptyLabel.SetActive(reports.Count == 0);
		}

		/// <summary>
		/// Closes the open popup and clears the selected row; the panel itself stays.
		/// </summary>
		public void Unselect()
		{
			if (_selectedCell != null)
			{
				_selectedCell.SetSelected(false);
				_selectedCell = null;
			}

			if (_info != null)
			{
				Destroy(_info.gameObject);
				_info = null;
			}
		}

		private void OnCellClick(BattleReportCell cell)
		{
			// A second tap on the selected row closes its popup.
			bool reselect = cell == _selectedCell;
			Unselect();
			if (reselect)
				return;

			_selectedCell = cell;
			cell.SetSelected(true);

			var prefab = Resources.Load<GameObject>(cell.EventType.ReportInfoPrefab);
			_info = prefab.InstantiateInParent<BattleReportInfoBase>(_infoContainer, false);
			_info.Init(_guiManager, cell.BattleReport, _logic, _dataCenter, _touchOutsideHandler, BattleReportCell.CreateInfoMode.PointAtPanel);
			_info.FitToScreen();
		}

		private void OnPointerOutside(GameObject target)
		{
			if (_close != null)
				_close();
		}

		private void OnDestroy()
		{
			if (_touchOutsideHandler != null)
			{
				_touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
				_touchOutsideHandler.RemoveHost(gameObject);
			}
		}
	}
}
