/*
 * Turns a battle report into display data for a report list. A factory picks a private subclass by
 * the report's type string and hands it the report and the shared logic. Each subclass supplies a
 * label localization key, an icon key, an optional sub-icon, a color key and a prefab path. The
 * base icon lookup resolves the target map cell from the report's cell id, or from its map id when
 * the cell id is missing. Clan-war subclasses compare the aggressor clan with the player's own
 * clan to choose wording, icons and colors.
 */
using Rambo.SharedLogic;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.defData;
using System.Linq;

namespace Rambo.Gui.Data
{
	public abstract class LogEventType
	{
		protected const string _battleReportInfoPrefab = "Gui/BattleReports/BattleReportInfo";
		protected const string _battleReportInfoNpcPrefab = "Gui/BattleReports/BattleReportInfoNpc";
		protected const string _battleReportClanWarBeginPrefab = "Gui/BattleReports/BattleReportClanWarBegin";
		protected const string _battleReportClanWarEndPrefab = "Gui/BattleReports/BattleReportClanWarEnd";
		protected const string _battleReportClanWarBattlePrefab = "Gui/BattleReports/BattleReportClanWarBattle";
		protected const string _battleReportInfoRevengedPrefab = "Gui/BattleReports/BattleReportInfoRevenged";

		/// <summary>
		/// The two color keys returned by Color; subclasses map each outcome, seen from the
		/// player's side, onto one of them.
		/// </summary>
		protected const string _unselectedWin = "unselected_win";
		protected const string _unselectedFail = "unselected_fail";

		/// <summary>
		/// Set only by Create after construction, so an instance must come from Create before any
		/// property is read.
		/// </summary>
		protected BattleReport _battleReport;
		
		private SharedLogic.ISharedLogic _logic;

		/// <summary>
		/// An unknown report type is logged and shown with the generic player report layout.
		/// </summary>
		public static LogEventType Create(BattleReport battleReport, SharedLogic.ISharedLogic logic)
		{
			LogEventType res = null;

			// Matching is exact and case-sensitive; for example "npc" selects SpawnEventType,
			// which differs from the player type only in its prefab.
			switch (battleReport.type)
			{
				case "player":
					res = new PlayerLogEventType();
					break;
				case "npc":
					res = new SpawnEventType();
					break;
				case "clanWarBegin":
					res = new ClanWarStartEventType();
					break;
				case "clanWarEnd":
					res = new ClanWarEndEventType();
					break;
				case "clanWarBattleCarrier":
					res = new ClanBaseBattleEventType();
					break;
				case "clanWarBattleBase":
					res = new ClanMemberBattleEventType();
					break;
				default:
					Elravan.Log.Tracer.LogError("unknown battle report type: " + battleReport, Elravan.Log.TagType.SHARED | Elravan.Log.TagType.GUI);
					res = new PlayerLogEventType();
					break;
			}
			// Assigned here rather than through constructors, so every subclass stays
			// parameterless.
			res._battleReport = battleReport;
			res._logic = logic;
			return res;
		}

		public abstract string Label { get; }
		public abstract string ReportInfoPrefab { get; }

		/// <summary>
		/// Returns null when no cell id can be found, either on the report or through its map id,
		/// or when the id is missing from the global map definitions; on a miss TryGetValue leaves
		/// cellDef null.
		/// </summary>
		protected GlobalMapCellDef GetCellDef(BattleReport battleReport)
		{
			string targetCellId = battleReport.targetCellId;
			if (targetCellId == null)
			{
				// Fallback for reports that carry only a map id.
				targetCellId = _logic.Queries.GetCellIdByMapId(battleReport.targetMapId);
			}
			GlobalMapCellDef cellDef = null;
			if (targetCellId != null)
			{
				_logic.Defs.globalMap.cells.TryGetValue(targetCellId, out cellDef);
			}
			return cellDef;
		}

		/// <summary>
		/// Null when the cell cannot be resolved; the player and NPC subclasses then fall back to
		/// an icon chosen by target type.
		/// </summary>
		public virtual string IconKey
		{
			get
			{
				var cellDef = GetCellDef(_battleReport);
				if (cellDef != null)
				{
					return cellDef.battleReportIcon;
				}
				return null;
			}
		}
		public virtual string SubIconKey
		{
			get
			{
				// A won battle gets no sub-icon and a lost one gets the defeat icon.
				return _battleReport.success == false ? "icon_defeat" : null;
			}
		}
		public virtual string Color
		{
			get
			{
				return _battleReport.success == false ? _unselectedFail : _unselectedWin;
			}
		}

		private class PlayerLogEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					// Builds the key from target type and outcome; for example targetType "mine"
					// with success false gives "battle_report_title_mine_fail".
					return "battle_report_title_" + _battleReport.targetType + "_" + (_battleReport.success ? "win" : "fail");
				}
			}

			public override string IconKey
			{
				get
				{
					var res = base.IconKey;
					if (res != null)
					{
						return res;
					}
					// Reached only when the cell definition is missing or has no icon.
					switch (_battleReport.targetType)
					{
						case "playerBase":
							return "headquarters";
						case "zone":
						case "story":
							return "zone";
						case "mine":
							// The first entry of the mine's rate table picks the resource icon, so
							// a first key "stone" gives "quarry"; a non-mine cell or an unlisted
							// resource falls through to the headquarters icon.
							GlobalMapCellMineDef mine = GetCellDef(_battleReport) as GlobalMapCellMineDef;
							if (mine != null)
							{
								switch (mine.rate.First(pair => true).Key)
								{
									case "wood":
										return "sawmill";
									case "stone":
										return "quarry";
									case "iron":
										return "mine";
								}
							}
							return "headquarters";
						default:
							// Unknown target types are logged and still get the headquarters icon
							// so that the row can render.
							Elravan.Log.Tracer.LogError("Unknown type " + _battleReport.targetType, Elravan.Log.TagType.SHARED | Elravan.Log.TagType.GUI);
							return "headquarters";
					}
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportInfoPrefab;
				}
			}
		}

		/// <summary>
		/// Uses the same label and icon rules as the player type; only the prefab differs.
		/// </summary>
		private class SpawnEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					return "battle_report_title_" + _battleReport.targetType + "_" + (_battleReport.success ? "win" : "fail");
				}
			}

			public override string IconKey
			{
				get
				{
					var res = base.IconKey;
					if (res != null)
					{
						return res;
					}
					switch (_battleReport.targetType)
					{
						case "playerBase":
							return "headquarters";
						case "zone":
						case "story":
							return "zone";
						case "mine":
							GlobalMapCellMineDef mine = GetCellDef(_battleReport) as GlobalMapCellMineDef;
							if (mine != null)
							{
								switch (mine.rate.First(pair => true).Key)
								{
									case "wood":
										return "sawmill";
									case "stone":
										return "quarry";
									case "iron":
										return "mine";
								}
							}
							return "headquarters";
						default:
							Elravan.Log.Tracer.LogError("Unknown type " + _battleReport.targetType, Elravan.Log.TagType.SHARED | Elravan.Log.TagType.GUI);
							return "headquarters";
					}
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportInfoNpcPrefab;
				}
			}
		}

		/// <summary>
		/// A fixed clan icon and the win color; a war start has no outcome, so there is no
		/// sub-icon.
		/// </summary>
		private class ClanWarStartEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					return "battle_report_cell_clan_war_begin";
				}
			}

			public override string IconKey
			{
				get
				{
					return "clan";
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportClanWarBeginPrefab;
				}
			}

			public override string Color
			{
				get
				{
					return _unselectedWin;
				}
			}

			public override string SubIconKey
			{
				get
				{
					return null;
				}
			}
		}

		private class ClanWarEndEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					// Equal war points mean a draw, which takes priority over success; for example
					// 10 against 10 gives the draw key.
					if (_battleReport.clanWarInfo1.warPoint == _battleReport.clanWarInfo2.warPoint)
					{
						return "battle_report_cell_clan_war_end_draw";
					}
					return _battleReport.success ? "battle_report_cell_clan_war_end_win" : "battle_report_cell_clan_war_end_fail";
				}
			}

			public override string IconKey
			{
				get
				{
					return "clan";
				}
			}

			public override string SubIconKey
			{
				get
				{
					// A draw shows no sub-icon; otherwise the outcome picks the win or defeat
					// icon.
					if (_battleReport.clanWarInfo1.warPoint != _battleReport.clanWarInfo2.warPoint)
					{
						return _battleReport.success == false ? "icon_defeat" : "icon_win";
					}
					return null;
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportClanWarEndPrefab;
				}
			}

			public override string Color
			{
				get
				{
					// Depends only on success, so a draw reported with success false still shows
					// the fail color.
					return _battleReport.success ? _unselectedWin : _unselectedFail;
				}
			}
		}

		private class ClanBaseBattleEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					// If the player's own clan attacked, the enemy-carrier keys apply, and
					// otherwise the own-carrier keys; success then picks kill over hurt.
					if (_battleReport.aggressorClanId == _logic.Data.self.clanId)
					{
						return _battleReport.success ? "battle_report_cell_kill_enemy_carrier" : "battle_report_cell_hurt_enemy_carrier";
					}
					return _battleReport.success ? "battle_report_cell_kill_our_carrier" : "battle_report_cell_hurt_our_carrier";
				}
			}

			public override string IconKey
			{
				get
				{
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "clan_enemy" : "clan_own";
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportClanWarBattlePrefab;
				}
			}

			public override string Color
			{
				get
				{
					// Follows only which side attacked, not the outcome: attacks by the player's
					// own clan show the win color.
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? _unselectedWin : _unselectedFail;
				}
			}
		}

		private class ClanMemberBattleEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					// Ignores success and depends only on whether the player's clan attacked.
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "battle_report_cell_hurt_enemy_base" : "battle_report_cell_hurt_our_base";
				}
			}

			public override string IconKey
			{
				get
				{
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "zone" : "headquarters";
				}
			}

			public override string ReportInfoPrefab
			{
				get
				{
					return _battleReportClanWarBattlePrefab;
				}
			}

			public override string Color
			{
				get
				{
					var isOwn = _battleReport.aggressorClanId == _logic.Data.self.clanId;
					var isWin = _battleReport.success;
					// Uses the win color when the result favors the player's clan, either the own
					// clan attacking and winning or another clan attacking and failing; the two
					// mixed cases get the fail color.
					if ((isOwn && isWin) || (isOwn == false && isWin == false))
					{
						return _unselectedWin;
					}
					return _unselectedFail;
				}
			}
		}
	}
}
