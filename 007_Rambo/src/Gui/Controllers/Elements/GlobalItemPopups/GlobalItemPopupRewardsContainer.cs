/*
 * Builds a popup's reward block from a BattleRewardAtStake. Each resource the player has available
 * gets its own instantiated RewardElement, and the first consumable gets an icon that loads
 * asynchronously. Init hides the whole object when there is nothing to show; otherwise it runs
 * SetupReward, then the guaranteed-count label, then SetupConsumablesReward. Both setup steps move
 * the consumable block to the end of its siblings so it follows the resource entries. The loaded
 * sprite resource is kept in a field so OnDestroy can dispose it.
 */
using System.Linq;
using Rambo.Models;
using Rambo.Utils;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups
{
    public class GlobalItemPopupRewardsContainer : MonoBehaviour
    {
        [SerializeField]
        Text _hint;

        [SerializeField]
        RectTransform _consumablesRewards;

        [SerializeField]
        Image _consumableReward;

        [SerializeField]
        GameObject _resourceRewardPrefab;

        [SerializeField]
        RectTransform _resourceRewardsContainer;

        [SerializeField]
        int _rewardHeight;

        [SerializeField]
        float _rewardIconScale;

        [SerializeField]
        Text _consumableHint;

        [SerializeField]
        Text _consumablesCount;

        [SerializeField]
        SpritesMap _spritesMap;

        /// <summary>
        /// Holds the sprite resource requested for the consumable icon so OnDestroy can dispose it.
        /// </summary>
        Elravan.Common.Resources.IResource<Sprite> _reward;

        public void Init(DataCenter dataCenter, BattleRewardAtStake reward, int guaranteedCount = 0)
        {
            // The block is hidden only when reward is null or both lists are null or empty; for
            // example, empty resources with one consumable still proceeds.
            if (reward == null || (reward.resources == null || reward.resources.Count == 0) && (reward.consumables == null || reward.consumables.Length == 0))
            {
                gameObject.SetActive(false);
                return;
            }

            if (reward.resources != null)
            {
                SetupReward(dataCenter, PlayerResources.Create(reward.resources));
            }

            // The count replaces the hint only when both labels are wired and the count is
            // positive; guaranteedCount 3 shows "x3".
            if(_consumablesCount != null && _consumableHint != null && guaranteedCount > 0)
            {
                _consumablesCount.text = string.Format("x{0}", guaranteedCount);
                _consumableHint.gameObject.SetActive(false);
                _consumablesCount.gameObject.SetActive(true);
            }

            SetupConsumablesReward(dataCenter, reward.consumables);
        }

        void SetupReward(DataCenter dataCenter, PlayerResources resources)
        {
            // Resource entries whose key is not in the player's available resources are skipped
            // and get no element.
            var resIds = dataCenter.PlayerModel.GetAvailableResources().ToList();
            var data = resources.GetDataSorted();
            foreach (var item in data)
            {
                if (!resIds.Contains(item.Key))
                    continue;

                var reward = _resourceRewardPrefab.InstantiateInParent<RewardElement>(_resourceRewardsContainer, false);

                // The added LayoutElement gives each entry the configured preferred height inside
                // the container's layout.
                var rewardLayout = reward.gameObject.AddComponent<LayoutElement>();
                rewardLayout.preferredHeight = _rewardHeight;

                reward.Init(_spritesMap.GetSprite(item.Key), item.Value, _rewardIconScale, Formatter.SplitNumber);
            }

            // This keeps the consumable block after the new entries. The hint is hidden even when
            // every entry was skipped.
            _consumablesRewards.SetAsLastSibling();
            _hint.gameObject.SetActive(false);
        }

        /// <summary>
        /// The block shows one consumable: the first the reward may give.
        /// </summary>
        void SetupConsumablesReward(DataCenter dataCenter, BattleRewardAtStake_consumables_element[] consumablesList)
        {
            // Only element 0 is shown; a null or empty array hides the consumable block.
            var consumables = consumablesList != null && consumablesList.Length > 0 ? consumablesList[0] : null;
            if (consumables == null)
            {
                _consumablesRewards.gameObject.SetActive(false);
                return;
            }

            var icons = _consumableReward.GetComponentsInChildren<Image>();

            // GetComponentsInChildren also returns the container's own Image, so it is excluded to
            // find the child icon.
            var icon = icons.First(i => i != _consumableReward);
            if (icon != null)
            {
                // The icon path comes from the hero boost consumable def keyed by the consumable
                // id.
                _reward = ResourceStorage.Instance.Get<Sprite>(dataCenter.Defs.heroBoostConsumables[consumables.id].icon);
                if (_reward != null)
                {
                    // The sprite is assigned when the asset arrives, which may be after this
                    // method returns.
                    _reward.GetAsset((sprite) =>
                    {
                        icon.sprite = sprite;
                    });
                }
            }
            _consumablesRewards.SetAsLastSibling();
            // The hint stays visible, and is kept last, only when SetupReward did not run.
            if(_hint.gameObject.activeSelf)
                _hint.transform.SetAsLastSibling();
        }

        void OnDestroy()
        {
            if (_reward != null)
            {
                _reward.Dispose();
                _reward = null;
            }
        }
    }
}
