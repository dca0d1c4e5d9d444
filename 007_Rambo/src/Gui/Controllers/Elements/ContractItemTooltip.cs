/*
 * Shows the details of a contract slot next to its card and rebuilds them on each Show. A ready
 * contract fills the offer block with duration, first cost and reward items; any other state shows
 * only the remaining time. Reward items are tracked so the next Show or Hide destroys them. The
 * replace button asks the contract for another and hides the tooltip, and UpdatePosition can be
 * called again while the list scrolls to keep the panel by its card.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The details of the contract slot picked on the airport screen, beside its card: for an
    /// offered contract its duration, its cost and its rewards (the base one and those it may
    /// give), with a button to replace it by another; for a slot waiting for a contract, the time
    /// left. It follows its card while the list scrolls.
    /// </summary>
    public class ContractItemTooltip : MonoBehaviour
    {
        [SerializeField] private RectTransform _panel;
        [SerializeField] private Vector2 _offset;
        [SerializeField] private GameObject _offerBlock;
        [SerializeField] private GameObject _waitingBlock;
        [SerializeField] private Text _duration;
        [SerializeField] private Text _cost;
        [SerializeField] private Image _costIcon;
        [SerializeField] private Text _timeLeft;
        [SerializeField] private ContractRewardItem _rewardPrefab;
        [SerializeField] private RectTransform _baseRewardContainer;
        [SerializeField] private RectTransform _optionalRewardsContainer;
        [SerializeField] private Button _replaceButton;
        [SerializeField] private SpritesMap _resourceIcons;

        /// <summary>
        /// Holds every reward item created, in both containers, so ClearRewards can destroy them.
        /// </summary>
        private readonly List<ContractRewardItem> _rewards = new List<ContractRewardItem>();

        public ContractItem Owner { get; private set; }

        public void Show(ContractItem owner)
        {
            Owner = owner;
            gameObject.SetActive(true);

            var contract = owner.Contract;
            // Only Ready counts as offered; every other state shows the waiting block.
            var offered = contract.State == ContractStateId.Ready;
            _offerBlock.SetActive(offered);
            _waitingBlock.SetActive(!offered);

            // Clearing first keeps the items of a previous contract from piling up.
            ClearRewards();
            if (offered)
            {
                _duration.text = contract.Duration.MsToFormatedString();
                // Only the first resource of the cost is shown; an empty cost gives a pair with a
                // null key, so no icon and 0.
                var cost = PlayerResources.Create(contract.Cost).FirstOrDefault();
                _costIcon.sprite = cost.Key != null ? _resourceIcons.GetSprite(cost.Key) : null;
                _cost.text = Formatter.SplitNumber(cost.Value);
                AddReward(contract.BaseReward, _baseRewardContainer);
                if (contract.OptionalReward != null)
                {
                    foreach (var reward in contract.OptionalReward)
                    {
                        AddReward(reward, _optionalRewardsContainer);
                    }
                }
            }
            else
            {
                // A remaining time that has gone below zero is shown as zero.
                _timeLeft.text = System.Math.Max(0d, contract.RemaningTime).MsToFormatedString();
            }

            // Removing before adding keeps one listener across repeated Show calls.
            _replaceButton.onClick.RemoveListener(OnReplaceClicked);
            _replaceButton.onClick.AddListener(OnReplaceClicked);

            UpdatePosition();
        }

        public void Hide()
        {
            Owner = null;
            ClearRewards();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Puts the panel beside its card, at the card's place on the screen now.
        /// </summary>
        public void UpdatePosition()
        {
            if (Owner == null)
                return;

            var ownerRect = Owner.RectTransform();
            // Moves the inner panel when one is set, otherwise the whole object.
            var target = _panel != null ? _panel : this.RectTransform();
            // The offset is added in world space to the card's pivot position.
            target.position = ownerRect.position + new Vector3(_offset.x, _offset.y, 0f);
        }

        private void AddReward(lanvetor.rambo.gameData.ContractRewardResult reward, RectTransform container)
        {
            if (reward == null)
                return;

            var item = _rewardPrefab.gameObject.InstantiateInParent<ContractRewardItem>(container, false);
            // Only the first filled kind is used, in the order resource, hero part, boost
            // consumable.
            if (reward.resource != null)
            {
                item.Init(_resourceIcons.GetSprite(reward.resource.type), reward.resource.amount);
            }
            else if (reward.heroPart != null)
            {
                item.Init(Owner.Defs.heroes[reward.heroPart.defId].smallIcon, reward.heroPart.amount);
            }
            else if (reward.heroBoostConsumables != null)
            {
                item.Init(Owner.Defs.heroBoostConsumables[reward.heroBoostConsumables.id].icon, reward.heroBoostConsumables.amount);
            }

            // Tracked even when none of the kinds matched, so it is destroyed with the rest.
            _rewards.Add(item);
        }

        private void ClearRewards()
        {
            foreach (var reward in _rewards)
            {
                // Skips items already destroyed elsewhere.
                if (reward != null)
                    Destroy(reward.gameObject);
            }

            _rewards.Clear();
        }

        private void OnReplaceClicked()
        {
            if (Owner == null)
                return;

            // The contract is replaced before the tooltip hides, because Hide clears Owner.
            Owner.Contract.ReplaceContract();
            Hide();
        }
    }
}
