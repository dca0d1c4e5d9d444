using Elravan.Locale;
using lanvetor.rambo.defData;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tournament league with the reward for reaching it (a chest and premium currency): in the
    /// list of leagues, where the player's league and the rewards already received are marked, or
    /// at the end of a tournament, for the league the player goes to.
    /// </summary>
    public class TournamentRewardItem : MonoBehaviour
    {
        /// <summary>
        /// How the tournament ended for the player: staying in the league, reaching the next one for
        /// the first time, or dropping to the one below.
        /// </summary>
        public enum RewardType
        {
            Stay,
            FirstPromote,
            Relegate
        }

        [SerializeField] private Text _leagueName;
        [SerializeField] private Image _chestIcon;
        [SerializeField] private Text _real;
        [SerializeField] private GameObject _currentMark;
        [SerializeField] private GameObject _receivedMark;
        [SerializeField] private GameObject _promoteMark;
        [SerializeField] private GameObject _relegateMark;

        /// <summary>
        /// The reward for reaching the league: the first-time one while it has not been received.
        /// </summary>
        public void Init(ISharedLogic logic, int leagueIndex, int currentLeague, int maxLeagueRewardReceived = -1)
        {
            var leagueDef = logic.Defs.tournament.leagues[leagueIndex];
            var received = leagueIndex <= maxLeagueRewardReceived;
            var reward = !received && leagueDef.rewards.firstPromote != null
                ? leagueDef.rewards.firstPromote
                : leagueDef.rewards.promote;

            SetLeague(leagueDef);
            SetReward(logic, reward);
            _currentMark.SetActive(leagueIndex == currentLeague);
            _receivedMark.SetActive(received);
            _promoteMark.SetActive(false);
            _relegateMark.SetActive(false);
        }

        /// <summary>
        /// The league the player goes to after the tournament, with the reward for its result.
        /// </summary>
        public void Init(ISharedLogic logic, int nextLeague, int league, TournamentPromoteReward reward, RewardType rewardType)
        {
            SetLeague(logic.Defs.tournament.leagues[nextLeague]);
            SetReward(logic, reward);
            _currentMark.SetActive(nextLeague == league);
            _receivedMark.SetActive(false);
            _promoteMark.SetActive(nextLeague > league || rewardType == RewardType.FirstPromote);
            _relegateMark.SetActive(rewardType == RewardType.Relegate);
        }

        private void SetLeague(TournamentLeagueDef leagueDef)
        {
            _leagueName.text = leagueDef.name.Localize();
        }

        private void SetReward(ISharedLogic logic, TournamentPromoteReward reward)
        {
            var chestId = reward != null ? reward.chestId : null;
            _chestIcon.gameObject.SetActive(chestId != null);
            if (chestId != null)
            {
                _chestIcon.SetLoadableSprite(logic.Defs.chests[chestId].icon);
            }

            var real = reward != null ? reward.real : null;
            _real.gameObject.SetActive(real.HasValue);
            _real.text = real.HasValue ? Formatter.SplitNumber(real.Value) : null;
        }
    }
}
