/*
 * Queues the ids of NPC chain rewards raised by the model and opens an end dialog for each one
 * when the game state, the tutorial and presentation mode allow it. If the game state blocks the
 * dialog, it waits for GameStateChanged. After that it may also wait for the tutorial's
 * TutorStageDone or for presentation mode to end, and then shows every queued id at once. Score
 * changes reset the top timeout for that slot.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Social;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class NpcChainsMediator
	{
		private readonly IDataCenter _dataCenter;
		private readonly IGuiManager _guiManager;
		private readonly IPlayerInfoManager _playerInfoManager;

		/// <summary>
		/// Ids are removed only when dialogs open, so rewards that arrive while showing is blocked
		/// pile up here and are shown together later.
		/// </summary>
		private readonly List<int> _pendingRewards = new List<int>();
		private bool _presentationHandlerAdded;

		public NpcChainsMediator(NpcChainsModel model, IGuiManager guiManager, IDataCenter dataCenter,
		                         IPlayerInfoManager playerInfoManager)
		{
			_dataCenter = dataCenter;
			_guiManager = guiManager;
			_playerInfoManager = playerInfoManager;

			model.NpcChainRewardAdded += OnNpcChainRewardAdded;
			model.ScorePointsChanged += OnNpcChainScoreChanged;
		}

		private void OnNpcChainScoreChanged(string slotId, int points)
		{
			_playerInfoManager.ResetNpcChainTopTimeout(slotId);
		}

		private bool CanShowEndDialog()
		{
			var gameState = GameStateManager.GameState;

			return GameStateTools.CanShowPendingMessages(gameState) && !GameStateTools.IsNpcChainGlobalMap(gameState);
		}

		private void OnNpcChainRewardAdded(int id, NpcChainEventReward reward)
		{
			_pendingRewards.Add(id);

			if (!CanShowEndDialog())
			{
				// Removing the handler before adding it keeps one subscription, however many
				// rewards arrive while blocked.
				GameStateManager.GameStateChanged -= OnGameStateChanged;
				GameStateManager.GameStateChanged += OnGameStateChanged;
				return;
			}

			ShowNpcChainEndDialog();
		}

		private void ShowNpcChainEndDialog()
		{
			// The dialog waits for the tutorial only when no window is open. If windows are open,
			// it goes on to the presentation check.
			if (_dataCenter.Tutorial.IsTutorActive && !_guiManager.HasOpenWindows())
			{
				_dataCenter.Tutorial.TutorStageDone -= ShowNpcChainEndDialog;
				_dataCenter.Tutorial.TutorStageDone += ShowNpcChainEndDialog;
			}
			else
			{
				_dataCenter.Tutorial.TutorStageDone -= ShowNpcChainEndDialog;
				if (_guiManager.IsPresentation)
				{
					if (!_presentationHandlerAdded)
					{
						_presentationHandlerAdded = true;
						// This handler is added once for the mediator's life. It runs on every
						// mode change but shows the dialogs only once presentation mode is off.
						_guiManager.PresentationModeChanged += _ =>
						{
							if (!_guiManager.IsPresentation)
								DoShowNpcChainEndDialog();
						};
					}
				}
				else
					DoShowNpcChainEndDialog();
			}
		}

		private void DoShowNpcChainEndDialog()
		{
			// The loop works on a copy, and the shared list is cleared before any dialog opens.
			var pendingRewards = new List<int>(_pendingRewards);
			_pendingRewards.Clear();

			foreach (int id in pendingRewards)
				_guiManager.ShowDialog<NpcChainEndDialog>().Init(id);
		}

		private void OnGameStateChanged(GameState gameState)
		{
			if (!CanShowEndDialog())
				return;

			ShowNpcChainEndDialog();
		}
	}
}
