/*
 * Shows the result of a finished tournament season. Show classifies the player as promoted,
 * relegated or staying from their position divided by the total number of players, picks the
 * matching reward from the current league's defs, and fills the headline, reward item and button
 * text. ReceiveRewardClick then claims the reward through a logic command, opens a chest if the
 * reward has one, and sends the command batch. Init must run before both methods, since they use
 * the stored data center and logic.
 */
using Rambo.Fx.Chest;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentFinished: MonoBehaviour
    {
        [SerializeField]
        TournamentRewardItem    _reward;
        [SerializeField]
        Text                    _topText;
        [SerializeField]
        Text                    _receiveButtonText;
        IDataCenter             _dataCenter;
        ISharedLogic            _logic;
        int                     _tournamentPosition;

        public void Init(IDataCenter dataCenter, ISharedLogic logic, Sprite[] leagueIcons)
        {
            _dataCenter = dataCenter;
            _logic = logic;
        }

        public void Show()
        {
            var defs = _dataCenter.Defs;
            var tData = _dataCenter.Data.self.tournament;
            var league = tData.league;
            var result = tData.current.result;
            _tournamentPosition = result.position;
            // The position is compared as a fraction of the total, for example position 4 of total
            // 100 gives 0.04.
            var ratio = (double)_tournamentPosition / (double)result.total;
            var received = tData.maxLeagueRewardReceived;
            var diff = 0;
            var currentLeagueDef = defs.tournament.leagues[league];
            TournamentPromoteReward leagueReward;
            var rewardType = Rambo.Gui.Controllers.Elements.TournamentRewardItem.RewardType.Stay;

            // Below the promote threshold the player moves up one league. In the last league diff
            // stays 0, so the headline reads unchanged, but a promote reward is still chosen.
            if (ratio < defs.tournament.leaguePromoteMaxPositionPercent)
            {
                var lastLeague = league >= defs.tournament.leagues.Length - 1;

                if (!lastLeague)
                {
                    diff = 1;
                }

                // The first-promote reward applies when it is defined and maxLeagueRewardReceived
                // is below the current league, for example league 3 with 2 received. Otherwise the
                // regular promote reward is used.
                if (currentLeagueDef.rewards.firstPromote != null && received < league)
                {
                    rewardType = Rambo.Gui.Controllers.Elements.TournamentRewardItem.RewardType.FirstPromote;
                }

                leagueReward = rewardType == Rambo.Gui.Controllers.Elements.TournamentRewardItem.RewardType.FirstPromote ?
                    currentLeagueDef.rewards.firstPromote : currentLeagueDef.rewards.promote;
            }
            else if (ratio >= defs.tournament.leagueRelegateMinPositionPercent)
            {
                // At or above the relegate threshold the player drops one league unless already in
                // league 0. The relegate reward and type apply in both cases.
                if (league > 0)
                {
                    diff = -1;
                }

                leagueReward = currentLeagueDef.rewards.relegate;
                rewardType = Rambo.Gui.Controllers.Elements.TournamentRewardItem.RewardType.Relegate;
            }
            else
            {
                // Between the two thresholds the stay reward is used with the default Stay type.
                leagueReward = currentLeagueDef.rewards.stay;
            }

            // Headlines show position + 1, so a stored position of 0 reads as 1.
            switch (diff)
            {
                case -1:
                    _topText.text = "tournament_finished_league_relegated".Localize(_tournamentPosition + 1);
                    break;

                case 1:
                    _topText.text = "tournament_finished_league_promoted".Localize(_tournamentPosition + 1);
                    break;

                default:
                    _topText.text = "tournament_finished_league_unchanged".Localize(_tournamentPosition + 1);
                    break;
            }

            // The league after the move, equal to the current league when diff is 0.
            var nextLeague = league + diff;
            _reward.Init(_logic, nextLeague, league, leagueReward, rewardType);

            // With no reward, or one with neither chestId nor real, the button reads as a plain
            // continue.
            var notRewarded = leagueReward == null || (leagueReward.chestId == null && leagueReward.real == null);
            _receiveButtonText.text = (notRewarded ? "continue_button" : "tournament_finished_league_receive_button").Localize();
        }

        public void ReceiveRewardClick()
        {
            _logic.Commands.ReceiveTournamentReward((defs) =>
            {
                                
                // A chest opens only when the command returns a reward with a chestId. SendBatch
                // runs in the callback whatever the command returned.
                if (defs != null) {

                    if (defs.chestId != null) {
                        new OpenChestManager(_logic).OpenChest(defs.chestId);
                    }
                }

                _logic.SendBatch();
            });
        }
    }
}
