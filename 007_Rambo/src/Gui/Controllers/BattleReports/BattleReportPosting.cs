/*
 * Prepares sharing a battle report as a Facebook Open Graph replay story. The constructor stores
 * the role flags, creates a story data provider for the report and computes ExplicitData once.
 * TryPost opens a share dialog whose callback, ShareReplay, uses the same flags to choose a story
 * description and an image key. It then posts the replay with the player's message.
 */
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Services.ServerAdapter;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using UnityEngine;

namespace Rambo.Gui.Controllers.BattleReports
{
	public class BattleReportPosting
	{
		private readonly ISharedLogic _sharedLogic;
		private readonly lanvetor.rambo.battleReport.BattleReport _battleReport;
		private readonly ReplayStoryDataProvider _storyDataProvider;
		private readonly bool _isNpc;
		private readonly bool _isRevenge;
		private readonly bool _isMine;

		public readonly FacebookOpenGraph.ExplicitData ExplicitData;


		public BattleReportPosting(ISharedLogic sharedLogic, lanvetor.rambo.battleReport.BattleReport battleReport, bool isNpc, bool isAttack, bool isRevenge, bool isMine)
		{
			_battleReport = battleReport;
			_sharedLogic = sharedLogic;
			_isMine = isMine;

			_isNpc = isNpc;
			_isRevenge = isRevenge;
			_storyDataProvider = new ReplayStoryDataProvider(_sharedLogic, null, _battleReport);
			// Built last because it reads _isNpc, _isRevenge and _isMine, which must already be
			// assigned.
			ExplicitData = CreateExplicitEventData();
		}

		private FacebookOpenGraph.ExplicitData CreateExplicitEventData()
		{
			FacebookOpenGraph.ExplicitData.BattleReasonType reason;
			// Flags are checked in the order npc, revenge, mine, then player. For example, isNpc
			// and isRevenge both true yields npc.
			if (_isNpc)
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.npc;
			else if (_isRevenge)
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.revenge;
			else if (_isMine)
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.mine;
			else
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.player;

			return new FacebookOpenGraph.ExplicitData
			{
				UI = FacebookOpenGraph.ExplicitData.UIType.battle_report,
				Reason = reason.ToString()
			};
		}

		/// <summary>
		/// Opens the share dialog, whose share posts the report's replay with the player's message.
		/// </summary>
		public void TryPost(IGuiManager guiManager)
		{
			guiManager.ShowDialog<ShareDialog>().Init(ShareReplay);
		}

		private void ShareReplay(string userMessage)
		{
			ReplayStoryData desc;
			bool isDefence = false;

			// Uses the same priority as the reason. Mine and player reports both count as defence,
			// and the player description is requested with false.
			if (_isNpc)
			{
				desc = _storyDataProvider.GenerateNpcDesc();
			}
			else if (_isRevenge)
			{
				desc = _storyDataProvider.GenerateRevengeDesc();
			}
			else
			{
				isDefence = true;
				desc = _isMine ? _storyDataProvider.GenerateMineDesc() : _storyDataProvider.GeneratePlayerDesc(false);
			}

			// Traced: npc gives default_npc_attack, revenge (not defence) gives default_attack,
			// and mine or player give default_defence.
			string linkFBImageID = _isNpc ? "default_npc_attack" : isDefence ? "default_defence" : "default_attack";
			
			// The poster name comes from the shared logic's own player data, and ExplicitData is
			// the instance built in the constructor.
			FacebookOpenGraph.PostReplayStory(desc.ActionName, desc.ObjectName, desc.Title, desc.Description, desc.Icon, linkFBImageID, _battleReport.battleId, _sharedLogic.Data.self.player.name, ExplicitData, userMessage);
		}
	}
}
