/*
 * Base for tooltips that lay out a clan competition reward definition in three areas. Resources go
 * into a two-column grid, chest and consumable rewards into a first row, and hero ability cards
 * into a second row. Init clears each area before filling it, so it can be called again for
 * another reward. Awake wires the arrow buttons to virtual handlers that subclasses override, and
 * subclasses add their own setup through OnAwake.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Scenarios;
using Rambo.SharedLogic;
using Rambo.Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using System.Linq;
using lanvetor;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    public abstract class ClanRewardTooltipBase : HelpTooltipContentBase
    {
        [SerializeField]
        protected RectTransform _gridRewardItemContainer = null;
        [SerializeField]
        protected GameObject _gridRewardItemPrefab = null;
        [SerializeField]
        protected GameObject _rewardItemPrefab = null;
        [SerializeField]
        protected RectTransform _lastRewardItemContainer = null;
        [SerializeField]
        protected GameObject _separator = null;

        [SerializeField]
        protected GameObject _firstRewardRow = null;
        [SerializeField]
        protected GameObject _secondRewardRow = null;

        [SerializeField]
        protected RewardElement _heroItemPrefab = null;
        [SerializeField]
        protected RewardElement _chestLikeItemPrefab = null;
        [SerializeField]
        protected WorkshopAbilitiesCardElement _abilityItemPrefab;
        [SerializeField]
        protected Button _leftArrow = null;
        [SerializeField]
        protected Button _rightArrow = null;
        [SerializeField]
        protected SpritesMap _sprites = null;

        /// <summary>
        /// Set by Init before any other step; InitResourceReward and the ability loop rely on it
        /// for the player's resource limits and the ability card defs.
        /// </summary>
        protected ISharedLogic Logic { get; set; }

        protected ClanRewardTooltipBase()
        {
        }

        /// <summary>
        /// Awake is not virtual, so subclasses put their setup in OnAwake and the arrow listeners
        /// are still added.
        /// </summary>
        protected void Awake()
        {
            _leftArrow.onClick.AddListener(LeftClicked);
            _rightArrow.onClick.AddListener(RightClicked);

            OnAwake();
        }

        protected virtual void OnAwake() { }

        protected void Init(ISharedLogic logic, CommonRewardDef rewardsDef)
        {
            Logic = logic;
         
            // Every child except the prefab object itself is removed, so a template kept inside
            // its container survives repeated calls.
            _lastRewardItemContainer.RemoveAllChildren(go => go != _rewardItemPrefab);
            _gridRewardItemContainer.RemoveAllChildren(go => go != _gridRewardItemPrefab);

            if (rewardsDef.resources != null)
            {
                // A definition with no resources skips the grid entirely; otherwise the grid
                // receives the resources in sorted order.
                InitResourceReward(PlayerResources.Create(rewardsDef.resources).GetDataSorted());
            }

            var facctory = CreateRewardsFactory(rewardsDef);
            // Only chests and consumables go to the first row, and the row is hidden when the
            // factory yields none.
            var viewModels = facctory.CreateAll(RewardCategory.Chests, RewardCategory.Consumables).ToArray();
            _firstRewardRow.transform.RemoveAllChildren();
            _firstRewardRow.SetActive(viewModels.Length > 0);


            foreach (var viewModel in viewModels)
            {
                GuiManager.ShowComponent<RewardView>
                    (_firstRewardRow.transform, viewModel, RewardViewType.Competition);
            }
            // Counts the ability cards created; the count decides both the second row's visibility
            // and the separator.
            var count = 0;
            _secondRewardRow.transform.RemoveAllChildren();
            if (rewardsDef.heroAbilities != null)
            {
                foreach (var ability in rewardsDef.heroAbilities)
                {
                    var abilityView = _abilityItemPrefab.gameObject.InstantiateInParent<WorkshopAbilitiesCardElement>(_secondRewardRow, false);
                    var abilityDef = Logic.Defs.heroAbilityCards[ability.defId];
                    abilityView.SetCommonEnvironment(Logic);
                    abilityView.Init(new global::Rambo.Data.WorkshopAbilitiesCardData(ability.defId, ability.level, ability.count, abilityDef.abilityType, Logic, false, false, false));
                    count++;
                }
            }
            _secondRewardRow.gameObject.SetActive(count > 0);
            // The separator shows only when both rows have content; chests without abilities, for
            // example, hide it.
            _separator.gameObject.SetActive(_firstRewardRow.activeSelf && count > 0);
        }

        /// <summary>
        /// Places items two per grid row; with an odd count, the last item goes into its own
        /// container instead. With three resources, indexes 0 and 1 go into the grid. Index 2,
        /// where count equals Count - 1, goes into _lastRewardItemContainer, which is then shown.
        /// </summary>
        private void InitResourceReward(List<KeyValuePair<string, int>> resources)
        {
            int count = 0;
            foreach (var item in resources)
            {
                BattleEndDialogIconCountItem view;
                if (resources.Count % 2 != 0 && count == resources.Count - 1)
                {
                    view = _rewardItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_lastRewardItemContainer, false);
                    view.Init(_sprites.GetSprite(item.Key), item.Value);
                    _lastRewardItemContainer.gameObject.SetActive(true);
                }
                else
                {
                    view = _gridRewardItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_gridRewardItemContainer, false);
                    view.Init(_sprites.GetSprite(item.Key), item.Value);
                }

                // Any resource other than "real" that has no entry in the player's resource limits
                // is marked as not available.
                if (item.Key != "real" && !Logic.Data.self.resourceLimits.ContainsKey(item.Key))
                {
                    view.SetAsNotAvailableReward();
                }

                count ++;
            }
        }

        protected virtual void LeftClicked() { }
        protected virtual void RightClicked() { }
    }
}
