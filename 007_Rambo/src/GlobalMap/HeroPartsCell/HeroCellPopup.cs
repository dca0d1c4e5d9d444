/*
 * Fills the popup for a hero cell on the global map and counts down its cooldown. Init sets the
 * title and description by reward type and rebuilds one text row per possible reward from a hidden
 * template child. It also shows the main reward, the opening and attack costs and the action
 * buttons, and hides the cooldown. SetCooldownTimer turns the remaining time into an end time on
 * the shared logic clock, and Update redraws the countdown each frame until it runs out and hides
 * itself. The click handlers pass their button type to the base class's callbacks.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.GlobalMap.HeroPartsCell
{
    /// <summary>
    /// The popup of a hero cell: what its battle may give (hero parts, or chests), the main reward
    /// first, the cost of opening the cell and of an attack, and while the cell cools down after
    /// a capture, the time left.
    /// </summary>
    public class HeroCellPopup : GlobalItemPopupBase
    {
        public enum HeroCellRewardType
        {
            Parts,
            Chests
        }

        public enum HeroCellPopUpType
        {
            Ready,
            Cooldown
        }

        [SerializeField] private Text _titleText;
        [SerializeField] private Text _descriptionText;
        [SerializeField] private Transform _rewardsContainer;
        [SerializeField] private Text _rewardPrefab;
        [SerializeField] private Text _mainRewardText;
        [SerializeField] private Text _costText;
        [SerializeField] private Text _attackCostText;
        [SerializeField] private GameObject _cooldownObject;
        [SerializeField] private Text _cooldownText;

        private ISharedLogic _logic;
        /// <summary>
        /// End of the cooldown on the logic clock, in the same units as TimeProvider.GetTime.
        /// </summary>
        private long _cooldownEnd;

        /// <summary>
        /// descriptionKey replaces the description of the reward type when given.
        /// </summary>
        public void Init(ISharedLogic logic, HeroCellRewardType rewardType, List<HeroPartsCellAvailableRewardData> rewards,
            KeyValuePair<string, int>? mainReward, PlayerResources cost, string descriptionKey,
            Dictionary<CanvasButtonType, UnityAction> callbacks, HeroCellPopUpType popupType, int attackCost)
        {
            _logic = logic;
            _callbacks = callbacks;

            _titleText.text = (rewardType == HeroCellRewardType.Parts ? "hero_cell_parts_title" : "hero_cell_chests_title").Localize();
            // A given descriptionKey wins over the reward type's default text.
            _descriptionText.text = (descriptionKey ?? (rewardType == HeroCellRewardType.Parts ? "hero_cell_parts_desc" : "hero_cell_chests_desc")).Localize();

            // Old rows are removed, but the template, which lives in the same container, stays.
            _rewardsContainer.RemoveAllChildren(go => go != _rewardPrefab.gameObject);
            foreach (var reward in rewards)
            {
                var row = _rewardPrefab.gameObject.InstantiateInParent<Text>(_rewardsContainer, false);
                // A fixed amount shows one number, such as 3; a range shows, for example, 2-5.
                row.text = reward.DefId.Localize() + " " + (reward.MinValue == reward.MaxValue
                    ? reward.MinValue.ToString()
                    : reward.MinValue + "-" + reward.MaxValue);
                row.gameObject.SetActive(true);
            }

            _mainRewardText.gameObject.SetActive(mainReward.HasValue);
            if (mainReward.HasValue)
                _mainRewardText.text = mainReward.Value.Key.Localize() + " x" + mainReward.Value.Value;

            // Only the real resource of the opening cost is shown.
            _costText.text = Formatter.SplitNumber(cost.GetResource("real"));
            _attackCostText.text = Formatter.SplitNumber(attackCost);

            foreach (var button in _buttons)
                button.Button.gameObject.SetActive(popupType == HeroCellPopUpType.Ready && _callbacks.ContainsKey(button.ButtonType));
            // The cooldown stays hidden until SetCooldownTimer, so a Cooldown popup has to call it
            // after Init.
            _cooldownObject.SetActive(false);
        }

        /// <summary>
        /// ms is the cooldown left; none left hides it.
        /// </summary>
        public void SetCooldownTimer(long ms)
        {
            // At time 1000 with 5000 left, the end is 6000.
            _cooldownEnd = _logic.TimeProvider.GetTime() + ms;
            UpdateCooldown();
        }

        protected override void Update()
        {
            base.Update();
            // Once hidden, the countdown stops updating until SetCooldownTimer shows it again.
            if (_logic != null && _cooldownObject.activeSelf)
                UpdateCooldown();
        }

        private void UpdateCooldown()
        {
            var left = _cooldownEnd - _logic.TimeProvider.GetTime();
            // At time 7000 in the example, left is negative and the cooldown hides; a value of 0
            // or less hides it at once.
            _cooldownObject.SetActive(left > 0);
            if (left > 0)
                _cooldownText.text = Converter.MsToFormatedString(left);
        }

        public void OnAttackClicked()
        {
            InvokeCallback(CanvasButtonType.StartBattle);
        }

        public void OnPreviewClicked()
        {
            InvokeCallback(CanvasButtonType.PreviewBase);
        }

        public void OnChangeEnemyClicked()
        {
            InvokeCallback(CanvasButtonType.ChangeEnemy);
        }
    }
}
