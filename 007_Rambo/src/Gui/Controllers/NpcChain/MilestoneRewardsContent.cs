/*
 * Fills the milestone rewards dialog with one MilestoneItem per entry of the current difficulty's
 * point milestone table, in ascending point order. Items whose threshold the score has reached are
 * marked received and tinted. A progress bar is set up with the same thresholds and the current
 * points, and the list then scrolls to the received items. Clear and OnDispose remove or dispose
 * only the MilestoneItem children.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class MilestoneRewardsContent : RewardsContent
    {
        [SerializeField] private MilestoneItem _itemPrefab;
        [SerializeField] private Text _totalPointsCounter;
        [SerializeField] private RewardsInfoProgress _rewardInfoProgress;
        [SerializeField] private ColorsMap _colorsMap;

        public override string TitleKey => "npcchain_milestone_reward_dialog_title";

        protected override void OnInitialized()
        {
            _totalPointsCounter.text = "npcchain_points_counter".Localize(Score.points);

            var npcChainDiff = _logic.Queries.NpcChain.GetCurrentDifficulty(EventSlotId);
            // A difficulty without a multiplier leaves resource amounts unchanged through a factor
            // of 1.
            var rewardMultiplier = npcChainDiff.resourceRewardMultiplier.HasValue
                ? npcChainDiff.resourceRewardMultiplier.Value
                : 1d;
            var milestones = _logic.Defs.npcChains.rewardTables[npcChainDiff.pointMilestones];
            var orderedMilestones = milestones.OrderBy(z => z.Key);

            foreach (var pair in orderedMilestones)
            {
                CreateItem(pair, (float)rewardMultiplier);
            }

            var milestoneKeys = new List<int>(orderedMilestones.Count());
            
            foreach (var kvp in orderedMilestones)
            {
                milestoneKeys.Add(kvp.Key);
            }

            // The item prefab's preferred width is passed in, presumably so that the progress
            // segments line up with the milestone items.
            _rewardInfoProgress
                .Init(milestoneKeys.Count,
                    milestoneKeys,
                    _itemPrefab.gameObject.GetComponent<LayoutElement>().preferredWidth,
                    _logic.Defs.npcChains.misc.milestoneStep);
            
            _rewardInfoProgress.SetValue(Score.points);

            ScrollToReceived();
        }

        /// <summary>
        /// An item counts as received when the points reach its key. Example: with 120 points, the
        /// milestone at 100 is received and the one at 150 is not. Delimiters are always off here.
        /// </summary>
        private void CreateItem(KeyValuePair<int, string> milestone, float resourceRewardMultiplier)
        {
            var itemReceived = Score.points >= milestone.Key;
            var newItem = _itemPrefab.gameObject.InstantiateInParent<MilestoneItem>(_itemsContainer);
            newItem.Init(_logic, _dataCenter, _spritesMap, milestone.Value, resourceRewardMultiplier, itemReceived, false);

            if (itemReceived)
            {
                newItem.SetItemBackgroundColor(_colorsMap["received"]);
            }

            // Each item's hero clicks are forwarded to the inherited OnHeroClicked handler.
            newItem.HeroClicked += OnHeroClicked;
        }

        public override void Clear()
        {
            _rewardInfoProgress.Clear();
            // Only children that carry a MilestoneItem are removed, so other children of the
            // container stay.
            _itemsContainer.RemoveAllChildren(z => z.GetComponent<MilestoneItem>() != null);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // The null check allows disposal after the container is already gone.
            if (_itemsContainer != null)
            {
                _itemsContainer.GetChildren<MilestoneItem>(item => true, item => item.Dispose());
            }
        }
    }
}
