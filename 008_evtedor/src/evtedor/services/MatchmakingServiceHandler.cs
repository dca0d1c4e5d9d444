/*
 * Applies a matchmaking result to one open cell of the player's global map, held in shared storage
 * under self.globalMap.openCells. A zone cell with opponent "-1" gets an NPC base. A zone whose
 * new opponent already holds another zone goes to changeEnemy instead. Otherwise a rebuilt cell
 * gets the opponent's id, map, name and level, and capped cooldown lists of recent opponents and
 * mine maps are updated. updateBattleReports points old NPC reports at the new map.
 * createBattleReport builds a report for a lost rating point.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.services {
	public class MatchmakingServiceHandler : HxObject, evtedor.services.IServiceHandler {
		/// <summary>
		/// Gives access to storage, defs, game modules and the event queues that every step of this
		/// handler reads or writes.
		/// </summary>
		public Context context;

		public MatchmakingServiceHandler(Context ctx) {
			this.context = ctx;
		}

		/// <summary>
		/// Reads sectorId, opponentId, mapId, newRequest, xp, name and clanId from data; time is
		/// passed on to spawned bases, events and reports.
		/// </summary>
		public virtual void useResult(double time, object data) {
			string sectorId = Runtime.toString(Reflect.field(data, "sectorId"));
			object sectorData = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", sectorId }));
			// Results for a cell that is not in openCells are ignored with no change.
			if (sectorData == null)
				return;
			bool isAttack = false;
			if (Reflect.hasField(sectorData, "playerId")) {
				string prevOpponentId = Runtime.toString(Reflect.field(sectorData, "playerId"));
				string selfId = Runtime.toString(context.storage._get(new Array(new object[] { "self", "userId" })));
				if (selfId == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:20: characters 44-83)");
				// isAttack is true only when the cell's current playerId equals the player's own
				// userId; a cell with no playerId leaves it false.
				isAttack = prevOpponentId == selfId;
				if (!isAttack) {
					// When the cell was held by someone else, its pending battleReward is removed
					// before the cell is reassigned.
					context.storage._delete(new Array(new object[] { "self", "globalMap", "openCells", sectorId, "battleReward" }));
				}
			}
			object cellDef = context.defs._get(new Array(new object[] { "globalMap", "cells", sectorId }));
			if (cellDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:25: characters 25-73)");
			// Opponent id "-1" on a zone cell means no real opponent was found, so the cell gets
			// an NPC base.
			if (Runtime.toString(Reflect.field(cellDef, "type")) == "zone" && Runtime.toString(Reflect.field(data, "opponentId")) == "-1") {
				int lostRating = 0;
				if (isAttack) {
					// The rating loss is applied here and also passed to spawnNpcBase; otherwise 0
					// is passed.
					lostRating = -1;
					context.modules.player.changeRating(lostRating);
				}
				string npcMapId = context.modules.globalMap.spawnNpcBase(time, time, Runtime.toString(Reflect.field(data, "sectorId")), isAttack, lostRating, false);
				if (Reflect.hasField(sectorData, "playerMapId")) {
					// Existing NPC reports aimed at the cell's old player map are moved to the new
					// NPC map.
					updateBattleReports(sectorId, Runtime.toString(Reflect.field(sectorData, "playerMapId")), npcMapId);
				}
			} else {
				// Gathers each distinct playerId that currently holds a zone cell; throws if any
				// open cell has no definition.
				Array attackedPlayersIds = new Array(new object[0]);
				object globalMapCells = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells" }));
				if (globalMapCells == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:42: characters 28-80)");
				Array cellIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(globalMapCells);
				for (int index = 0; index < cellIds.length; index++) {
					string k = Runtime.toString(cellIds.__get(index));
					object cell = Reflect.field(globalMapCells, k);
					object openCellDef = context.defs._get(new Array(new object[] { "globalMap", "cells", k }));
					if (openCellDef == null)
						throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:45: characters 30-82)");
					if (Runtime.toString(Reflect.field(openCellDef, "type")) == "zone" && Reflect.hasField(cell, "playerId")) {
						string playerId = Runtime.toString(Reflect.field(cell, "playerId"));
						if (attackedPlayersIds.indexOf(playerId, null) == -1) {
							attackedPlayersIds.push(playerId);
						}
					}
				}

				if (Runtime.toString(Reflect.field(cellDef, "type")) == "zone" && attackedPlayersIds.indexOf(Runtime.toString(Reflect.field(data, "opponentId")), null) != -1) {
					context.modules.globalMap.changeEnemy(
						time, Runtime.toString(Reflect.field(data, "sectorId")), Runtime.toBool(Reflect.field(data, "newRequest")), false, attackedPlayersIds
					);
					// Returning here skips the LoseCell event and the tutorial call at the end,
					// even when isAttack is true.
					return;
				}

				// The updated cell is built on newCell and written back to storage only at the end
				// of this branch.
				object newCell = evtedor.core.CopyObject.copyObjectDynamic(sectorData);

				if (Runtime.toString(Reflect.field(data, "opponentId")) != null) {
					Reflect.setField(newCell, "playerId", Runtime.toString(Reflect.field(data, "opponentId")));
					Array cooldownedIds = (Array)context.storage._get(new Array(new object[] { "self", "matchmakingCooldownedIds", "opponent" }));
					Array cooldownedArray = (Array)evtedor.core.CopyObject.copyObjectDynamic(cooldownedIds == null ? new Array(new object[0]) : cooldownedIds);
					int maxLength = Runtime.toInt(context.defs._get(new Array(new object[] { "spawnSettings", "enemiesCooldown" })));
					// Trims the oldest ids so one more fits: with enemiesCooldown 3, [a,b,c]
					// becomes [b,c] and then [b,c,d]; with a limit of 0 or less the list is
					// emptied before the push.
					while (cooldownedArray.length > 0 && cooldownedArray.length >= maxLength) {
						cooldownedArray.shift();
					}
					// An id already in the list is not added again, so it keeps its old position
					// and is dropped by age, not by its latest use.
					if (cooldownedArray.indexOf(Runtime.toString(Reflect.field(data, "opponentId")), null) == -1) {
						cooldownedArray.push(Runtime.toString(Reflect.field(data, "opponentId")));
					}
					context.storage._set(new Array(new object[] { "self", "matchmakingCooldownedIds", "opponent" }), cooldownedArray);
					if (Reflect.hasField(data, "clanId")) {
						Reflect.setField(newCell, "playerClanId", Runtime.toString(Reflect.field(data, "clanId")));
					} else {
						Reflect.deleteField(newCell, "playerClanId");
					}
					if (Runtime.toString(Reflect.field(cellDef, "type")) == "mine" && Reflect.hasField(sectorData, "playerId")) {
						// A mine taken from a previous holder loses its stored mineLevel.
						Reflect.deleteField(newCell, "mineLevel");
					}
				} else {
					Reflect.deleteField(newCell, "playerId");
					if (Runtime.toString(Reflect.field(cellDef, "type")) == "mine") {
						// Without an opponent, a mine falls back to the mineLevel from its
						// definition.
						Reflect.setField(newCell, "mineLevel", (int)Runtime.toDouble(Reflect.field(CastTools.to_GlobalMapCellMineDef(cellDef), "mineLevel")));
					}
				}
				if (!Runtime.toBool(Reflect.field(data, "newRequest"))) {
					int level = context.modules.player.getLevel(Reflect.hasField(data, "xp") ? Runtime.toInt(Reflect.field(data, "xp")) : 0);
					object oldLevel = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", sectorId, "level" }));
					object counter = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", sectorId, "attackAttemptCounter" }));
					// Missing old level or attackAttemptCounter count as 0; the new level comes
					// from xp, with missing xp counting as 0.
					context.storage.changes.push(evtedor.core.Change.ClientEvent(ClientEvent.OpponentChanged(sectorId, oldLevel == null ? 0 : Runtime.toInt(oldLevel), level, counter == null ? 0 : Runtime.toInt(counter))));
					if (Reflect.hasField(sectorData, "playerMapId")) {
						updateBattleReports(sectorId, Runtime.toString(Reflect.field(sectorData, "playerMapId")), Runtime.toString(Reflect.field(data, "mapId")));
					}
				} else {
					// A new request on a cell the player held costs one rating point and records a
					// report.
					if (isAttack) {
						context.modules.player.changeRating(-1);
						// Runs before newCell is stored, so the report takes the cell's previous
						// level.
						object report = createBattleReport(sectorId, Runtime.toString(Reflect.field(data, "mapId")), time, -1);
						context.modules.battleReports.addReport(report);
					}
				}

				// The cell now points to the opponent's player map instead of any NPC map.
				Reflect.deleteField(newCell, "npcMapId");
				Reflect.setField(newCell, "playerMapId", Runtime.toString(Reflect.field(data, "mapId")));
				if (Runtime.toString(Reflect.field(cellDef, "type")) == "mine") {
					// Mines keep a separate cooldown list keyed by map id, trimmed by the same
					// enemiesCooldown limit.
					Array cooldownedIds = (Array)context.storage._get(new Array(new object[] { "self", "matchmakingCooldownedIds", "mine" }));
					Array cooldownedArray = (Array)evtedor.core.CopyObject.copyObjectDynamic(cooldownedIds == null ? new Array(new object[0]) : cooldownedIds);
					int maxLength = Runtime.toInt(context.defs._get(new Array(new object[] { "spawnSettings", "enemiesCooldown" })));
					while (cooldownedArray.length > 0 && cooldownedArray.length >= maxLength) {
						cooldownedArray.shift();
					}
					if (cooldownedArray.indexOf(Runtime.toString(Reflect.field(data, "mapId")), null) == -1) {
						cooldownedArray.push(Runtime.toString(Reflect.field(data, "mapId")));
					}
					context.storage._set(new Array(new object[] { "self", "matchmakingCooldownedIds", "mine" }), cooldownedArray);
				}

				Reflect.setField(newCell, "time", time);
				// A missing name is stored as an empty string.
				Reflect.setField(newCell, "name", Reflect.hasField(data, "name") ? Runtime.toString(Reflect.field(data, "name")) : "");
				Reflect.setField(newCell, "level", context.modules.player.getLevel(Reflect.hasField(data, "xp") ? Runtime.toInt(Reflect.field(data, "xp")) : 0));

				// Replaces the whole stored cell, so fields deleted from newCell are gone from
				// storage.
				context.storage._set(new Array(new object[] { "self", "globalMap", "openCells", sectorId }), newCell);
				context.modules.battle.setCellBattleReward(sectorId, false);
			}
			// Also reached after the NPC branch, so losing an own zone to an NPC base still raises
			// LoseCell.
			if (isAttack) {
				context.commandEvents.events.push(Event.LoseCell(sectorId));
			}
			if (Runtime.toString(Reflect.field(cellDef, "type")) == "zone") {
				context.modules.tutorial.RealPlayerOnGlobalMap();
			}
		}

		/// <summary>
		/// Retargets battle reports after a cell's enemy map changes; throws if self.battleReports
		/// is missing.
		/// </summary>
		public virtual void updateBattleReports(string cellId, string prevMapId, string newMapId) {
			object reports = context.storage._get(new Array(new object[] { "self", "battleReports" }));
			if (reports == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:158: characters 28-74)");
			Array reportMapIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(reports);
			for (int index = 0; index < reportMapIds.length; index++) {
				string reportMapId = Runtime.toString(reportMapIds.__get(index));
				object report = Reflect.field(reports, reportMapId);
				// Only NPC reports on this cell that still name the previous map are changed.
				if (Runtime.toString(Reflect.field(report, "type")) != "npc") continue;
				if (Runtime.toString(Reflect.field(report, "targetCellId")) != cellId) continue;
				if (Runtime.toString(Reflect.field(report, "targetMapId")) != prevMapId) continue;
				// Reports with a successful revenge keep their original target map.
				if (Reflect.hasField(report, "successfullRevenge") && Runtime.toBool(Reflect.field(report, "successfullRevenge"))) {
					continue;
				}
				context.storage._set(new Array(new object[] { "self", "battleReports", reportMapId, "targetMapId" }), newMapId);
			}
		}

		/// <summary>
		/// Builds an unsaved NPC report for cellId; the cell must still be in openCells and have a
		/// definition, or it throws.
		/// </summary>
		public virtual object createBattleReport(string cellId, string mapId, double commandTime, int lostRating) {
			object globalCell = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", cellId }));
			if (globalCell == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:171: characters 19-79)");
			object cellDef = context.defs._get(new Array(new object[] { "globalMap", "cells", cellId }));
			if (cellDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:172: characters 22-70)");
			string cellType = Runtime.toString(Reflect.field(cellDef, "type"));
			// A cell without a stored level reports level 0; the report also holds lostRating,
			// mapId, cellType and commandTime.
			int level = Reflect.hasField(globalCell, "level") ? Runtime.toInt(Reflect.field(globalCell, "level")) : 0;
			return new DynamicObject(
				new int[] { 261674273, 326631558, 658083499, 785057890, 796387232, 944645571, 1090963534, 1178368890, 1292432058, 1492251769, 1716301316, 1839296050 },
				new object[] { lostRating, mapId, cellType, "", "", true, cellId, false, "npc", new Array(), false, "" },
				new int[] { 45804659, 515560333, 1291635725, 1543028212 },
				new double[] { level, 0.0, commandTime, 0.0 });
		}
	}
}
