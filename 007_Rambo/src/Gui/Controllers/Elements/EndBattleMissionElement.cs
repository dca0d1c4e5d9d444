using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A mission quest the battle moved on, in the battle end dialog: the reward its current stage
    /// gives and the reputation it adds (hidden when it adds none).
    /// </summary>
    public class EndBattleMissionElement : MonoBehaviour
    {
        [SerializeField] private DailyQuestRewardElement _reward;
        [SerializeField] private Text _reputation;

        public void Init(ISharedLogic logic, MissionQuestState questState)
        {
            _reward.gameObject.SetActive(questState.reward != null);
            if (questState.reward != null)
            {
                _reward.Init(logic.Defs, questState.reward);
            }

            var reputation = questState.reputationReward;
            _reputation.gameObject.SetActive(reputation.HasValue);
            if (reputation.HasValue)
            {
                _reputation.text = "+" + reputation.Value;
            }
        }
    }
}
