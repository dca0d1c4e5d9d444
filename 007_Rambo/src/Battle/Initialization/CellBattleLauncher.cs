/*
 * Launches a battle against a global-map cell and returns from it afterwards. The constructor
 * looks up the open cell once and derives the NPC, clan and player fields that the overrides read
 * later. The overrides give the base BattleLauncher the map, the start check, the statistics
 * fields and the start commands. The start commands are queued as reward, then level refresh, then
 * StartCellBattle. After a won mine battle the player goes back to the mine and may be offered to
 * re-place the last hero; every other outcome opens the global map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Debug;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Server;
using Rambo.Battle.Initialization;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Models;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
    public class CellBattleLauncher : BattleLauncher
    {
        readonly bool _isNpc;

        readonly string _cellId;
        readonly string _mapId;

        readonly string _clanId;
        readonly string _playerId;
        readonly GlobalMapItem _cell;

        readonly List<string> _modifierIds;

        /// <summary>
        /// True when the cell looked up at construction is a mine; false when that lookup returned
        /// null.
        /// </summary>
        bool IsMine
        {
            get { return _cell is MineMapItem; }
        }

        public CellBattleLauncher(IContainerDependent containerDependent, string cellId, string mapId, List<string> modifierIds)
            : base(containerDependent)
        {
            _cellId = cellId;
            _mapId = mapId;

            // The cell can be null here; each field derived below then falls back to false or
            // null.
            _cell = DataCenter.GlobalMapModel.GetOpenCell(_cellId);
            // A cell counts as NPC-held when its NpcMapId is non-empty.
            _isNpc = _cell != null && !string.IsNullOrEmpty(_cell.NpcMapId);
            _clanId = _cell != null ? _cell.PlayerClanId : null;
            _playerId = _cell != null ? _cell.PlayerId : null;

            // A null modifier list becomes empty, so StartCellBattle still gets an array.
            _modifierIds = modifierIds ?? new List<string>();
        }

        protected override string MapId
        {
            get { return _mapId; }
        }

        protected override bool IsNpc
        {
            get { return _isNpc; }
        }

        protected override string ClanId
        {
            get { return _clanId; }
        }

        protected override bool IgnoreShield
        {
            // Looks the cell up again on each read instead of using _cell. The shield is ignored
            // when attacking this cell does not remove it.
            get { return !DataCenter.GlobalMapModel.GetOpenCell(_cellId).AttackRemovesShield(); }
        }

        /// <summary>
        /// Offers to put the hero last placed on this mine back on the map. The offer appears only
        /// when placement data exists and the hero is owned, alive and free. On Yes it searches for
        /// the nearest free rect of size 1 around the saved coords and places the hero at the
        /// position found, logging a warning when there is no free space.
        /// </summary>
        void CheckMineLastHeroPlaceData( string cellId )
        {
            var lastHeroPlaceData = Logic.Data.self.globalMap.openCells[cellId].lastHeroPlaceData;
            if ( lastHeroPlaceData != null )
            {
                var hero = DataCenter.HeroesModel.GetOwnHero( lastHeroPlaceData.heroId );
                if ( hero != null && !hero.Dead )
                {
                    var action = DataCenter.HeroesModel.GetHeroAction( lastHeroPlaceData.heroId );
                    if ( action.Type == HeroActionType.Free )
                    {
                        var dialog = GuiManager.ShowDialog<SimpleDialog>();
                        dialog.InitYesNoDialog( "return_sicario_title".Localize(), "return_sicario_description".Localize( hero.Def.name.Localize() ), "yes_button".Localize(), "no_button".Localize() );
                        dialog.OnYesCallback += () =>
                        {
                            Vector2 pos;
                            var canPlace = DataCenter.MapModel.TryGetNearestFreeRect( new Vector2( lastHeroPlaceData.coords.x, lastHeroPlaceData.coords.y ), 1, out pos );
                            if ( !canPlace )
                            {
                                Tracer.LogWarning( "No free space to position hero", TagType.GAME );
                            }
                            // Coordinates are truncated to int, e.g. 12.7 becomes 12.
                            Logic.Commands.PlaceHero( lastHeroPlaceData.heroId, (int) pos.x, (int) pos.y );
                        };
                    }
                }
            }
        }
        protected override string GetCloseButtonText()
        {
            // Mine battles use the plain close label instead of the base text.
            return IsMine ? "close_button" : base.GetCloseButtonText();
        }

        protected override ScreenBattleEntry CreateScreenBattleEntry()
        {
            // Without a cell, the base entry is used.
            if (_cell == null) return base.CreateScreenBattleEntry();

            // EnemyRating is filled with the owner's player rating only when NpcMapId is null; for
            // NPC cells it stays null.
            var screenEntry = new ScreenBattleEntry
            {
                EnemyName = _cell.Name,
                EnemyLevel = _cell.Level,
                EnemyRating = _cell.NpcMapId == null ? Logic.Data.owner.player.rating : null
            };

            return screenEntry;
        }

        protected override bool CheckState()
        {
            // The shared-logic rule check runs first, using the current time and the SpendReal
            // flag. A failure blocks the start; for an informers base it also shows a dialog whose
            // OK returns home.
            if ( !Logic.Queries.CanStartCellBattle(Logic.TimeProvider.GetTime(), _cellId, SpendReal))
            {
                if (_cell is InformersBaseMapItem)
                {
                    var dialog = GuiManager.ShowDialog<SimpleDialog>();
                     dialog.InitOkDialog("lockErrorCaption".Localize(), "informers_base_ended".Localize(), "ok_button".Localize(), false);
                    dialog.OnOkCallback += GameStateManager.ReturnHome;
                }

                return false;
            }
            return base.CheckState();
        }

        protected override void FillEventData(BattleEventBase evt, bool? win)
        {
            // Reads the raw game data for the cell rather than _cell, so the values are the ones
            // current when the event is filled.
            var cell = Logic.Data.self.globalMap.openCells[_cellId];

            var mineMapCell = cell as lanvetor.rambo.gameData.MineMapCell;
            if (mineMapCell != null)
            {
                // For mines, NPC status is judged from the player id captured at construction, not
                // from NpcMapId. An NPC defender is reported by its map id.
                var isNpc = string.IsNullOrEmpty(_playerId);
                evt.IsNpc = isNpc;
                evt.DefenceUserId = isNpc ? MapId : _playerId;
                // Levels are stored zero-based and reported one-based: a mineLevel of 2 is sent as
                // 3, and a missing level is sent as 1.
                evt.BaseLevel = (mineMapCell.mineLevel ?? 0) + 1;
            }
            else
            {
                evt.DefenceUserId = IsNpc ? MapId : _playerId;
                evt.BaseLevel = (cell.level ?? 0) + 1;
            }

            // Temporary buff cells also report their bonus hero.
            var specialCell = cell as lanvetor.rambo.gameData.TemporaryBuffCell;
            if (specialCell != null)
            {
                evt.HeroId = specialCell.bonusHero;
            }

            evt.AttemptNum = cell.attackAttemptCounter ?? 0;
            evt.ObjectType = Logic.Defs.globalMap.cells[_cellId].type;
        }

        protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
        {
            // Asks the server to set a reward when the resources are missing or empty, or when the
            // consumables are missing.
            if ((_cell.Reward == null || _cell.Reward.resources == null || _cell.Reward.resources.Count == 0) || _cell.Reward.consumables == null)
            {
                queue.AddCallbackTask(cb => Logic.Commands.SetCellBattleReward(_cellId, cb));
            }

            // Mines refresh their mine level and player-owned non-mine cells refresh their cell
            // level; NPC non-mine cells refresh neither.
            if (_cell is MineMapItem)
            {
                queue.AddCallbackTask(cb => Logic.Commands.UpdateMineLevel(_cellId, cb));
            }
            else if (!string.IsNullOrEmpty(_cell.PlayerId))
            {
                queue.AddCallbackTask(cb => Logic.Commands.UpdateCellLevel(_cellId, cb));
            }

            // Queued last, so the battle starts after the reward and level commands; the modifier
            // ids are copied into an array.
            queue.AddCallbackTask(cb => Logic.Commands.StartCellBattle(_cellId, SpendReal, _modifierIds.ToArray(), cb));
        }

        protected override void BattleEnd()
        {
            var cellData = Logic.Defs.globalMap.cells[_cellId];

            var cellDef = cellData as lanvetor.rambo.defData.GlobalMapCellMineDef;

            // The def type, not _cell, decides whether the battle came from a mine.
            if (cellDef != null) // мы с минки
            {
                // Only a victory returns to the mine, and the hero re-placement offer runs once
                // the mine has loaded.
                if (evtedor.battle.State.instance.result.victory)
                {
                    GameStateManager.GoToMine(_mapId, _cellId, () => {
                        CheckMineLastHeroPlaceData(_cellId);
                    });
                }
                else
                {
                    GameStateManager.OpenGlobalMap();
                }
            }
            else // не с минки
            {
                GameStateManager.OpenGlobalMap();
            }
        }
    }
}
