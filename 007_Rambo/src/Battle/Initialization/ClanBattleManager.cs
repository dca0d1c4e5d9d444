/*
 * Runs clan-war battles against either the enemy clan carrier or an enemy clan member. A carrier
 * attack clears the map and sends its command at once; a member attack first switches to the
 * member's map. Both are refused near the end of the last war stage. On success, the server's
 * battle defs and state are deserialized, the battle queue starts and the player's war figures are
 * snapshot. The end dialog then builds a second snapshot, and the statistics events compare the
 * two snapshots. Server errors become localized dialogs that lead back to the clan global map.
 */
using System;
using System.Collections.Generic;
using haxe.root;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Common;
using Rambo.Configuration;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Object = UnityEngine.Object;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;

namespace Rambo.Battle.Initialization
{
	class ClanBattleManager : BattleManagerBase
	{
		/// <summary>
		/// Set only when the attacked carrier belongs to the player's own clan. Both snapshots are
		/// then empty, so the end event reports 0 war points and a destroy progress of 1.
		/// </summary>
		private bool TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME;
		/// <summary>
		/// Clan-war figures read when the battle starts. They are compared with
		/// _resultingClanBattleData in the end dialog and in the WarPoints statistic.
		/// </summary>
		ClanBattleData _initialClanBattleData;
		ClanBattleData _resultingClanBattleData;

		/// <summary>
		/// Non-null only for clan member battles; every later branch uses it to tell member battles
		/// from carrier battles.
		/// </summary>
		string _clanMemberId;

		/// <summary>
		/// Squad snapshot taken before the attack command and passed to the end dialog.
		/// </summary>
		Dictionary<int, SquadModel> _currentSquads;
		int _baseDefenceValue;
		/// <summary>
		/// _navalHq and _warDay are set in SendBattleStartEvent and reused by the end event.
		/// </summary>
		int _navalHq;
		string _warDay;

		public void InitEnemyCarrier()
		{
			// Reuses an open loading screen or shows a new one; the error dialog closes it again.
			_screenLoading = GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>();

			InvokeBattleStartedEvent();
			DataCenter.MapModel.Clear();
			DataCenter.MapView.Reset();
			DataCenter.LocationView.Dispose();

			_battleEndHandler = SendEndBattleBatch;
			_currentSquads = DataCenter.ClanManager.GetCurrentSquads();
			// The late check runs after the map has been cleared, so a refusal leaves only the
			// error dialog, which leads to the clan global map when closed.
			if (CheckIfTooLateToAttack())
			{
				HandleError("TooLateToAttack");
				return;
			}
			// The command reports back through ErrorUnique or Complete; on success,
			// OnCarrierBattleStarted builds the battle.
			var task = Logic.ServerCommands.AttackEnemyCarrier(null);
			task.ErrorUnique = ClanErrorHandler;
			task.Complete += OnCarrierBattleStarted;
		}

		public void InitClanMember(string enemyId, string mapId)
		{
			_clanMemberId = enemyId;

			// The attack command is sent only after the switch to the member's map completes.
			BeforeSwitchingToMap();
			if (CheckIfTooLateToAttack())
			{
				HandleError("TooLateToAttack");
				return;
			}
			var task = Logic.Switch(mapId, false);
			task.Complete += OnClanMemberSwitchComplete;
		}

		bool CheckIfTooLateToAttack()
		{
			// Only the last entry of WAR_STAGES has a cutoff, which starts attackDisabledTime
			// before the stage ends. For example, an endTime of 5000 and an attackDisabledTime of
			// 600 block every attack from time 4400 on.
			var lastWarStage = ClanManager.WAR_STAGES[ClanManager.WAR_STAGES.Count - 1];
			if (Logic.Clan.war.stage.id == lastWarStage)
			{
				var attackDisabledTime = Logic.Defs.clanWar.attackDisabledTime;
				var stageEndTime = Logic.Clan.war.stage.endTime - attackDisabledTime;
				var curTime = Logic.TimeProvider.GetTime();
				if (curTime >= stageEndTime)
				{
					return true;
				}
			}
			return false;
		}

		void OnClanMemberSwitchComplete(Elravan.Server.IProcessingTask processingTask)
		{
			// Detaches itself before sending the attack, so it does not stay subscribed to the
			// switch task.
			processingTask.Complete -= OnClanMemberSwitchComplete;
			_currentSquads = DataCenter.ClanManager.GetCurrentSquads();
			var task = Logic.ServerCommands.AttackEnemyClanMember(_clanMemberId, null);
			task.ErrorUnique = ClanErrorHandler;
			task.Complete += OnClanMemberBattleStarted;
		}

		void OnClanMemberBattleStarted(Elravan.Server.IProcessingTask task)
		{
			var battleData = Logic.Data.self.currentBattle;
			// Defs and initial state arrive in the current battle data as haxe-serialized values
			// and feed the battle queue.
			_defs = (evtedor.battle.Defs)haxe.Unserializer.run(battleData.defs);
			_initState = (evtedor.battle.InitState)haxe.Unserializer.run(battleData.state);
			StartQueue(new ClanBattleDataProvider(_defs, _initState));

			var userid = Logic.Data.self.userId;
			// Snapshot of the player's war damage and points and the clan's multiplier and enemy
			// carrier health before the fight.
			_initialClanBattleData = new ClanBattleData
			{
				WarDamage = Logic.Clan.war.members[userid].warDamage,
				Points = Logic.Clan.war.members[userid].points,
				Multiplier = (float)Logic.Clan.war.multiplier,
				CarrierHqHealth = Logic.Clan.war.enemyCarrierHealth
			};
		}

		void OnCarrierBattleStarted(Elravan.Server.IProcessingTask task)
		{
			// Closes any open preview screen before the battle starts.
			GuiManager.TryGet<IScreenPreview>(screen =>
			{
				screen.Close();
			});

			InvokeBattleStartedEvent();
			var battleData = Logic.Data.self.currentBattle;
			_defs = (evtedor.battle.Defs)haxe.Unserializer.run(battleData.defs);
			_initState = (evtedor.battle.InitState)haxe.Unserializer.run(battleData.state);
			StartQueue(new ClanBattleDataProvider(_defs, _initState));

			var userid = Logic.Data.self.userId;
			var kindInfo = battleData.kind.carrier;
			// Attacking the player's own clan carrier takes an empty snapshot instead of reading
			// war member data.
			if (kindInfo.clanId == Logic.Data.self.clanId)
			{
				TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME = true;
				_initialClanBattleData = new ClanBattleData();
			}
			else
			{
				_initialClanBattleData = new ClanBattleData
				{
					WarDamage = Logic.Clan.war.members[userid].warDamage,
					Points = Logic.Clan.war.members[userid].points,
					Multiplier = (float)Logic.Clan.war.multiplier,
					CarrierHqHealth = Logic.Clan.war.enemyCarrierHealth
				};
			}
		}

		/// <summary>
		/// Sums the defensePower of each object's def at its level, counting a missing value as 0.
		/// For example, objects with 300 and null give 300.
		/// </summary>
		int CalcBaseDefence(evtedor.battle.InitState state)
		{
			var result = 0;
			for (var i = 0; i < state.objects.length; i++)
			{
				var objState = (evtedor.battle.ObjectState)state.objects[i];
				result += Logic.Defs.mapItems[objState.def].levels[objState.level].defensePower ?? 0;
			}
			return result;
		}

		protected override ScreenBattleEntry GetScreenBattleEntry()
		{
			return new ScreenBattleEntry();
		}

		protected override void InitBattleEndDialog(BattleEndDialog dialog, evtedor.battle.ProcessResult result)
		{
			var losses = GetLosses(result);
			var userid = Logic.Data.self.userId;
			// In a member battle with no clan, the start snapshot is reused unchanged. With a clan
			// but no war, damage is estimated as the start value plus damageDealt/100 truncated
			// (40 + 2550/100 gives 65), and points stay the same.
			if (_clanMemberId != null)
			{
				if (Logic.Clan == null)
				{
					_resultingClanBattleData = _initialClanBattleData;
				}
				else
				{
					_resultingClanBattleData = new ClanBattleData
					{
						WarDamage = (Logic.Clan.war != null) ? Logic.Clan.war.members[userid].warDamage : _initialClanBattleData.WarDamage + (int)(result.damageDealt / 100),
						Points = (Logic.Clan.war != null) ? Logic.Clan.war.members[userid].points : _initialClanBattleData.Points,
						Multiplier = _initialClanBattleData.Multiplier,
						CarrierHqHealth = _initialClanBattleData.CarrierHqHealth
					};
				}
				// A victory shows the clan victory view with false as the last argument; a defeat
				// shows the defeat view without war figures.
				if (result.victory)
				{
					dialog.InitClanVictory(losses, _currentSquads, _initialClanBattleData, _resultingClanBattleData, false);
				}
				else
				{
					dialog.InitClanDefeat(losses, _currentSquads);
				}
			}
			else
			{
				// In a carrier battle the victory view is shown whatever result.victory is, with
				// true as the last argument. Without a war, every figure falls back to the
				// snapshot or the damage estimate.
				if (Logic.Clan == null)
				{
					_resultingClanBattleData = _initialClanBattleData;
				}
				else
				{
					_resultingClanBattleData = TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME ?
						new ClanBattleData

						{
						} :
						new ClanBattleData
						{
							WarDamage = (Logic.Clan.war != null) ? Logic.Clan.war.members[userid].warDamage : _initialClanBattleData.WarDamage + (int)(result.damageDealt / 100),
							Points = (Logic.Clan.war != null) ? Logic.Clan.war.members[userid].points : _initialClanBattleData.Points,
							Multiplier = (Logic.Clan.war != null) ? (float)Logic.Clan.war.multiplier : _initialClanBattleData.Multiplier,
							CarrierHqHealth = (Logic.Clan.war != null) ? Logic.Clan.war.enemyCarrierHealth : _initialClanBattleData.CarrierHqHealth
						};
				}
				dialog.InitClanVictory(losses, _currentSquads, _initialClanBattleData, _resultingClanBattleData, true);
			}
		}

		protected override void SendBattleStartEvent()
		{
			var initState = _initState;
			var initSquads = evtedor.battle.State.instance.squads;

			BattleStartEvent battleStartEvent;
			if (StatisticSystem.TryCreateEvent(out battleStartEvent))
			{
				battleStartEvent.UniqueClanWarId = Logic.Clan.war.uniqueId;
				if (_clanMemberId != null)
				{
					// For member battles, the defender id and war day come from the battle kind
					// data, and the base level is the player's level computed from experience.
					var kindInfo = Logic.Data.self.currentBattle.kind.clanMember;
					battleStartEvent.DefenceUserId = kindInfo.enemyId;
					battleStartEvent.ObjectType = "clanMember";
					_warDay = kindInfo.attackStage;
					battleStartEvent.WarDay = _warDay;
					battleStartEvent.BaseLevel = Logic.Queries.GetLevel(Logic.Data.owner.player.exp ?? 0);
				}
				else
				{
					var kindInfo = Logic.Data.self.currentBattle.kind.carrier;
					battleStartEvent.ObjectType = "clanBase";
					battleStartEvent.NavalId = Logic.Clan.war.enemyClanId;
					// NavalHq is the level of the second object in the initial state; it is kept
					// for the end event.
					_navalHq = ((evtedor.battle.ObjectState)initState.objects[1]).level;
					battleStartEvent.NavalHq = _navalHq;
					_warDay = kindInfo.attackStage;
					battleStartEvent.WarDay = _warDay;
					// The carrier's level is reported one-based.
					battleStartEvent.BaseLevel = kindInfo.level + 1;
				}
				_baseDefenceValue = CalcBaseDefence(initState);
				battleStartEvent.BaseDefenseValue = _baseDefenceValue;
				battleStartEvent.MinClanLevel = Logic.Clan.minLevel;
				battleStartEvent.MinClanRating = Logic.Clan.minRating;
                // Energy is added only while a battle state instance exists.
                if ( evtedor.battle.State.instance != null )
                {
                    battleStartEvent.ManaAmt = evtedor.battle.State.instance.getEnergy();
                }
                FillSquadsData(battleStartEvent, initSquads);
				StatisticSystem.SendEvent(battleStartEvent);
			}
		}

		protected override void SendBattleWonEvent()
		{
			SendBattleEndEvent(true);
		}

		protected override void SendBattleLostEvent()
		{
			SendBattleEndEvent(false);
		}

		void SendBattleEndEvent(bool victory)
		{
			// No end event is sent without a clan or a war.
			if (Logic.Clan == null || Logic.Clan.war == null)
			{
				return;
			}
			var initSquads = evtedor.battle.State.instance.squads;
			BattleEndEventBase eEvent;
			bool created;
			if (victory)
			{
				BattleWonEvent battleWonEvent;
				created = StatisticSystem.TryCreateEvent(out battleWonEvent);
				eEvent = battleWonEvent;
			}
			else
			{
				BattleLoseEvent battleLoseEvent;
				created = StatisticSystem.TryCreateEvent(out battleLoseEvent);
				eEvent = battleLoseEvent;
			}
			if (created)
			{
				// The battle id is null when no end result has been stored.
				FillBattleEndEventData(eEvent, _endBattleResult != null ? _endBattleResult.battleId : null);
				eEvent.UniqueClanWarId = Logic.Clan.war.uniqueId;
				if (_clanMemberId == null)
				{
					eEvent.NavalId = Logic.Clan.war.enemyClanId;
					eEvent.NavalHq = _navalHq;
					eEvent.ObjectType = "clanBase";
				}
				else
				{
					eEvent.ObjectType = "clanMember";
					eEvent.DefenceUserId = _clanMemberId;
				}
				eEvent.WarDay = _warDay;
				// Reads _resultingClanBattleData, which only InitBattleEndDialog assigns, so that
				// dialog must be set up before this event is sent.
				eEvent.WarPoints = _resultingClanBattleData.Points - _initialClanBattleData.Points;
				// Carrier health is on a 10000 scale, so 7500 left gives a progress of 0.25.
				// Member battles report the health from the start snapshot.
				eEvent.DestroyProgress = (10000f - _resultingClanBattleData.CarrierHqHealth) / 10000f;
				eEvent.MinClanLevel = Logic.Clan.minLevel;
				eEvent.MinClanRating = Logic.Clan.minRating;
				FillSkillData(eEvent);
				FillSquadsData(eEvent, initSquads, true);
                if ( evtedor.battle.State.instance != null )
                {
                    eEvent.ManaAmt = evtedor.battle.State.instance.getEnergy();
                }
                StatisticSystem.SendEvent(eEvent);
            }
		}

		/// <summary>
		/// Logs the raw server error, then handles its message code.
		/// </summary>
		void ClanErrorHandler(Elravan.Server.IProcessingTask task)
		{
			Tracer.LogError(task.Result.Error, TagType.GAME);
			HandleError(task.Result.Message);
		}

		void HandleError(string error)
		{
			Tracer.LogError(error, TagType.GAME);
			string errorMessage;
			// Known codes map to localization keys; any other code, null included, shows the
			// generic clan error.
			switch (error)
			{
				case "EnemyClanBaseLocked":
					errorMessage = "enemy_clan_base_is_under_attack";
					break;
				case "TooLateToAttack":
					errorMessage = "cant_attack_too_late";
					break;
				case "MaxEnemyClanMemberWins":
					errorMessage = "clan_command_error_MaxEnemyClanMemberWins";
					break;
				case "duplicatedCommandId":
					errorMessage = "duplicated_command_id_error_message";
					break;
				default:
					errorMessage = "clan_unknown_logic_error";
					break;
			}
			// Closes every dialog first, so the error dialog stands alone.
			GuiManager.CloseAllDialogs();
			var dialog = ShowErrorMessage(errorMessage, string.Empty);
			// On close, the loading screen is looked up again rather than taken from the field. It
			// is closed if present, the field is cleared, and the clan global map opens.
			dialog.OnCloseCallback += () =>
			{
				_screenLoading = GuiManager.TryGet<ScreenLoading>();
				if (_screenLoading != null)
				{
					_screenLoading.Close();
				}
				_screenLoading = null;
				GameStateManager.OpenClanGlobalMap();
			};
		}
	}
}
