/*
 * Shows a preview of the next NPC chain milestone reward for one event. Init clears previews
 * created earlier and stores the logic, data center and event id. ShowMilestoneRewardPreview then
 * finds the first milestone above the player's points and builds preview elements for that
 * milestone's reward, up to a configurable number. Each created element switches the rewards
 * container on and the no-more-rewards hint off, while clearing does the reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class NpcScreenRewardsPreview : MonoBehaviour
    {
        [SerializeField]
        private GameObject _rewardsContainerObject;
        [SerializeField]
        private Text _noMoreRewardsHint;
        /// <summary>
        /// Limit on preview elements per milestone. Resources and refill are counted differently;
        /// see InitPreviewNextMilestoneElements.
        /// </summary>
        [Range(1, 5)]
        [SerializeField]
        private int _maxRewardsPreviewCount = 1;
        [SerializeField]
        private Text _pointsLeftForNextRewardValue;
        [SerializeField]
        private Text _pointsLeftForNextRewardLabel;
        [SerializeField]
        private RectTransform _specialRewardPreviewContainer;
        [SerializeField]
        private RewardElement _specialRewardPrefab;
        [SerializeField]
        private WorkshopAbilitiesCardElement _heroAbilitiesCardElement;
        [SerializeField]
        private Image _pointsIcon;
        [SerializeField]
        private SpritesMap _spritesMap;
        [SerializeField]
        private RewardElement _chestlikeItem;
        [SerializeField]
        private AnimatedHeroStars _stars;


        private string _eventId;
        private ISharedLogic _logic;
        private IResource<Sprite> _spriteLoader;
        private IDataCenter _dataCenter;


        public void Init(ISharedLogic logic, IDataCenter dataCenter, string eventId, SpritesMap overrideSpritesMap = null)
        {
            // Clearing first removes previews left from an earlier event before the new id is
            // stored.
            Clear();
            _dataCenter = dataCenter;
            gameObject.SetActive(true);
            _eventId = eventId;
            _logic = logic;
            // A null override keeps the serialized sprites map.
            if (overrideSpritesMap != null)
                _spritesMap = overrideSpritesMap;
        }

        public void ShowMilestoneRewardPreview(string hintKey = null, bool showIfNoRewards = false)
        {
            var currentPoints = _logic.Data.self.npcChainScores[_eventId].points;
            var chainDifficulty = _logic.Queries.NpcChain.GetCurrentDifficulty(_eventId);
            var milestones = _logic.Defs.npcChains.rewardTables[chainDifficulty.pointMilestones];
            // Milestone keys are point thresholds and the values are reward ids.
            var anyLeft = milestones.Any(z => z.Key > currentPoints);
            if (!anyLeft)
            {
                // Clear in Init already hid the rewards, so this flag only repeats that. Without
                // the flag, the method returns without changing the view.
                if (showIfNoRewards)
                    SetRewardsVisible(false);

                return;
            }
            // Takes the first threshold above the current points, in enumeration order. Example:
            // 250 points with thresholds 100, 300 and 500 gives 300, with 50 points left.
            var left = milestones.First(z => z.Key > currentPoints);
            var pointsLeft = left.Key - currentPoints;
            InitPreviewNextMilestoneElements(left.Value, pointsLeft, true, _dataCenter.NpcChainsModel.GetRewardMultiplier(_eventId), hintKey);
        }

        private void Clear()
        {
            SetRewardsVisible(false);

            // Only active children that have a RewardElement are destroyed. Inactive children and
            // children without that component stay.
            _specialRewardPreviewContainer.transform.RemoveAllChildren(z => z.activeSelf && z.GetComponent<RewardElement>() != null);
        }

        private void SetRewardsVisible(bool visible)
        {
            if (_rewardsContainerObject != null)
                _rewardsContainerObject.SetActive(visible);

            if (_noMoreRewardsHint != null)
                _noMoreRewardsHint.gameObject.SetActive(!visible);

        }

        /// <summary>
        /// Adds previews category by category in the order heroes, hero parts, abilities, chests,
        /// consumables, resources, refill. It counts each element and returns as soon as the count
        /// reaches the limit.
        /// </summary>
        private void InitPreviewNextMilestoneElements(string nextMilestoneRewardId, int left, bool showPointsIcon, float resourceRewardMultiplier, string hintKey = null)
        {
            _pointsIcon.gameObject.SetActive(showPointsIcon);
            var reward = _logic.Defs.npcChains.rewards[nextMilestoneRewardId];
            _pointsLeftForNextRewardLabel.text = (hintKey ?? "npcchain_reward_preview_first_row_message").THashAutoLocalize(string.Empty);
            _pointsLeftForNextRewardValue.text = Formatter.SplitNumber(left);
            var count = 0;
            if (reward.heroes != null)
            {
                foreach (var heroReward in reward.heroes)
                {
                    var data = _logic.Defs.heroes[heroReward.defId];
                    // Heroes show their fusion counter as stars instead of a number, using 0 when
                    // the counter is absent.
                    LoadAndSetChestRewardIconWithCounter(data.smallIcon, heroReward.boost?.fusionCounter ?? 0, true, true);
                    if (++count >= _maxRewardsPreviewCount)
                        return;
                }
            }

            if (reward.heroParts != null)
            {
                foreach (var heroPart in reward.heroParts)
                {
                    var data = _logic.Defs.heroes[heroPart.Key];
                    LoadAndSetChestRewardIconWithCounter(data.smallIcon, heroPart.Value, false, true);
                    if (++count >= _maxRewardsPreviewCount)
                        return;
                }
            }

            // Abilities are skipped entirely when no card template is assigned, and then they do
            // not count toward the limit.
            if (reward.heroAbilities != null && _heroAbilitiesCardElement != null)
            {
                foreach (var ability in reward.heroAbilities)
                {
                    CreateAbilityRewardPreview(ability);
                    if (++count >= _maxRewardsPreviewCount)
                        return;
                }
            }

            if (reward.chests != null)
            {
                foreach (var chest in reward.chests)
                {
                    var data = _logic.Defs.chests[chest.Key];
                    SetupChestReward(data, chest.Value);
                    if (++count >= _maxRewardsPreviewCount)
                        return;
                }
            }

            if (reward.consumables != null)
            {
                foreach (var consumable in reward.consumables)
                {
                    CreateSpecialRewardPreview(new KeyValuePair<string, int>(_logic.Defs.heroBoostConsumables[consumable.Key].icon, consumable.Value), 1);
                    if (++count >= _maxRewardsPreviewCount)
                        return;
                }
            }

            if (reward.resources != null)
            {
                // Only the first resource is shown, and it does not increase the count.
                var res = reward.resources.First();
                CreateSpecialRewardPreview(res, resourceRewardMultiplier, _spritesMap[res.Key]);
                // Refill is added only when at least two slots remain. Example: a limit of 3 after
                // one hero leaves 2, so refill follows. A limit of 2 leaves 1, so the method stops
                // here.
                if (_maxRewardsPreviewCount - count < 2)
                    return;
            }


            if (reward.refill.HasValue)
            {
                // The empty key is not used, because a sprite is passed.
                CreateSpecialRewardPreview(new KeyValuePair<string, int>(string.Empty, reward.refill.Value), 1f, _spritesMap["refill"]);
            }
        }

        private void CreateSpecialRewardPreview(KeyValuePair<string, int> reward, float multiplier, Sprite sprite = null)
        {
            // Without a sprite, the key is used as an icon id. In both cases the value is
            // multiplied and then truncated toward zero, so 5 times 1.5 shows 7.
            if (sprite == null)
                _specialRewardPrefab.gameObject.InstantiateInParent<RewardElement>(_specialRewardPreviewContainer).Init(reward.Key, (int)(reward.Value * multiplier));
            else
                _specialRewardPrefab.gameObject.InstantiateInParent<RewardElement>(_specialRewardPreviewContainer).Init(sprite, (int)(reward.Value * multiplier));

            SetRewardsVisible(true);
        }

        private void LoadAndSetChestRewardIconWithCounter(string iconId, int count, bool countAsStars = false, bool showBackground = false)
        {
            var newElement = _chestlikeItem.gameObject.InstantiateInParent<RewardElement>(_specialRewardPreviewContainer);
            // Star rewards pass a null count so that no number is shown. The stars child added
            // below shows the count instead.
            if (countAsStars)
            {
                newElement.Init(iconId, null);
            }
            else
            {
                newElement.Init(iconId, count);
            }
            newElement.ShowIconBackground(showBackground);

            if (countAsStars)
            {
                var stars = _stars.gameObject.InstantiateInParent<AnimatedHeroStars>(newElement.gameObject);
                stars.Init(count, TextAnchor.MiddleCenter, new Vector2(10, 10));
            }

            SetRewardsVisible(true);
        }

        private void SetupChestReward(ChestDef def, int count)
        {
            // Chests reuse the chest-like template with a plain counter and no background.
            LoadAndSetChestRewardIconWithCounter(def.icon, count);
        }

        private void CreateAbilityRewardPreview(HeroAbilityReward ability)
        {
            var element = _heroAbilitiesCardElement.gameObject.InstantiateInParent<WorkshopAbilitiesCardElement>(_specialRewardPreviewContainer);
            element.Init(_logic, ability.defId, ability.level);
            element.SetQuantity(ability.count);

            SetRewardsVisible(true);
        }
    }
}
