/*
 * Fills the info panel for a report whose revenge succeeded, showing the aggressor's level, rating
 * and name. Init throws on any report without the revenge flag set, so the panel is never shown
 * for an unrevenged report.
 */
using System;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.BattleReports
{
	public sealed class BattleReportInfoRevenged : BattleReportInfoBase
	{
		[SerializeField] private GameObject _arrowLeft;
		[SerializeField] private GameObject _arrowDown;
		[SerializeField] private Text _enemyLevel;
		[SerializeField] private Text _enemyRating;
		[SerializeField] private Text _enemyName;


		public override void Init(IGuiManager guiManager, lanvetor.rambo.battleReport.BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
		{
			// The caller's mode is dropped and PointAtPanel is passed to the base instead.
			base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, BattleReportCell.CreateInfoMode.PointAtPanel);

			// A null flag counts as false, so it also throws.
			if (!_battleReport.successfullRevenge.GetValueOrDefault())
				throw new Exception($"Revenge report must only be created when ({nameof(lanvetor.rambo.battleReport.BattleReport.successfullRevenge)} == true)");

			if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
			{
				_arrowDown.SetActive(true);
			}
			else
			{
				_arrowLeft.SetActive(true);
			}

			_enemyLevel.text = _battleReport.aggressorLevel.ToString();
			_enemyRating.text = _battleReport.aggressorRating.ToString();
			_enemyName.text = _battleReport.aggressorName;
		}

		protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
		{
			// With isNpc false, isRevenge makes BattleReportPosting choose the revenge reason, the
			// revenge description and the default_attack image.
			isNpc = false;
			isAttack = true;
			isRevenge = true;
			isMine = false;
		}
	}
}
