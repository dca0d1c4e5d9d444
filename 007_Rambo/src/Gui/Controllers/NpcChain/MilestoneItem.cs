/*
 * Builds the on-screen reward list for one milestone from a chain-event reward definition looked
 * up by id. Resources go into their own container, while refills, consumables, hero abilities,
 * chests, hero parts and heroes are spread over two special rows. Init must run first: it stores
 * the dependencies, then InitAllRewards shows the base rewards and, when the additional-rewards
 * feature is available, each additional reward set with its required tier level. Special elements
 * are created through a nested factory that wraps each one in an additional-reward wrapper told
 * about that tier. Row placement depends on the first row's child count and on the shared
 * _useSecondRawForChestsFirst flag. Hero and hero-part elements raise HeroClicked with the hero
 * def id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class MilestoneItem : MonoBehaviour, IDisposable
    {
        [SerializeField] private RewardElement _resourceRewardElementPrefab;
        [SerializeField] private RewardElement _specialRewardElementPrefab;
        [SerializeField] private WorkshopAbilitiesCardElement _heroAbilityRewardElementPrefab;
        [SerializeField] private RectTransform _resourcesContainer;
        [SerializeField] private RectTransform _specialFirstRow;
        [SerializeField] private RectTransform _specialSecondRow;
        [SerializeField] private Image _itemBackground;
        [SerializeField] private RewardElement _chestLikeRewardItem;
        [SerializeField] private GameObject _rowsDelimiter;
        [SerializeField] private AnimatedHeroStars _heroStars;
        [SerializeField] private RewardElement _heroItem;
        /// <summary>
        /// When set in the inspector, reward sets whose required tier is not reached are left out
        /// entirely instead of being shown with their tier requirement.
        /// </summary>
        [SerializeField] private bool _availableRewardsOnly;
        /// <summary>
        /// Created on the first CreateRewardElement call and reused for every later element of this
        /// item.
        /// </summary>
        private RewardElementFactory _rewardElementFactory;
        private SpritesMap _spritesMap;
        private lanvetor.rambo.defData.DefData _defs;
        private bool _addDelimiters = false;
        /// <summary>
        /// Set as soon as an ability or special item is placed, so that chests and heroes placed
        /// afterwards prefer the second row while it holds fewer than two children.
        /// </summary>
        private bool _useSecondRawForChestsFirst = false;
        private bool _checkResourceCapacity;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private lanvetor.rambo.defData.ChainEventRewardDef _rewardDef;
        /// <summary>
        /// Invoked at most once per resources reward, and only when at least one resource has no
        /// capacity entry.
        /// </summary>
        private Action _onResourceWillBeLostCallback;

        public bool Received { get; private set; }
        /// <summary>
        /// Raised with the hero def id when a hero or hero-part element is clicked; an empty id
        /// does not raise it.
        /// </summary>
        public event Action<string> HeroClicked;
        
        private bool CanShowAdditionalRewards => _dataCenter.AdditionalRewardsModel.IsFeatureAvailable;
        
        /// <summary>
        /// Size handed to every AnimatedHeroStars instance created for a hero reward.
        /// </summary>
        [SerializeField] private Vector2 _starsSize = new Vector2(10, 10);

        /// <summary>
        /// Entry point that must be called before the item is shown. Passing received only swaps
        /// the background sprite here; callers tint it separately.
        /// </summary>
        public void Init(ISharedLogic logic,
            IDataCenter dataCenter,
            SpritesMap spritesMap,
            string defId,
            float resourceRewardMultiplier,
            bool received,
            bool addDelimiters = false,
            Action onResourceWillBeLostCallback = null,
            bool checkResourceCapacity = true)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            Received = received;
            _defs = logic.Defs;
            _spritesMap = spritesMap;
            _addDelimiters = addDelimiters;
            _checkResourceCapacity = checkResourceCapacity;
            _onResourceWillBeLostCallback = onResourceWillBeLostCallback;

            // Kept hidden unless InitResourcesReward runs, which happens only when the definition
            // has resources.
            _resourcesContainer.gameObject.SetActive(false);

            _rewardDef = _defs.npcChains.rewards[defId];

            if (received && _itemBackground != null)
            {
                _itemBackground.sprite = _spritesMap["received"];
            }
            
            InitAllRewards(resourceRewardMultiplier);

            // Runs after all rewards are placed, so the first row is shown only if something
            // landed in it.
            _specialFirstRow.gameObject.SetActive(_specialFirstRow.childCount > 0);

            // The second row and the delimiter are switched on only when delimiters are requested;
            // otherwise the second row keeps the active state it has in the prefab.
            if (_addDelimiters && _specialSecondRow.childCount > 0)
            {
                _rowsDelimiter.SetActive(true);
                _specialSecondRow.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Every special reward element goes through here so that it gets the additional-reward
        /// wrapper, including base rewards, whose tier is null.
        /// </summary>
        private TElement CreateRewardElement<TElement>(TElement prefab,
            Transform parent,
            int? requiredTierLevel)
            where TElement : MonoBehaviour, IAdapteeReward
        {
            var factory = _rewardElementFactory ?? (_rewardElementFactory = new RewardElementFactory(_logic));
            return factory.Create(prefab, parent, requiredTierLevel);
        }

        /// <summary>
        /// A set is available when it has no required tier, or when the current tier exists and is
        /// at least the required one. Example: required 3 with current 2 is unavailable, and
        /// required 3 with no current tier is also unavailable.
        /// </summary>
        private void InitRewards(RewardDef rewardDef, int? requiredTierLevel)
        {
            var tierLevel = _dataCenter.AdditionalRewardsModel.CurrentTierLevel;
            var isAvailableReward = !requiredTierLevel.HasValue ||
                                    (tierLevel.HasValue &&
                                     requiredTierLevel.HasValue &&
                                     tierLevel.Value >= requiredTierLevel.Value);

            if (_availableRewardsOnly && !isAvailableReward)
            {
                return;
            }

            // The order of the categories matters: abilities and consumables set the second-row
            // flag before chests and heroes choose their row.
            if (rewardDef.heroAbilities != null)
            {
                InitHeroAbilityRewards(rewardDef.heroAbilities, requiredTierLevel);
            }

            if (null != rewardDef.consumables)
            {
                InitConsumableRewards(rewardDef.consumables, requiredTierLevel);
            }

            if (null != rewardDef.chests)
            {
                InitChest(rewardDef.chests, requiredTierLevel);
            }

            if (null != rewardDef.heroParts)
            {
                InitHeroPartsReward(rewardDef.heroParts, requiredTierLevel);
            }

            if (rewardDef.heroes != null)
            {
                InitHeroReward(rewardDef.heroes, requiredTierLevel);
            }
        }

        /// <summary>
        /// Resources and refill come only from the base definition; additional reward sets
        /// contribute the other categories through InitRewards.
        /// </summary>
        private void InitAllRewards(float resourceRewardMultiplier)
        {
            if (_rewardDef.resources != null)
            {
                InitResourcesReward(_rewardDef.resources, resourceRewardMultiplier);
            }

            if (_rewardDef.refill != null)
            {
                InitRefillReward((int)_rewardDef.refill);
            }

            InitRewards(_rewardDef, null);

            // Additional sets are skipped as a whole when the feature is unavailable, whatever
            // their tier.
            if (_rewardDef.additionalRewards != null && CanShowAdditionalRewards)
            {
                foreach (var additionalRewardDef in _rewardDef.additionalRewards)
                {
                    InitRewards(additionalRewardDef, additionalRewardDef.requiredTierLevel);
                }
            }
        }

        public void SetItemBackgroundColor(Color color)
        {
            if (_itemBackground != null)
            {
                _itemBackground.color = color;
            }
        }

        /// <summary>
        /// Each ability goes into the first row until that row holds two children and into the
        /// second row after that.
        /// </summary>
        private void InitHeroAbilityRewards(HeroAbilityReward[] heroAbilities, int? requiredTierLevel)
        {
            foreach (var ability in heroAbilities)
            {
                _useSecondRawForChestsFirst = true;

                var targetContainer = _specialFirstRow.childCount >= 2 ? _specialSecondRow : _specialFirstRow;

                var rewardElement = CreateRewardElement(
                    _heroAbilityRewardElementPrefab,
                    targetContainer,
                    requiredTierLevel);

                rewardElement.Init(_logic, ability.defId, ability.level);
                rewardElement.SetQuantity(ability.count);
                
                // The tooltip is filled only if the element carries a ButtonHelpTooltip; its text
                // is the localized description of the ability card.
                if (rewardElement.TryGetComponent(out ButtonHelpTooltip abilityTooltip))
                {
                    var heroAbilityCard = _logic.Defs.heroAbilityCards[ability.defId];
                    abilityTooltip.SetText(heroAbilityCard.desc.Localize());
                }
            }
        }

        private void OnGoToPresentationScreenClicked(string heroDefId)
        {
            if (HeroClicked != null && !string.IsNullOrEmpty(heroDefId))
                HeroClicked(heroDefId);
        }

        /// <summary>
        /// The refill uses the "refill" sprite from the map and, through the Sprite overload, no
        /// tier level.
        /// </summary>
        private void InitRefillReward(int value)
        {
            InitSpecialRewardItem(_spritesMap["refill"], value);
        }

        /// <summary>
        /// Each consumable key is looked up in the hero boost consumable defs for both its icon and
        /// its name.
        /// </summary>
        private void InitConsumableRewards(Dictionary<string, int> consumables, int? requiredTierLevel)
        {
            foreach (var consumable in consumables)
            {
                InitSpecialRewardItem(
                    _defs.heroBoostConsumables[consumable.Key].icon,
                    consumable.Value,
                    requiredTierLevel,
                    new LocaleString(_defs.heroBoostConsumables[consumable.Key].name));
            }
        }

        /// <summary>
        /// Sprite-id overload that carries a tier level through to the wrapper.
        /// </summary>
        private void InitSpecialRewardItem(string spriteId,
            int value,
            int? requiredTierLevel,
            LocaleString? tooltipKey = null)
        {
            var item = CreateSpecialRewardItem(requiredTierLevel);
            item.Init(spriteId, value, tooltipKey);
        }

        /// <summary>
        /// Sprite overload, which always creates its element with a null tier level.
        /// </summary>
        private void InitSpecialRewardItem(Sprite sprite, int value, LocaleString? tooltipKey = null)
        {
            var item = CreateSpecialRewardItem();
            item.Init(sprite, value, tooltipKey);
        }

        /// <summary>
        /// Marks the second row as preferred for later chests and heroes, then places the element
        /// by the two-per-first-row rule.
        /// </summary>
        private RewardElement CreateSpecialRewardItem(int? requiredTierLevel = null)
        {
            _useSecondRawForChestsFirst = true;
            var targetContainer = _specialFirstRow.childCount >= 2 ? _specialSecondRow : _specialFirstRow;
            return CreateRewardElement(_specialRewardElementPrefab, targetContainer, requiredTierLevel);
        }

        /// <summary>
        /// Resources keep the order from GetDataSorted, but the stable OrderByDescending moves the
        /// ones that have a limit entry ahead of those without. Each amount is multiplied and then
        /// truncated: 150 × 1.5 gives 225, while 7 × 1.5 gives 10.
        /// </summary>
        private void InitResourcesReward(Dictionary<string, int> resources, float resourceRewardMultiplier)
        {
            _resourcesContainer.gameObject.SetActive(true);

            var containsResourceWithoutCapacity = false;
            foreach (var resource in PlayerResources.Create(resources)
                         .GetDataSorted()
                         .OrderByDescending(z => _logic.Data.self.resourceLimits.ContainsKey(z.Key)))
            {
                var rewardItem = _resourceRewardElementPrefab.gameObject.InstantiateInParent<RewardElement>(_resourcesContainer);
                rewardItem.Init(_spritesMap[resource.Key],
                    (int)(resource.Value * resourceRewardMultiplier),
                    LocaleDictionary.ResourcesLocaleLibrary.Dictionary[resource.Key]);

                if (_checkResourceCapacity)
                {
                    // The "real" key is exempt from the check. Any other resource without a limit
                    // entry is marked as unavailable and flags the lost-resource callback.
                    if (resource.Key != "real" && !_logic.Data.self.resourceLimits.ContainsKey(resource.Key))
                    {
                        containsResourceWithoutCapacity = true;
                        rewardItem.SetAsNotAvailableReward();
                    }
                }

                // A delimiter copy follows every resource, the last one included.
                if (_addDelimiters)
                {
                    _rowsDelimiter.InstantiateInParent(_resourcesContainer);
                }
            }

            if (containsResourceWithoutCapacity && _onResourceWillBeLostCallback != null)
            {
                _onResourceWillBeLostCallback();
            }
        }

        /// <summary>
        /// Each hero element gets animated stars inside its icon and a click handler that opens
        /// presentation through HeroClicked.
        /// </summary>
        private void InitHeroReward(HeroBoostRewardDef[] heroes, int? requiredTierLevel)
        {
            foreach (var hero in heroes)
            {
                var targetContainer = CheckIfShouldUseSecondRaw()
                    ? _specialSecondRow
                    : _specialFirstRow;

                var item = CreateRewardElement(
                    _heroItem,
                    targetContainer,
                    requiredTierLevel);

                var animatedStars = _heroStars.gameObject.InstantiateInParent<AnimatedHeroStars>(item.RewardIcon.gameObject);
                item.ShowIconBackground(true);
                // When the hero has no boost, the fusion counter falls back to 0 stars.
                animatedStars.Init(hero.boost?.fusionCounter ?? 0, TextAnchor.UpperCenter, _starsSize);
                var heroDef = _defs.heroes[hero.defId];
                // A null quantity is passed because a hero reward has no count.
                item.Init(heroDef.smallIcon, null, new LocaleString(heroDef.tooltipText));
                SubscribeToHeroButtonClicked(item, hero.defId);
            }
        }

        /// <summary>
        /// Hero parts use the plain two-per-first-row rule and ignore the second-row flag. Their
        /// tooltip is turned off and a click raises HeroClicked instead.
        /// </summary>
        private void InitHeroPartsReward(Dictionary<string, int> heroParts, int? requiredTierLevel)
        {
            foreach (var hero in heroParts)
            {
                var targetContainer = _specialFirstRow.childCount >= 2
                    ? _specialSecondRow
                    : _specialFirstRow;
                
                var heroPartItem = CreateRewardElement(
                    _chestLikeRewardItem,
                    targetContainer,
                    requiredTierLevel);

                var heroDef = _defs.heroes[hero.Key];
                heroPartItem.ShowIconBackground(true);
                heroPartItem.Init(heroDef.smallIcon, hero.Value, new LocaleString(heroDef.tooltipText));
                heroPartItem.EnableTooltip(false);
                SubscribeToHeroButtonClicked(heroPartItem, hero.Key);
            }
        }

        /// <summary>
        /// Existing listeners are removed before one is added, so at most this one handler stays
        /// attached. An element without a SpecialButton logs an error and stays unclickable.
        /// </summary>
        private void SubscribeToHeroButtonClicked(RewardElement heroItem, string heroDefId)
        {
            var button = heroItem.GetComponent<SpecialButton>();

            if (button == null)
            {
                Elravan.Log.Tracer.LogError("heroItem has not SpecailButton component", Elravan.Log.TagType.Gui);
                return;
            }

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                OnGoToPresentationScreenClicked(heroDefId);
            });
        }

        /// <summary>
        /// Example: with one child in the first row and the flag unset, the first row is used. With
        /// the flag set and an empty second row, the second row is used. With two children in the
        /// first row, the second row is always used.
        /// </summary>
        private bool CheckIfShouldUseSecondRaw()
        {
            return _specialFirstRow.childCount >= 2 ||
                   (_useSecondRawForChestsFirst && _specialSecondRow.childCount < 2);
        }

        private void InitChest(Dictionary<string, int> chests, int? requiredTierLevel)
        {
            foreach (var chest in chests)
            {
                var targetContainer = CheckIfShouldUseSecondRaw()
                    ? _specialSecondRow
                    : _specialFirstRow;

                var chestItem = CreateRewardElement(
                    _chestLikeRewardItem,
                    targetContainer,
                    requiredTierLevel);

                chestItem.Init(_defs.chests[chest.Key].icon, chest.Value, new LocaleString(_defs.chests[chest.Key].desc));
            }
        }

        private void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// Only drops the sprite map and defs references, so calling it twice, from the content's
        /// dispose and from OnDestroy, is harmless.
        /// </summary>
        public void Dispose()
        {
            _spritesMap = null;
            _defs = null;
        }

        /// <summary>
        /// Shares the container of the logic object it is built from, so that Use can resolve
        /// IGuiManager.
        /// </summary>
        private class RewardElementFactory : ContainerDependent
        {
            public RewardElementFactory(Elravan.Common.IContainerDependent containerDependent)
            {
                containerDependent.ShareContainer(this);
            }

            /// <summary>
            /// Shows an AdditionalRewardWrapper under the parent, instantiates the prefab into the
            /// wrapper's reward container and gives the element and tier to the wrapper's view
            /// model. It returns the element rather than the wrapper.
            /// </summary>
            public TElement Create<TElement>(TElement elementPrefab,
                Transform parent,
                int? requiredTierLevel)
                where TElement : MonoBehaviour, IAdapteeReward
            {
                var wrapper = Use<IGuiManager>()
                    .ShowComponent<AdditionalRewardWrapper>(parent);

                var rewardElement = elementPrefab.gameObject
                    .InstantiateInParent<TElement>(wrapper.RewardContainer);

                wrapper.ViewModel.Initialize(rewardElement, requiredTierLevel);

                return rewardElement;
            }
        }
    }
}
