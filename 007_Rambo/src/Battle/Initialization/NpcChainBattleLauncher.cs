/*
 * Starts a battle against one cell of the most recently opened NPC chain event by filling in
 * BattleLauncher's hooks. CheckState gates the launch, and AddStartBattleTasks queues the server
 * start command. GetSquads and CreateScreenBattleEntry supply the chain slot's squads and the
 * battle screen header. FillEventData adds chain, stage, score and nightmare details to statistics
 * events, and BattleEnd returns either to the chain map or home.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Statistic.Events;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Battle.Initialization
{
	public class NpcChainBattleLauncher : BattleLauncher
	{
		private readonly int _cellId;
		private readonly string _mapId;
		private readonly bool _resetProgress;

		public NpcChainBattleLauncher(IContainerDependent containerDependent, int cellId, string mapId, bool resetProgress) : base(containerDependent)
		{
			_cellId = cellId;
			_mapId = mapId;
			_resetProgress = resetProgress;
		}

		/// <summary>
		/// Every event-scoped query below reads this, so all of them follow whichever chain was
		/// opened last.
		/// </summary>
		private string EventId { get { return DataCenter.NpcChainsModel.LastOpenedNpcChainEventId; } }
		private bool IsEventStarted { get { return Logic.Queries.NpcChain.IsEventStarted(EventId); } }
		private bool IsNightmareCell { get { return Logic.Queries.NpcChain.IsNightmareCell(EventId, _cellId.ToString()); } }
		protected override bool IsNpc { get { return true; } }
		protected override string MapId { get { return _mapId; } }
		protected override bool IgnoreShield { get { return true; } }
		/// <summary>
		/// Nightmare cells attack for free unless the launch resets progress.
		/// </summary>
		protected override bool IsFreeAttack { get { return IsNightmareCell && !_resetProgress; } }

		private bool AnySquadsReadyForBattle()
		{
			return Logic.Queries.NpcChain.AnySquadsReadyForBattle(EventId);
		}

		private void ShowAbsentNightmareConsumableDialog()
		{
			SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog("absent_nightmare_consumable_dialog_title".Localize(), "absent_nightmare_consumable_dialog_text".Localize(), "goto_button".Localize(), "cancel_button".Localize());
			// Confirming navigates to the craft screen through TransitionService.
			dialog.OnYesCallback += () => TransitionService.GoToCraft();
		}

		protected override bool CheckState()
		{
			// A battle before the event starts is treated as an error and thrown, while the two
			// later checks only show a dialog and return false.
			if (!IsEventStarted)
			{
				throw new Exception("Can't battle before event started.");
			}
			if (!AnySquadsReadyForBattle())
			{
				SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>();
				dialog.InitOkDialog("battle_no_units_dialog_title".Localize(), "npc_chain_battle_no_units_dialog_text".Localize(), "ok_button".Localize(), false);
				return false;
			}
			// Checked after squads, so a player with no ready squads sees the squads dialog first.
			if (IsNightmareCell && DataCenter.NpcChainsModel.IsNightmareConsumableAbsent)
			{
				ShowAbsentNightmareConsumableDialog();
				return false;
			}
			return true;
		}

		protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
		{
			// The cell id goes to the command as a string, together with the reset flag and
			// SpendReal; cb is handed to the command so the queue can continue after it.
			queue.AddCallbackTask(cb => Logic.Commands.StartNpcChainBattle(EventId, _cellId.ToString(), _resetProgress, SpendReal, cb));
		}

		protected override void BattleEnd()
		{
			// If the chain is still in ChainData the player goes back to its global map; otherwise
			// home.
			if (DataCenter.NpcChainsModel.ChainData.ContainsKey(EventId))
			{
				GameStateManager.OpenNpcChainGlobalMap(string.Empty, null);
			}
			else
			{
				GameStateManager.ReturnHome();
			}
		}

		protected override Dictionary<int, SquadModel> GetSquads()
		{
			// Keyed by squad Id; ToDictionary throws if two squads share an Id.
			return DataCenter.NpcChainsModel.GetLastOpenedNpcChainSlotSquadModel().ToDictionary(model => model.Id);
		}

		protected override ScreenBattleEntry CreateScreenBattleEntry()
		{
			var eventDefId = Logic.Data.self.npcChains[EventId].eventDefId;
			var eventName = Logic.Defs.npcChains.events[eventDefId].name;

			NpcBaseDef baseDef = DataCenter.Defs.npcBases[DataCenter.NpcChainsModel.GetChainCellMapId(_cellId)];
			// Retreat is disabled when the event's forbidden actions include "retreat".
			bool retreatUnavailable = Logic.Queries.NpcChain.GetForbiddenActions(EventId).Contains("retreat");
			// _cellId + 1 is passed to the localized name, so cell 0 is shown as 1.
			return new ScreenBattleEntry
			{
				EnemyName = eventName.Localize(_cellId + 1),
				EnemyLevel = baseDef.level,
				RetreatUnavailable = retreatUnavailable
			};
		}

		/// <summary>
		/// Sets evt.Level only for nightmare cells. A loss reports the current nightmare level and
		/// a win reports one less: level 3 gives 3 on a loss and 2 on a win. A win at level 0
		/// leaves Level untouched.
		/// </summary>
		private void FillNightmareEventData(BattleEventBase evt, bool win)
		{
			var eventId = EventId;
			var apiNpcChains = Logic.Queries.NpcChain;
			if (!apiNpcChains.IsNightmareCell(eventId, _cellId.ToString()))
			{
				return;
			}
			var nightmareLevel = apiNpcChains.GetNightmareLevel(eventId, _cellId.ToString());
			if (win && nightmareLevel == 0)
			{
				return;
			}
			evt.Level = nightmareLevel - (win ? 1 : 0);
		}

		/// <summary>
		/// ObjectType and DefenceUserId are set for every event; the rest is filled only when the
		/// last opened event id has started chain data.
		/// </summary>
		protected override void FillEventData(BattleEventBase evt, bool? win)
		{
			var eventId = EventId;
			var apiNpcChains = Logic.Queries.NpcChain;
			evt.ObjectType = "npcChain";
			evt.DefenceUserId = _cellId.ToString();
			ChainEvent startedChain = !string.IsNullOrEmpty(eventId) && DataCenter.NpcChainsModel.ChainData.ContainsKey(eventId)
				? DataCenter.NpcChainsModel.ChainData[eventId]
				: null;
			if (startedChain == null)
			{
				return;
			}
			// BaseLevel comes from the NPC base mapped to this cell in the current stage's chain,
			// and stays unset if that base is not defined.
			var currentStage = apiNpcChains.GetCurrentStage(eventId);
			var cellMapId = Logic.Defs.npcChains.chains[currentStage.chain][_cellId].npc.mapId;
			if (Logic.Defs.npcBases.ContainsKey(cellMapId))
			{
				evt.BaseLevel = Logic.Defs.npcBases[cellMapId].level;
			}
			var chainStage = apiNpcChains.GetCurrentStage(startedChain.eventDefId);
			evt.DefId = chainStage.chain;
			evt.Difficulty = startedChain.difficulty;
			evt.Stage = apiNpcChains.GetCurrentStageIndex(startedChain.eventDefId).ToString();
			// QuestId joins the chain set id (or "none"), the stat event type and the event def id
			// with underscores.
			evt.QuestId = String.Format("{0}_{1}_{2}", Logic.Defs.npcChains.events[startedChain.eventDefId].chainsSetId ?? "none", DataCenter.NpcChainsModel.GetEvenTypeForStat(startedChain.eventDefId), startedChain.eventDefId);

			evt.UserScore = Logic.Data.self.npcChainScores[eventId].points;
			evt.WinsCount = DataCenter.NpcChainsModel.GetActiveStreak(eventId);
			evt.uniqueClanHHId = DataCenter.NpcChainsModel.CreateGroupIdentifier(eventId);
			// A null win becomes false through GetValueOrDefault and is reported like a loss.
			FillNightmareEventData(evt, win.GetValueOrDefault());
		}
	}
}
