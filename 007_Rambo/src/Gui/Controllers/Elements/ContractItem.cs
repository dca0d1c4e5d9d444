using System;
using System.Collections;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A contract slot of the airport screen. Each state of the slot shows its own panel: a
    /// contract offered (its icon and level, started for its cost), one being carried out or one
    /// being replaced or waited for (the time left and the real money to finish now), one finished
    /// (its reward collected with a tap), a blocked slot; a slot told that no contract is
    /// available today shows the closed panel. Tapping the card toggles it (the screen opens the
    /// contract's details for an offered or waiting one).
    /// </summary>
    public class ContractItem : MonoBehaviour
    {
        [SerializeField] private Toggle _toggle;
        [SerializeField] private Image _icon;
        [SerializeField] private Text _level;
        [SerializeField] private GameObject _readyState;
        [SerializeField] private GameObject _waitingState;
        [SerializeField] private GameObject _processingState;
        [SerializeField] private GameObject _finishedState;
        [SerializeField] private GameObject _blockedState;
        [SerializeField] private GameObject _closedState;
        [SerializeField] private Text _timer;
        [SerializeField] private Text _speedUpCost;
        [SerializeField] private Button _startButton;
        [SerializeField] private Button _speedUpButton;
        [SerializeField] private Button _collectButton;

        private IGuiManager _guiManager;
        private IDataCenter _dataCenter;
        private IEnumerator _timerUpdate;

        public event Action<ContractItem, bool> Toggled;
        public event Action ContractDataUpdated;
        public event Action CloseDialog;

        public ContractModel Contract { get; private set; }

        /// <summary>
        /// The defs the card was made with, for the details that name heroes and consumables.
        /// </summary>
        public lanvetor.rambo.defData.DefData Defs
        {
            get { return _dataCenter.Defs; }
        }

        public void Init(AirportModel airport, ContractModel contract, ISharedLogic logic, IGuiManager guiManager,
            IDataCenter dataCenter)
        {
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            if (Contract != null)
                Contract.Updated -= UpdateContractData;
            Contract = contract;
            Contract.Updated += UpdateContractData;

            _toggle.onValueChanged.RemoveListener(OnToggled);
            _toggle.onValueChanged.AddListener(OnToggled);
            _startButton.onClick.RemoveListener(OnStartClicked);
            _startButton.onClick.AddListener(OnStartClicked);
            _speedUpButton.onClick.RemoveListener(OnSpeedUpClicked);
            _speedUpButton.onClick.AddListener(OnSpeedUpClicked);
            _collectButton.onClick.RemoveListener(OnCollectClicked);
            _collectButton.onClick.AddListener(OnCollectClicked);

            UpdateContractData(true);
        }

        /// <summary>
        /// Shows the panel of the slot's state; with available false, the closed panel (no
        /// contract to be had today) whatever the state. The screen hears of every refresh.
        /// </summary>
        public void UpdateContractData(bool available)
        {
            var state = Contract.State;
            var hasContract = state == ContractStateId.Ready || state == ContractStateId.Processing ||
                              state == ContractStateId.Finished;

            _closedState.SetActive(!available);
            _readyState.SetActive(available && state == ContractStateId.Ready);
            _waitingState.SetActive(available && (state == ContractStateId.Empty || state == ContractStateId.Replacing));
            _processingState.SetActive(available && state == ContractStateId.Processing);
            _finishedState.SetActive(available && state == ContractStateId.Finished);
            _blockedState.SetActive(available && state == ContractStateId.Blocked);

            if (hasContract)
            {
                _icon.SetLoadableSprite(Contract.Icon);
                _level.text = Contract.ContractLevel.ToString();
            }

            this.StopBehaviourTimer(ref _timerUpdate);
            if (available && IsTimed(state))
            {
                _timerUpdate = this.StartBehaviourTimer(1, true, UpdateTimer);
                UpdateTimer();
            }

            if (ContractDataUpdated != null)
                ContractDataUpdated();
        }

        private static bool IsTimed(string state)
        {
            return state == ContractStateId.Empty || state == ContractStateId.Replacing ||
                   state == ContractStateId.Processing;
        }

        private void UpdateTimer()
        {
            var left = Math.Max(0d, Contract.RemaningTime);
            _timer.text = left.MsToFormatedString();
            _speedUpCost.text = Formatter.SplitNumber(Contract.GetSpeedUpCost().GetResource(PlayerResources.Real));
        }

        private void OnToggled(bool on)
        {
            if (Toggled != null)
                Toggled(this, on);
        }

        private void OnStartClicked()
        {
            var cost = PlayerResources.Create(Contract.Cost);
            ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources,
                (enough, builders) => Contract.StartContract(!enough), OnShopEntered);
        }

        private void OnSpeedUpClicked()
        {
            ResourceSpendTool.Process(Contract.GetSpeedUpCost(), _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources,
                (enough, builders) =>
                {
                    if (enough)
                        Contract.SpeedUpContract();
                }, OnShopEntered);
        }

        private void OnCollectClicked()
        {
            Contract.Collect(result => UpdateContractData(true));
        }

        private void OnShopEntered()
        {
            if (CloseDialog != null)
                CloseDialog();
        }

        private void OnDestroy()
        {
            this.StopBehaviourTimer(ref _timerUpdate);
            if (Contract != null)
                Contract.Updated -= UpdateContractData;
            Toggled = null;
            ContractDataUpdated = null;
            CloseDialog = null;
        }
    }
}
