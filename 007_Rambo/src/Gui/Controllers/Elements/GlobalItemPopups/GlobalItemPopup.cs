/*
 * Map popup that shows either a plain text (InitText) or a named reward with action buttons. Each
 * button is shown only when the callbacks contain its type. Init subscribes to player level
 * changes to refresh the attack cost on the price button, and Destroy unsubscribes and clears the
 * callbacks so later clicks do nothing. The overload taking a GUI manager gets its DataCenter from
 * the service container the manager shares with this popup.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using Elravan.Common;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups {
    public class GlobalItemPopup : GlobalItemPopupBase, IContainerDependent {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GlobalItemPopupRewardsContainer _rewards;

        [SerializeField]
        private Text _text;

        [SerializeField]
        private Text _priceButtonText;

        [SerializeField]
        private GameObject _buttonsAndRewardContainer;

        private DataCenter _dataCenter;

        public void InitText(string text) {
            _buttonsAndRewardContainer.SetActive(false);
            _title.gameObject.SetActive(false);
            // The rewards container is cleared with no data and no guaranteed count.
            _rewards.Init(null, null, 0);

            foreach (var entry in _buttons) {
                entry.Button.gameObject.SetActive(false);
            }

            _text.gameObject.SetActive(true);
            _text.text = text;
        }

        public void Init(string name, 
            BattleRewardAtStake reward, 
            DataCenter dataCenter, 
            Dictionary<CanvasButtonType, UnityAction> callbacks,
            bool guaranteedConsumables = false) {
            _dataCenter = dataCenter;
            _dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;
            // Called once right away so the price is filled before any level change arrives.
            OnPlayerLevelChanged(_dataCenter.PlayerModel.Level);

            _title.gameObject.SetActive(true);
            _title.text = name;

            _buttonsAndRewardContainer.SetActive(true);
            // The guaranteed count is the sum of all consumable counts (for example 2 + 3 = 5), or
            // 0 when consumables are not guaranteed.
            _rewards.Init(dataCenter, reward, guaranteedConsumables ? reward.consumables.Sum(c => c.count) : 0);
            
            _callbacks = callbacks;
            foreach(var entry in _buttons) {
                // A button is visible only if a callback is registered for its type.
                var hasButton = _callbacks.ContainsKey(entry.ButtonType);
                entry.Button.gameObject.SetActive(hasButton);
            }

            _text.gameObject.SetActive(false);
        }

        /// <summary>
        /// The form the map cells' popup initializers call: the data center comes from the GUI manager's
        /// container. The popup has no timer element, so the cooldown's end time is not shown.
        /// </summary>
        public void Init(string name,
            BattleRewardAtStake reward,
            IGuiManager guiManager,
            Dictionary<CanvasButtonType, UnityAction> callbacks,
            double timer,
            bool guaranteedConsumables) {
            guiManager.ShareContainer(this);
            // _container is read here, so ShareContainer on the line above must already have set
            // it through SetContainer.
            Init(name, reward, (DataCenter)_container.Use<Rambo.Services.ModelServices.IDataCenter>(), callbacks, guaranteedConsumables);
        }

        private IServiceContainer _container;

        public void SetContainer(IServiceContainer container) {
            _container = container;
        }

        public void ShareContainer(IContainerDependent to) {
            // Passes this popup's own container on to another dependent.
            to.SetContainer(_container);
        }

        public void OnContainerSet() {
        }

        public override void Destroy() {
            // Clearing the callbacks makes the click handlers below do nothing after destruction.
            _callbacks = null;
            if (_dataCenter != null) {
                _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
            }
            base.Destroy();
        }

        public void OnGoHomeClicked() {
            // Each click handler runs its callback only when the dictionary exists and holds that
            // button type.
            if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.GoHome)) {
                _callbacks[CanvasButtonType.GoHome]();
            }
        }

        public void OnPreviewClicked() {
            if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.PreviewBase)) {
                _callbacks[CanvasButtonType.PreviewBase]();
            }
        }

        public void OnAttackClicked() {
            if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.StartBattle)) {
                _callbacks[CanvasButtonType.StartBattle]();
            }
        }

        public void OnChangeEnemyClicked() {
            if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.ChangeEnemy)) {
                _callbacks[CanvasButtonType.ChangeEnemy]();
            }
        }
        
        private void OnPlayerLevelChanged(int level) {
            // The level argument is not used; the price is read again from the player model's
            // attack cost.
            _priceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
        }
    }
}
