/*
 * Shared base for NPC chain map popups. It exposes setters for the title, restriction hint, reset
 * button and reward points, keeps the attack price text in sync with the player model, and routes
 * the visit, attack and reset buttons to callbacks keyed by button type. Init must run before the
 * price can update, and Destroy removes the level subscription that Init added.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public abstract class NpcChainGlobalItemPopupBase : GlobalItemPopupBase
    {
        [SerializeField] private Text _title;

        [SerializeField] private Text _hintText;

        [SerializeField] private RectTransform _hintContainer;

        [SerializeField] private RectTransform _blocksContainer;

        [SerializeField] private Text _rewardValue;

        [SerializeField] private SpecialButton _resetButton;

        [SerializeField] private Text _priceResetButtonText;

        private IDataCenter _dataCenter;

        public void SetCellName(string cellName)
        {
            _title.text = cellName;
        }

        public void SetRestrictionInfo(string info)
        {
            // Only null counts as no restriction: then the blocks container shows and the hint
            // hides. Any string, empty included, shows the hint instead.
            var isRestrictionInfoAvailable = info != null;
            _blocksContainer.gameObject.SetActive(!isRestrictionInfoAvailable);
            _hintContainer.gameObject.SetActive(isRestrictionInfoAvailable);
            _hintText.text = info;
        }

        public void SetResetButtonVisible(bool visible)
        {
            _resetButton.gameObject.SetActive(visible);
        }

        public void SetRewardPoints(int points)
        {
            _rewardValue.text = points.ToString();
        }

        public void Init(IDataCenter dataCenter, Dictionary<CanvasButtonType, UnityAction> entries)
        {
            _dataCenter = dataCenter;
            // Subscribes before the immediate call so that later level changes keep refreshing the
            // price text.
            _dataCenter.PlayerModel.LevelChanged += InitAttackPriceByLevel;
            InitAttackPriceByLevel(_dataCenter.PlayerModel.Level);
            _callbacks = entries;
        }

        public void OnVisitClicked()
        {
            InvokeCallback(CanvasButtonType.PreviewBase);
        }

        public void OnAttackClicked()
        {
            InvokeCallback(CanvasButtonType.StartBattle);
        }

        public void OnResetClicked()
        {
            InvokeCallback(CanvasButtonType.Reset);
        }

        public override void Destroy()
        {
            base.Destroy();

            // Skips unsubscribing when Init never ran, since no handler was added.
            if (_dataCenter != null)
            {
                _dataCenter.PlayerModel.LevelChanged -= InitAttackPriceByLevel;
            }
        }

        protected virtual void InitAttackPrice(int attackCost)
        {
            _priceResetButtonText.text = Formatter.SplitNumber(attackCost);
        }

        /// <summary>
        /// Ignores the level argument and reads the current attack cost from the player model.
        /// </summary>
        private void InitAttackPriceByLevel(int level)
        {
            InitAttackPrice(_dataCenter.PlayerModel.AttackCost);
        }
    }
}
