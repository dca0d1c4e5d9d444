/*
 * Fills the info panel for a battle report against an NPC-held cell. Init shows the lost rating,
 * the attack cost and one of two pointer arrows. Once the report records a successful revenge, the
 * action buttons are swapped for a localized notice. The cost label follows the player's level
 * through a handler subscribed in Init and removed in OnDestroy. Scouting and attacking both
 * resolve the target map id from the report's target cell before calling GameStateManager.
 */
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.BattleReports
{
	public sealed class BattleReportInfoNpc : BattleReportInfoBase
	{
		[SerializeField] private Text _ratingLost;
		[SerializeField] private Text _attackPriceButtonText;
		[SerializeField] private GameObject _previewButton;
		[SerializeField] private GameObject _attackButton;
		[SerializeField] private GameObject _arrowLeft;
		[SerializeField] private GameObject _arrowDown;
		[SerializeField] private Text _takeoverNotice;


		public override void Init(IGuiManager guiManager, BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
		{
			base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

			_ratingLost.text = _battleReport.lostRating.ToString();
			// Called once directly so the cost label is filled before any level change arrives;
			// the level argument is ignored and the cost is read from the player model.
			OnPlayerLevelChanged(_dataCenter.PlayerModel.Level);
			_dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

			if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
			{
				_arrowDown.SetActive(true);
			}
			else
			{
				_arrowLeft.SetActive(true);
			}

			// A null successfullRevenge counts as false, so the buttons stay visible unless the
			// flag is explicitly true.
			if (_battleReport.successfullRevenge.GetValueOrDefault())
			{
				_attackPriceButtonText.gameObject.SetActive(false);
				_previewButton.SetActive(false);
				_attackButton.SetActive(false);
				_takeoverNotice.gameObject.SetActive(true);
				_takeoverNotice.text = "npc_takeovered".Localize();
			}
		}

		private string GetTargetMapId(string cellId)
		{
			GlobalMapCell cell = _sharedLogic.Data.self.globalMap.openCells[cellId];

			// The player map id wins over the NPC one: a cell holding both yields playerMapId, and
			// a cell with neither yields null.
			return cell.playerMapId ?? cell.npcMapId;
		}

		public void OnScouting()
		{
			GameStateManager.MapCellPreview(_battleReport.targetCellId, GetTargetMapId(_battleReport.targetCellId));
		}

		public void OnAttack()
		{
			GameStateManager.StartCellBattle(_battleReport.targetCellId, GetTargetMapId(_battleReport.targetCellId), null);
		}

		protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
		{
			// These flags lead BattleReportPosting to the npc reason, the NPC story description
			// and the default_npc_attack image.
			isNpc = true;
			isAttack = true;
			isRevenge = false;
			isMine = false;
		}

		private void OnPlayerLevelChanged(int level)
		{
			_attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
		}

		protected override void OnDestroy()
		{
			// Unsubscribing stops the player model from calling back into a destroyed panel.
			_dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
			base.OnDestroy();
		}
	}
}
