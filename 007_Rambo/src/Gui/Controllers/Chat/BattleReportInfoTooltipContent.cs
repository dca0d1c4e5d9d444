/*
 * Fills a chat tooltip with a battle report: an aggressor header, the squad details and a replay
 * button. Awake wires the replay click once. Init then stores the report and callbacks,
 * instantiates the header and squad prefabs under this transform, and greys out replay by battle
 * state version. Clicking replay or a hero only invokes the stored callbacks, and a callback that
 * was never set is skipped.
 */
using System;
using Rambo.Chat;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.Events;
using evtedor.battle;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Chat
{
    internal class BattleReportInfoTooltipContent : HelpTooltipContentBase
    {
        [SerializeField] private BattleReportInfoHeader _headerPrefab;
        [SerializeField] private BattleReportSquadsInfo _squadsInfoPrefab;
        [SerializeField] private SpecialButton _replayButton;

        private ChatBattleReportData _battleReport;
        private Action _replayCallback;
        private Action<SquadHeroReportData> _gotoHeroCallback;

        void Awake()
        {
            _replayButton.onClick.AddListener(OnReplayClicked);
        }

        public void Init(ChatBattleReportData battleReport, ISharedLogic logic, Action replayCallback, Action<SquadHeroReportData> gotoHeroCallback, int? battleStateVersion = null)
        {
            _battleReport = battleReport;
            _replayCallback = replayCallback;
            _gotoHeroCallback = gotoHeroCallback;

            // Each Init call instantiates a new header and squads block.
            var header = _headerPrefab.gameObject.InstantiateInParent<BattleReportInfoHeader>(transform);
            header.Init(_battleReport.AggressorName, _battleReport.AggressorLevel, _battleReport.AggressorRating);
            // The header goes first and the squads block goes at index 1, so both sit above the
            // children already in the prefab, including the replay button.
            header.transform.SetAsFirstSibling();

            var squadsInfo = _squadsInfoPrefab.gameObject.InstantiateInParent<BattleReportSquadsInfo>(transform);
            squadsInfo.Init(_battleReport.Squads, logic, GoToHeroPresentation);
            squadsInfo.transform.SetSiblingIndex(1);

            // Replay is greyed out unless the version passed in equals State.VERSION. Passing null
            // or any other version greys it out.
            _replayButton.Desaturate(battleStateVersion != evtedor.battle.State.VERSION || battleStateVersion == null, this);
        }

        private void GoToHeroPresentation(SquadHeroReportData hero)
        {
            _gotoHeroCallback?.Invoke(hero);
        }

        private void OnReplayClicked()
        {
            _replayCallback?.Invoke();
        }
    }
}
