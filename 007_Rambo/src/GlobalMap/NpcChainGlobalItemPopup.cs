/*
 * Regular NPC chain popup that adds a streak reward line and also writes the attack cost to the
 * attack button.
 */
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public class NpcChainGlobalItemPopup : NpcChainGlobalItemPopupBase
    {
        [SerializeField] private Text _priceAttackButtonText;

        [SerializeField] private Text _rewardBonusValue;

        [SerializeField] private RectTransform _streakContainer;

        public void SetStreakRewardPoints(int? points)
        {
            // A null value prints "+0" and hides the streak container.
            _rewardBonusValue.text = string.Format("+{0}", points.HasValue ? points.Value : 0);
            _streakContainer.gameObject.SetActive(points.HasValue);
        }

        protected override void InitAttackPrice(int attackCost)
        {
            // Keeps the base's reset button text and also fills the attack button.
            base.InitAttackPrice(attackCost);
            _priceAttackButtonText.text = Formatter.SplitNumber(attackCost);
        }
    }
}
