/*
 * Runs one battle after a launcher calls Init with its IBattleHelper. Init asks the helper for a
 * map lock. If there is one, the server response must contain a "lockMap" service with status
 * "ready" before the manager switches to the map; with no lock it switches at once. The switch
 * runs a SwitchToBattleTask whose definitions and initial state are copied into fields of the base
 * class. While the battle runs, mission, mission-complete and quest events add their types to a
 * list shown in the victory dialog. The handlers are added in OnContainerSet and removed in
 * DoEndBattle. Start, win and loss statistic events are filled from the helper, the shared logic
 * data and the battle result.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Battle;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Initialization;
using Rambo.Statistic.Events;
using Rambo.Statistic;
using evtedor.battle;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using UnityEngine;
using lanvetor;

namespace Rambo.Battle.Initialization {

    public class BattleManager : BattleManagerBase {

        /// <summary>
        /// Set by Init. Every override below that uses the helper depends on Init having run first.
        /// </summary>
        private IBattleHelper _battleHelper;

        /// <summary>
        /// Distinct mission types, in the order they were first reported by any of the three
        /// mission events.
        /// </summary>
        private List<string> _progresssedMissions = new List<string>();

        public override void OnContainerSet() {
            base.OnContainerSet();

            DataCenter.Missions.MissionProgress += OnMissionProgress;
            DataCenter.Missions.MissionComplete += OnMissionProgress;
            DataCenter.Missions.QuestComplete += OnMissionProgress;
        }

        private void OnMissionProgress(string missionType) {
            if (!_progresssedMissions.Contains(missionType)) {
                _progresssedMissions.Add(missionType);
            }
        }

        private void OnInitialBatchComplete(Elravan.Server.IProcessingTask task) {
            // The expected response holds a "services" array of dictionaries, each with "type" and
            // "data". The first "lockMap" entry decides the outcome. A missing response, missing
            // key or no lockMap entry all end in a "noService" error.
            if (task.Response == null || !task.Response.ContainsKey("services")) {
                ShowErrorMessage("noService", string.Empty);
                return;
            }
            // If "services" is not exactly an array of this dictionary type, the as-cast yields
            // null and the "noService" error is shown.
            var services = task.Response["services"] as Dictionary<string, object>[];
            if (services == null) {
                ShowErrorMessage("noService", string.Empty);
                return;
            }
            foreach (Dictionary<string, object> item in services) {
                string type = (string)item["type"];
                if (type == "lockMap") {
                    Dictionary<string, object> data = (Dictionary<string, object>)item["data"];
                    string status = (string)data["status"];
                    if (status == "ready") {
                        StartSwitchingToMap();
                    } else {
                        // Any status other than "ready" is shown as an error, using the status
                        // itself plus an optional "link" value, or an empty string when there is
                        // none.
                        string link = data.ContainsKey("link") ? (string)data["link"] : string.Empty;
                        ShowErrorMessage(status, link);
                    }
                    return;
                }
            }

            ShowErrorMessage("noService", string.Empty);
        }

        private void OnLockFailed(Elravan.Server.IProcessingTask task) {
            // A failed lock request shows an OK dialog. Pressing OK reloads the app with the
            // "noService" reason.
            SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>(false, true);
            dialog.InitOkDialog(
                    "error_title".Localize(),
                    "noService".Localize(),
                    "ok_button".Localize(),
                    false
                    );
            dialog.OnOkCallback += delegate() {
                GameStateManager.ReloadApp("noService");
            };
        }

        private void FillBattleData(BattleEventBase evt, bool? win = null) {
            // The helper's fields come first, then NPC rating and mana; mana is set only while
            // State.instance exists. Each map item adds its level's defensePower to the base
            // defense, with null counted as 0. For example, items with 30 and null add 30.
            _battleHelper.FillEventData(evt, win);
            evt.NpcMaxLevel = Logic.Data.self.player.npcRating;
            if (State.instance != null) {
                evt.ManaAmt = State.instance.getEnergy();
            }
            foreach (var mapItem in Logic.Data.map.items) {
                evt.BaseDefenseValue += Logic.Defs.mapItems[mapItem.Value.defId].GetLevelDef(mapItem.Value.level).defensePower ?? 0;
            }
        }

        private void StartSwitchingToMap() {
            // The BeforeSwitchingToMap hook runs before the task is created. The Complete handler
            // copies the task's Defs and InitState into the base fields.
            BeforeSwitchingToMap();
            var task = new SwitchToBattleTask(Logic, _battleHelper);
            task.Complete += delegate(ILoadingTask task1) {
                var switchTask = task1 as SwitchToBattleTask;
                _defs = switchTask.Defs;
                _initState = switchTask.InitState;
            };
            StartQueue(task, task);
        }

        protected override void DoEndBattle() {
            // Unsubscribing before the base end stops collecting mission progress. It also keeps
            // the missions model from holding a reference to this manager through its events.
            DataCenter.Missions.MissionProgress -= OnMissionProgress;
            DataCenter.Missions.MissionComplete -= OnMissionProgress;
            DataCenter.Missions.QuestComplete -= OnMissionProgress;

            base.DoEndBattle();
        }

        protected override ScreenBattleEntry GetScreenBattleEntry() {
            return _battleHelper.GetScreenBattleEntry();
        }

        protected override void InitBattleEndDialog(BattleEndDialog dialog, ProcessResult result) {
            var losses = GetLosses(result);
            var heroLosses = GetHeroLosses(result);
            var squads = _battleHelper.GetSquads();
            string closeButtonText = _battleHelper.GetCloseButtonText();
            // Victory passes the player's name and the collected mission types; defeat passes
            // neither.
            if (result.victory) {
                dialog.InitVictory(losses, heroLosses, _endBattleResult, Logic.Data.self.player.name, _progresssedMissions, squads, closeButtonText);
            } else {
                dialog.InitDefeat(losses, heroLosses, squads, closeButtonText, true, _endBattleResult);
            }
        }

        protected override void SendBattleStartEvent() {
            var squads = State.instance.squads;

            BattleStartEvent evt;
            // If the statistic system gives no event, nothing is sent.
            if (!StatisticSystem.TryCreateEvent(out evt)) {
                return;
            }
            FillBattleData(evt);
            FillSquadsData(evt, squads);
            StatisticSystem.SendEvent(evt);
        }

        protected override void SendBattleWonEvent() {
            var squads = State.instance.squads;

            BattleWonEvent evt;
            if (!StatisticSystem.TryCreateEvent(out evt)) {
                return;
            }

            if (_endBattleResult != null) {
                // Each reward is copied only when its key is present. Stone and iron count only
                // when the player's limit for that resource exists and is above 0.
                if (_endBattleResult.resources != null) {
                    if (_endBattleResult.resources.ContainsKey("bucks")) {
                        evt.BucksAmtReward = _endBattleResult.resources["bucks"];
                    }
                    if (_endBattleResult.resources.ContainsKey("wood")) {
                        evt.WoodAmtReward = _endBattleResult.resources["wood"];
                    }
                    if (_endBattleResult.resources.ContainsKey("product")) {
                        evt.ProductAmtReward = _endBattleResult.resources["product"];
                    }
                    if (_endBattleResult.resources.ContainsKey("stone") && Logic.Data.self.resourceLimits.ContainsKey("stone") && Logic.Data.self.resourceLimits["stone"] > 0) {
                        evt.StoneAmtReward = _endBattleResult.resources["stone"];
                    }
                    if (_endBattleResult.resources.ContainsKey("iron") && Logic.Data.self.resourceLimits.ContainsKey("iron") && Logic.Data.self.resourceLimits["iron"] > 0) {
                        evt.IronAmtReward = _endBattleResult.resources["iron"];
                    }
                }

                evt.RatingAmt = _endBattleResult.rating;
                if (_endBattleResult.healthPct.HasValue) {
                    // The percentage becomes a fraction: a healthPct of 75 gives 0.75.
                    evt.DestroyProgress = (float)(_endBattleResult.healthPct / 100.0).Value;
                }
            }
            evt.IfChestDrop = false;

            FillBattleData(evt, true);
            FillSkillData(evt);
            FillSquadsData(evt, squads);
            // The battle id is null when there is no end result.
            FillBattleEndEventData(evt, _endBattleResult != null ? _endBattleResult.battleId : null);
            StatisticSystem.SendEvent(evt);
        }

        protected override void SendBattleLostEvent() {
            var squads = State.instance.squads;

            BattleLoseEvent evt;
            if (!StatisticSystem.TryCreateEvent(out evt)) {
                return;
            }

            FillBattleData(evt, false);
            FillSkillData(evt);
            FillSquadsData(evt, squads);
            FillBattleEndEventData(evt, _endBattleResult != null ? _endBattleResult.battleId : null);
            StatisticSystem.SendEvent(evt);
        }

        public void Init(IBattleHelper helper) {
            _battleHelper = helper;
            // With a lock task, the flow continues in its Complete or Error handler. Without one,
            // as in NPC battles, switching starts immediately.
            var task = _battleHelper.TryLockMap();
            if (task != null) {
                task.Complete += OnInitialBatchComplete;
                task.Error += OnLockFailed;
            } else {
                StartSwitchingToMap();
            }
        }
    }
}
