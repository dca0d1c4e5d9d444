/*
 * Fills a clan-war battle report panel from a BattleReport and lets the player watch its replay.
 * Init runs the base setup first, then shows attacker and defender names and levels, the result
 * icon, side colors and the squad and stat rows. Whether our clan was the aggressor decides the
 * colors, which clan is queried for the defender and the squads title. For base battles the
 * defender's name and level arrive later through SetupDefenderClanInfo. OnReplayClicked starts a
 * replay request; OnReplayLoaded and OnError each hide the overlay it shows and detach both
 * handlers.
 */
using System.Collections.Generic;
using Rambo.Battle;
using Rambo.Chat;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using Elravan.Rambo.Resources;
using lanvetor.rambo.battleReport;
using Elravan.Locale;
using lanvetor.rambo.clanData;
using Elravan.Server;
using System;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarBattle : BattleReportInfoBase
    {
        /// <summary>
        /// One stat row holding a label, an icon and a value; the panel's rows come from the
        /// inspector-filled _stats list.
        /// </summary>
        [System.Serializable]
        public class Stat
        {
            public Text text;
            public Image image;
            public Text value;
        }

        #region Fields

        [SerializeField]                private Text _attackerLevel		            = null;
        [SerializeField]                private Text _attackerName                  = null;
        [SerializeField]                private Text _defenderLevel		            = null;
        [SerializeField]                private Text _defenderName                  = null;
        [SerializeField]                private Text _attackedTitle                 = null;
        [SerializeField]                private Text _squadsTitle                   = null;
        [SerializeField]                private GameObject      _squadReportCellPrefab      = null;
        [SerializeField]                private GameObject      _squadReportCellContainer   = null;
        [SerializeField]                private Image           _resultIcon                 = null;
        [SerializeField]                private Image           _attackerSlot               = null;
        [SerializeField]                private Image           _defenderSlot               = null;
        [SerializeField]                private GameObject      _revengeBlock                = null;
        [SerializeField]                private GameObject      _replayButton               = null;
        [SerializeField]                private FacebookButton  _shareButton                = null;
        [SerializeField]                private GameObject      _arrowLeft                  = null;
        [SerializeField]                private GameObject      _arrowDown                  = null;
        [SerializeField]                private RectTransform   _unfinishedBlock             = null;
        /// <summary>
        /// Set only while a replay request is running; both replay handlers hide the overlay and
        /// reset this to null.
        /// </summary>
        private BlockingOverlay _blockingOverlay                                            = null;
        /// <summary>
        /// Init writes entries 0 and 1 and SetColorScheme recolors every entry, so the list must
        /// hold at least two rows or Init throws.
        /// </summary>
        [SerializeField] List<Stat> _stats;
        [SerializeField]                private SpritesMap _spritesMap                      = null;
        [SerializeField]                private ColorsMap  _colorMap                        = null;
        #endregion
        #region Methods

        /// <summary>
        /// The share button is disposed before the base teardown runs.
        /// </summary>
        protected override void OnDestroy()
        {
            _shareButton.Dispose();

            base.OnDestroy();
        }

        private void InitUnfinished()
        {
            _unfinishedBlock.gameObject.SetActive(true);
            _squadReportCellContainer.gameObject.SetActive(false);
            _revengeBlock.gameObject.SetActive(false);
        }

        public override void Init( IGuiManager guiManager, BattleReport battleReport, Rambo.SharedLogic.ISharedLogic sharedLogic, Rambo.Services.ModelServices.IDataCenter dataCenter, TouchOutsideHandler touchOutsideHandler = null, BattleReportCell.CreateInfoMode mode = BattleReportCell.CreateInfoMode.None)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            // Stored levels are shown plus one, so an aggressorLevel of 4 displays as "5".
            _attackerLevel.text = (_battleReport.aggressorLevel + 1).ToString();
            _attackerName.text = _battleReport.aggressorName;

            // Compares the aggressor clan with the player's own clan.
            bool isOurClanAggressor = _battleReport.aggressorClanId == _sharedLogic.Clan.id;

            // Carrier battles get the success icon whatever the success flag holds.
            if (_battleReport.success || _battleReport.IsCarrierBattle())
                _resultIcon.sprite = _spritesMap["succesResult"];
            else
                _resultIcon.sprite = _spritesMap["failResult"];

            SetColorScheme(isOurClanAggressor);

            // The report type chooses where the defender comes from: carrier battles show a
            // localized label and the target level, and base battles query clan data. Any other
            // type leaves the defender fields as the prefab has them.
            if (_battleReport.type == "clanWarBattleCarrier")
            {
                _defenderName.text = "carrier".Localize();
                _defenderLevel.text = (_battleReport.targetLevel + 1).ToString();
            }
            else if (_battleReport.type == "clanWarBattleBase")
            {
                // If our clan attacked, the defender is the target clan; otherwise our own clan
                // was the one attacked, so its id is used.
                var defenderClanId = isOurClanAggressor ? _battleReport.targetClanId : _sharedLogic.Clan.id;

                if (!string.IsNullOrEmpty(defenderClanId))
                {
                    // The result is delivered to SetupDefenderClanInfo, possibly after Init has
                    // already returned.
                    _dataCenter.ClanManager.GetClanInfo(defenderClanId, true, SetupDefenderClanInfo, false);
                }
                else
                {
                    // With no clan id to look up, the defender slot is hidden.
                    _defenderSlot.gameObject.SetActive(false);
                }
            }

            _revengeBlock.SetActive(_battleReport.canRevenge);
            // Shown for any non-null battleId; OnReplayClicked also handles an empty id, with a
            // dialog.
            _replayButton.SetActive(_battleReport.battleId != null);

            // unfinished is nullable; only true takes the short path, while null and false both
            // build the full report.
            if (battleReport.unfinished != null)
            {
                if (battleReport.unfinished == true)
                {
                    InitUnfinished();
                    // Returning here skips the squad cells, arrows, stats and squads title;
                    // InitUnfinished also hides the revenge block enabled just above.
                    return;
                }
            }

            foreach (var squadReport in _battleReport.squads)
            {
                // One SquadReportCell per squad, created under the container; tapping a hero in a
                // cell calls GoToHeroPresentation.
                var cell = _squadReportCellPrefab.InstantiateInParent<SquadReportCell>(_squadReportCellContainer.transform, false);
                cell.Init(SquadReportData.Create(squadReport), _sharedLogic, GoToHeroPresentation);
            }

            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }

            _stats[0].text.text = "stat_damage".Localize();
            _stats[0].image.sprite = _spritesMap.GetSprite("damage");
            // A missing damage value shows as 0; the value is cast to long before formatting, as
            // is points below.
            _stats[0].value.text = Formatter.SplitNumber((long)_battleReport.damage.GetValueOrDefault());

            _stats[1].text.text = "stat_points".Localize();
            _stats[1].image.sprite = _spritesMap.GetSprite("points");
            _stats[1].value.text = Formatter.SplitNumber((long)_battleReport.points.GetValueOrDefault());

            // The title is only replaced when we attacked; otherwise the prefab's text stays.
            if (isOurClanAggressor)
            {
                _squadsTitle.text = "battle_report_info_squads_title_2".Localize();
            }
        }

        private void GoToHeroPresentation(SquadHeroReportData hero)
        {
            _guiManager.TryGetOrCreate<ScreenHeroPresentation>(Elravan.Gui.DisplayMode.Screen).Init(hero);
        }

        private void SetupDefenderClanInfo(Rambo.Models.ClanInfoManager.ClanInfo victimClanInfo)
        {
            // The clan query can answer after this panel is destroyed; Unity's overloaded == makes
            // a destroyed object compare equal to null, so the callback stops here instead of
            // touching dead components.
            if (this == null || gameObject == null || _battleReport == null || _defenderName == null)
            {
                return;
            }
            
            Rambo.Models.ClanInfoManager.ClanMemberInfo clanMemberInfo = null;

            // The defender player is looked up by targetId among the clan's members; if absent,
            // the defender name and level keep their previous text.
            if (!string.IsNullOrEmpty(_battleReport.targetId) && victimClanInfo.memberInfos.ContainsKey(_battleReport.targetId))
            {
                clanMemberInfo = victimClanInfo.memberInfos[_battleReport.targetId];
            }

            if (clanMemberInfo != null)
            {
                // The level is derived from the member's experience and shown plus one, matching
                // the attacker.
                _defenderLevel.text = (_sharedLogic.Queries.GetLevel(clanMemberInfo.playerInfo.Experience) + 1).ToString();
                _defenderName.text = clanMemberInfo.playerInfo.Name;
            }
        }

        private void SetColorScheme(bool isOurClanAggressor)
        {
            // Our side gets the allies color and the other side the enemies color; the title and
            // every stat label get the positive or negative event color.
            _attackerSlot.color = isOurClanAggressor ? _colorMap["allies"] : _colorMap["enemies"];
            _defenderSlot.color = isOurClanAggressor ? _colorMap["enemies"] : _colorMap["allies"];
            _attackedTitle.color = isOurClanAggressor ? _colorMap["positiveEvent"] : _colorMap["nagativeEvent"];
            foreach (var stat in _stats)
            {
                stat.text.color = isOurClanAggressor ? _colorMap["positiveEvent"] : _colorMap["nagativeEvent"];
            }
        }

        protected override void InitBattleReportPosting( out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine )
        {
        	isNpc		= false;
            isAttack	= false;
            isRevenge	= false;
        	// isMine is true when the target map differs from the player's primary map; the other
        	// flags are always false here.
        	isMine		= ( _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap );
        }

        public void OnReplayClicked()
        {
            // A null or empty battleId shows an OK dialog instead of starting a request.
            if (!string.IsNullOrEmpty(_battleReport.battleId))
            {
                _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);
                Rambo.Battle.Initialization.LoadReplayRequest request = new Rambo.Battle.Initialization.LoadReplayRequest(_battleReport.battleId);
                // Both handlers are attached before Start so neither outcome is missed.
                request.Complete += OnReplayLoaded;
                request.Error += OnError;
                request.Start();
            }
            else
            {
                var dlg = _guiManager.ShowDialog<SimpleDialog>();
                dlg.InitOkDialog("clan_war_units_badreplay_title".Localize(), "clan_war_units_badreplay_text".Localize(), "ok_button".Localize(), false);
            }
        }

        public void OnPreviewClicked()
        {
            GameStateManager.MapBattleReportPreview((int)_battleReport.id, _battleReport.aggressorMapId);
        }

        private void OnReplayLoaded(HttpRequest request)
        {
            // Both handlers are detached so the finished request no longer references this panel.
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null)
                BlockingOverlay.Hide(_guiManager);
            _blockingOverlay = null;
            Rambo.Battle.Initialization.IReplayDataProvider replayDataProvider;

            // On success this returns null and fills replayDataProvider; otherwise it has already
            // shown a dialog and the replay is not started.
            var errorDialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out replayDataProvider);
            if (errorDialog == null)
            {
                GameStateManager.WatchReplay(_battleReport.aggressorName, replayDataProvider);
            }
        }

        private void OnError(HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null)
                BlockingOverlay.Hide(_guiManager);
            _blockingOverlay = null;
            // Pairs the ReplayError code with the request's own error code for the reload dialog.
            GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode));
        }
        #endregion

    }
}
