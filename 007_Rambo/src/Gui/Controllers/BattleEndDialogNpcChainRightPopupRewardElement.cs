/*
 * Fills one reward slot in the NPC chain battle-end popup, either as a reward just earned or as a
 * preview of the next one. InitStreak and InitPoints are the entry points and must run first,
 * since they store the data center that the later helpers read. When the reward was received, the
 * slot initializes the milestone item with that reward, and for points it also plays hero-part
 * chest effects. Otherwise it looks up the next milestone, replaces the title value with the
 * amount still missing, and builds a localized hint from that value. ShowTimer can be called
 * separately to start the countdown bar.
 */
using System.Linq;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Gui.Data;
using Elravan.Locale;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class BattleEndDialogNpcChainRightPopupRewardElement : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _titleAchievedContainer;

        [SerializeField]
        private Text _titleAchievedValue;

        [SerializeField]
        private Text _titleAchievedLabel;

        [SerializeField]
        private Text _bottomTitle;

        [SerializeField]
        private RectTransform _rewardContainer;

        [SerializeField]
        private RectTransform _previewContainer;

        [SerializeField]
        private RectTransform _timerContainer;

        [SerializeField]
        private TimeProgressBar _timeLeftValue;

        [SerializeField]
        private SpritesMap _spritesMap;

        [SerializeField]
        private Image _pointsIcon;

        [SerializeField]
        private NpcScreenRewardsPreview _npcScreenRewardPreview;

        [SerializeField]
        private MilestoneItem _milestoneItem;

        [SerializeField]
        private Text _previewHint;

        [SerializeField]
        private RectTransform _previewHintContainer;

        [SerializeField]
        private Image _previewHintPointsIcon;

        /// <summary>
        /// Localization key for the streak hint; the points hint uses its own key in
        /// InitPreviewHints.
        /// </summary>
        private const string hintKeyMessage = "battle_end_preview_left_hint";

        private IDataCenter _dataCenter;

        public void InitStreak(ISharedLogic logic, IDataCenter dataCenter, string rewardDefId, string eventId,
            string streakValue, bool recieved, System.Action onRewardLostCallback)
        {
            _dataCenter = dataCenter;
            _pointsIcon.gameObject.SetActive(false);

            _titleAchievedValue.text = streakValue;
            // A received streak reward shows the given reward with the event's multiplier and
            // keeps streakValue as the title; otherwise a preview of the next streak milestone is
            // shown.
            if (recieved)
            {
                InitRewardDetails(logic, dataCenter, rewardDefId,
                    _dataCenter.NpcChainsModel.GetRewardMultiplier(eventId), onRewardLostCallback);
            }
            else
            {
                _titleAchievedLabel.gameObject.SetActive(false);
                // This must run before InitPreviewHints, because the hint is localized from the
                // title text that this call overwrites with the days left. If no milestone is
                // available, the call returns early and the hint uses streakValue as passed.
                ShowStreakRewardPreview(logic, dataCenter, eventId, onRewardLostCallback);
                InitPreviewHints(false);
            }
        }

        private void ShowStreakRewardPreview(ISharedLogic logic, IDataCenter dataCenter, string eventId,
            System.Action onRewardLostCallback, string hintKey = null)
        {
            _bottomTitle.gameObject.SetActive(false);


            // The reward table is chosen by the streak-milestone key of the event's current
            // difficulty, and its keys are streak counts.
            var difficulty = logic.Queries.NpcChain.GetCurrentDifficulty(eventId);
            var chainRewards = logic.Defs.npcChains.rewardTables[difficulty.streakMilestones];

            if (!_dataCenter.NpcChainsModel.StreakMilestoneAvailable(eventId))
            {
                return;
            }

            var nextStreakMilestone = _dataCenter.NpcChainsModel.GetNextStreakMilestone(eventId);
            // Example: next milestone 7 with an active streak of 4 gives 3 days still to go, and
            // that number becomes the title value.
            var awaitDays = nextStreakMilestone - _dataCenter.NpcChainsModel.GetActiveStreak(eventId);

            _titleAchievedValue.text = awaitDays.ToString();
            // Previews pass checkResourceCapacity as false, whereas received rewards use the
            // default of true.
            InitRewardDetails(logic, dataCenter, chainRewards[nextStreakMilestone],
                _dataCenter.NpcChainsModel.GetRewardMultiplier(eventId), onRewardLostCallback, false);
        }

        public void ShowMilestoneRewardPreview(ISharedLogic logic, IDataCenter dataCenter, string eventId,
            System.Action onRewardLostCallback, string hintKey = null)
        {
            var currentPoints = logic.Data.self.npcChainScores[eventId].points;

            var difficulty = logic.Queries.NpcChain.GetCurrentDifficulty(eventId);
            var chainRewards = logic.Defs.npcChains.rewardTables[difficulty.pointMilestones];

            // When no key exceeds the current points, every point milestone has been passed; the
            // method then returns without hiding the bottom title or showing any reward.
            if (!chainRewards.Any(z => z.Key > currentPoints))
            {
                return;
            }

            _bottomTitle.gameObject.SetActive(false);

            // This takes the first entry in the table's enumeration order whose key is above the
            // current points. For example, keys 100, 250 and 500 with 180 points pick 250, so
            // awaitPoints is 70.
            var milestone = chainRewards.First(z => z.Key > currentPoints);
            var awaitPoints = milestone.Key - currentPoints;

            _titleAchievedValue.text = awaitPoints.ToString();
            InitRewardDetails(logic, dataCenter, milestone.Value, _dataCenter.NpcChainsModel.GetRewardMultiplier(eventId),
                onRewardLostCallback, false);
        }

        public void InitPoints(IGuiManager guiManager, ISharedLogic logic, IDataCenter dataCenter, string rewardDefId,
            float resourceRewardMultiplier, string eventId,string pointsValue,
            bool recieved, System.Action onRewardLostCallback)
        {
            _dataCenter = dataCenter;
            _titleAchievedLabel.gameObject.SetActive(false);
            // Moves the value text to the end of its parent's child order, now that the label
            // beside it is hidden.
            _titleAchievedValue.transform.SetAsLastSibling();
            _titleAchievedValue.text = pointsValue;

            if (!recieved)
            {
                ShowMilestoneRewardPreview(logic, dataCenter, eventId, onRewardLostCallback);
                InitPreviewHints(true);
                return;
            }

            InitRewardDetails(logic, dataCenter, rewardDefId, resourceRewardMultiplier, onRewardLostCallback);

            // Effects play only after the milestone item has been set up with the received reward.
            ShowRecieveEffects(logic, guiManager, rewardDefId);
        }

        private void ShowRecieveEffects(ISharedLogic logic, IGuiManager guiManager, string rewardDefId)
        {
            var rewardDef = logic.Defs.npcChains.rewards[rewardDefId];

            var openChestManager = new OpenChestManager(logic);
            if (rewardDef.heroParts != null)
            {
                foreach (var heroPartType in rewardDef.heroParts)
                {
                    var heroPartId = heroPartType.Key;

                    // A missing heroParts dictionary or a missing key counts as 0 owned parts.
                    var oldHeroPartValue = logic.Data.self.heroParts != null &&
                                           logic.Data.self.heroParts.ContainsKey(heroPartId)
                        ? logic.Data.self.heroParts[heroPartId]
                        : 0;
                    // The chest animation plays only when the owned count is below the reward's
                    // value for that part. For example, owning 2 against a value of 5 plays it,
                    // while owning 5 skips it.
                    var isCollected = oldHeroPartValue < heroPartType.Value;
                    if(!isCollected){
                        continue;
                    }

                    // Each qualifying hero part gets its own chest result, built from a client
                    // result that the shared-logic queries produce.
                    openChestManager.ShowChestResult(new[]
                        {new OpenChestResult(new CollectHeroPartsResult(logic.Queries.GetFakeAddHeroPartsClientResult(
                            heroPartId, heroPartType.Value, isCollected)))});
                }
            }
        }

        private void InitPreviewHints(bool isPoints)
        {
            // The preview swaps the achieved-title block for the hint block. The points icon
            // appears only in the points variant.
            _titleAchievedContainer.gameObject.SetActive(false);
            _previewHintContainer.gameObject.SetActive(true);

            _previewHintPointsIcon.gameObject.SetActive(isPoints);
            // The title text passed as the format argument is by now the remaining amount, unless
            // the preview returned early.
            _previewHint.text = (isPoints
                ? "battle_end_preview_left_hint_points"
                : hintKeyMessage).Localize(_titleAchievedValue.text);
        }

        private void InitRewardDetails(ISharedLogic logic, IDataCenter dataCenter, 
            string rewardDefId, float resourceRewardMultiplier, System.Action onRewardLostCallback, bool checkResourceCapacity = true)
        {
            // The milestone item is hidden until this call, which is made for both received
            // rewards and previews.
            _milestoneItem.gameObject.SetActive(true);
            _milestoneItem.Init(logic, dataCenter, _spritesMap, rewardDefId, resourceRewardMultiplier, false, true,
                onRewardLostCallback, checkResourceCapacity);
        }

        public void ShowTimer(long total, long elapsed = 0)
        {
            _timerContainer.gameObject.SetActive(true);
            // elapsed defaults to 0, so the bar starts from the full total unless an offset is
            // given.
            _timeLeftValue.StartTick(total, elapsed);
        }

        private void OnDestroy()
        {
            Dispose();
        }

        public void Dispose()
        {
        }
    }
}
