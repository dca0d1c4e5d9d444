/*
 * Fills the reward section of a global map popup. Init decides whether to show anything, builds
 * one view model per reward entry, toggles the resource row and hint, then asks the GUI manager to
 * spawn one RewardElementView per view model under the box or row container chosen by its
 * appearance type. Resources are filtered and ordered with the shared resource comparer, and
 * consumables follow in their given order. Awake must have filled the type-to-container map before
 * Init runs.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Utils;

using lanvetor.rambo.gameData;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public class GlobalItemPopupRewardsContainer : MonoBehaviour
    {
        [SerializeField]
        private Text _hint;

        [SerializeField]
        private GameObject _consumableBlock;

        [SerializeField]
        private Image _consumableReward;

        [SerializeField]
        private RectTransform _resourceRewardsContainer;

        private IResource<Sprite> _reward;

        private Dictionary<RewardAppearanceType, Transform> _map = new Dictionary<RewardAppearanceType, Transform>();

        private IGuiManager _guiManager;

        public void Awake()
        {
            _map[RewardAppearanceType.Box] = this._consumableReward.rectTransform;
            _map[RewardAppearanceType.Row] = this._resourceRewardsContainer;
        }

        public void Init(IGuiManager guiManager, IDataCenter dataCenter, BattleRewardAtStake reward,
            bool alwaysShow)
        {
            _guiManager = guiManager;
            // Unless alwaysShow is set, the section hides when the reward is null, or when it has
            // no resources and no consumables list; a non-null but empty consumables list still
            // shows the section.
            if (!alwaysShow)
            {
                if (reward == null || ((reward.resources == null || reward.resources.Count == 0) &&
                    reward.consumables == null))
                {
                    gameObject.SetActive(false);
                    return;
                }
            }

            var viewModels = CreateChildViewModels(guiManager, dataCenter, reward);
            // InitView must run before CreateChildViews, which reads whether the hint is active in
            // order to move it last.
            InitView(reward);
            CreateChildViews(viewModels);
        }

        private void InitView(BattleRewardAtStake reward)
        {
            // The hint takes the place of the resource row. The check uses the raw resource
            // entries, before the filtering applied to view models, so resources that are all
            // unavailable or zero still switch the row on.
            bool isResources = reward != null && reward.resources != null && reward.resources.Any();
            _resourceRewardsContainer.gameObject.SetActive(isResources);
            _hint.gameObject.SetActive(!isResources);
        }

        private static List<RewardAppearanceViewModel> CreateChildViewModels(IGuiManager guiManager,
            IDataCenter dataCenter, BattleRewardAtStake reward)
        {
            var childItems = new List<RewardAppearanceViewModel>();
            if (reward == null)
            {
                return childItems;
            }

            var vmFactory = new ViewModelFactory();
            guiManager.ShareContainer(vmFactory);
            if (reward.resources != null)
            {
                var availableResources = dataCenter.PlayerModel.GetAvailableResources().ToList();
                // Example: for resources {A: 50, B: 0} with only A available, only A gets a view
                // model; B is dropped for its zero value, as is any key the player lacks.
                foreach (var resource in reward.resources.Where(a => availableResources.Contains(a.Key) && a.Value > 0)
                    .OrderBy(p => p.Key, Comparers.PlayerResources))
                {
                    var resourceVm = vmFactory.CreateViewModel<ResourceRewardAppearanceViewModel>();
                    resourceVm.SetItem(resource.Key, resource.Value);
                    childItems.Add(resourceVm);
                }
            }

            if (reward.consumables != null)
            {
                foreach (var process in reward.consumables)
                {
                    var boostVm = vmFactory.CreateViewModel<ConsumableRewardAppearanceViewModel>();
                    boostVm.SetItem(process);
                    childItems.Add(boostVm);
                }
            }

            return childItems;
        }

        private void CreateChildViews(List<RewardAppearanceViewModel> vms)
        {
            foreach (var item in vms)
            {
                _guiManager.ShowComponent<RewardElementView>(_map[item.AppearanceTypeType], item, item.AppearanceTypeType);
            }
            
            // The consumable block shows only when at least one box-type element was created under
            // the box image.
            _consumableBlock.gameObject.SetActive(_consumableReward.transform.childCount > 0);
            if (_hint.gameObject.activeSelf)
            {
                // Moves the hint after every other child of its parent, including any created just
                // above.
                _hint.transform.SetAsLastSibling();
            }
        }

        private void OnDestroy()
        {
            if (_reward != null)
            {
                _reward.Dispose();
                _reward = null;
            }
        }
    }
}
