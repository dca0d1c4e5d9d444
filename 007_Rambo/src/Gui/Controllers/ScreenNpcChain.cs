/*
 * Runs the NpcChain event screen: it builds the squad buttons, shows either the preparation view
 * or the started view with score and streak timer, and reacts to model and server changes. Init
 * must run once after the controller has its logic and data center; it subscribes to squad,
 * squad-model, tutorial and event-slot events, and OnDispose removes those same subscriptions and
 * clears the container. The event id is not stored but read on every access from the last opened
 * event in the NpcChains model, so each handler works on whatever event that model currently
 * names. Starting the event goes through a confirmation dialog, a blocking overlay and a sent
 * batch, and when the batch completes the camera moves to the current cell.
 */
using System.Collections;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.NpcChain;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Gui;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/NpcChain/ScreenNpcChain")]
    public class ScreenNpcChain : GuiController
    {
        /// <summary>
        /// Static, so the value set through SetBackType survives between screen instances and is
        /// read by the next Init.
        /// </summary>
        private static BackButtonType _backType = BackButtonType.Home;

        [SerializeField]
        private LocalScreenBackButton _backButton;
        
        [SerializeField]
        private GameObject _leftBottomGroup;

        [SerializeField]
        private RectTransform _squadsContainer;
        
        [SerializeField]
        private Button _addButtonPrefab;
        
        [SerializeField]
        private Button _squadButtonPrefab;

        [SerializeField]
        private TimeProgressBar _endTimer;

        [SerializeField]
        private Text _eventNameLabel;

        [SerializeField]
        private RectTransform _playersScoreCounterContainer;
        
        [SerializeField]
        private Text _playersScoreCounterValue;
        
        [SerializeField]
        private NpcChainHintsController _hintsController;

        [SerializeField]
        private NpcChainButtonsController _npcButtonsController;

        [SerializeField]
        private NpcScreenRewardsPreview _npcScreenRewardsPreview;

        [SerializeField]
        private NpcChainScreenRestrictions _npcChainScreenRestrictions;

        [SerializeField]
        private NpcChainScreenTopPointsView _npcChainScreenTopPointsView;

        [SerializeField]
        private ScreenNpcChainStreakTimer _npcChainStreakTimer;

        [SerializeField]
        private SpritesMap _spritesMap;

        /// <summary>
        /// Seconds the refill glow stays on the squad buttons in HighlightSquads before it is
        /// reset.
        /// </summary>
        [SerializeField]
        private float _glowTime = 3f;

        [SerializeField]
        private Material _refillGlowMaterial;

        /// <summary>
        /// Set in OnDispose so that a squad update callback arriving after the screen is closed
        /// does not rebuild the buttons.
        /// </summary>
        private bool IsDestroying;

        private ScreenNpcChainTutorialChecker _tutorialChecker;

        private BlockingOverlay _overlay;

        /// <summary>
        /// Recomputed on each read; CheckEventState uses it to choose between the started and the
        /// preparation layout.
        /// </summary>
        private bool _eventStarted
        {
            get { return _logic.Queries.NpcChain.IsEventStarted(_eventId); }
        }
        
        private string _eventId
        {
            get { return _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId; }
        }

        public void Init()
        {
            _logic.Data.self.squads.ItemChanged += OnSquadsCountChanged;
            // The squad list is refreshed through UpdateNpcChainSquads, and InitSquads builds the
            // buttons once that update calls back.
            _logic.Commands.UpdateNpcChainSquads(_eventId, InitSquads);
            
            _backButton.Init(_backType, null);
            // Clearing on back removes the squad buttons before the screen leaves.
            _backButton.onClick.AddListener(ClearSquadsContainer);

            _npcButtonsController.Init();

            _npcScreenRewardsPreview.Init(_logic, _dataCenter, _eventId);
            _npcScreenRewardsPreview.ShowMilestoneRewardPreview();
            
            // Only squads present in the model at this moment get a handler; OnDispose walks the
            // same dictionary to unsubscribe.
            foreach (var squad in _dataCenter.NpcChainsModel.Squads)
            {
                squad.Value.SquadChanged += OnSquadChanged;
            }
            
            // Duration and elapsed time of the current event drive the end timer.
            _endTimer.StartTick(_dataCenter.NpcChainsModel.GetDuration(_eventId), _dataCenter.NpcChainsModel.GetElapsed(_eventId));

            CheckEventState();

            // The event id is passed as a delegate so the checker reads the current id each time
            // it runs.
            _tutorialChecker = new ScreenNpcChainTutorialChecker(_logic, _dataCenter, () => _eventId, _npcButtonsController.GetHireAndStartBlock(), _guiManager, _squadsContainer);
            _tutorialChecker.Init();

            _logic.Data.self.tutorialStagesDone.ItemChanged += OnTutorialDone;

            _logic.Data.self.npcChains.ItemChanged += OnNpcChainEventChanged;
            _hintsController.UpdateHints(_dataCenter, _logic);
        }

        public static void SetBackType(BackButtonType type)
        {
            _backType = type;
        }
        
        private void ReinitSquads()
        {
            ClearSquadsContainer();
            InitSquads();
        }
        
        public void ClearSquadsContainer()
        {
            // Only active children are removed; inactive children stay in the container.
            _squadsContainer.RemoveAllChildren(z => z.gameObject.activeSelf);
        }

        public void OnOpenTopDialogClicked()
        {
            var dialog = _guiManager.ShowDialog<NpcChainTopPointsView>();
            dialog.ViewModel.SetEventId(_eventId);
        }

        private void InitSquads()
        {
            if (IsDestroying)
            {
                return;
            }
            // NpcChainSquadsHelper fills the container from the two prefabs. The bottom-left group
            // stays visible until every cell of the event is completed.
            NpcChainSquadsHelper.UpdateSquads(_dataCenter, _logic, _guiManager, _squadsContainer, _addButtonPrefab, _squadButtonPrefab, null);
            _leftBottomGroup.SetActive(!_logic.Queries.NpcChain.AllCellsCompleted(_eventId));
        }
        
        private void OnSquadsCountChanged(int id, Squad squad)
        {
            // Any change in the player's squads triggers another UpdateNpcChainSquads, followed by
            // a full rebuild through ReinitSquads.
            _logic.Commands.UpdateNpcChainSquads(_eventId, ReinitSquads);
        }

        public void OnRewardsInfoClicked()
        {
            var eventData = _logic.Data.self.npcChains[_eventId];
            var dialog = _guiManager.ShowDialog<NpcChainRewardDialog>();
            dialog.Init(_eventId, eventData.eventDefId);
        }
        
        public void OnAddClick()
        {
            var dialog = _guiManager.TryGetOrCreate<NpcChainUnitsDialog>(DisplayMode.DialogAddFront);
            dialog.ViewModel.Init(_eventId);
        }

        private void OnSquadChanged(int id, SquadModel squad)
        {
            // this == null uses Unity's destroyed-object check. A squad event raised after the
            // screen object is gone, or after the event has left the player's data, therefore does
            // nothing.
            if (this == null || gameObject == null || !_logic.Queries.NpcChain.HasEvent(_eventId))
            {
                return;
            }
            // Squads are rebuilt before the tutorial checker reruns because HighlightHire looks
            // for empty squad slots among the container's current children.
            ReinitSquads();
            _hintsController.UpdateHints(_dataCenter, _logic);
            _tutorialChecker.Init();
        }

        public void OnHelpClicked()
        {
            var title = _dataCenter.NpcChainsModel.GetHelpDialogTitle(_eventId);
            var descriptions = _dataCenter.NpcChainsModel.GetHelpDescriptions(_eventId);
            // Each help description becomes one WarHelpEntry, in the same order.
            WarHelpEntry[] items = descriptions.Select(desc => new WarHelpEntry(desc)).ToArray();
            var dialog = _guiManager.ShowDialog<WarHelpDialog>();
            dialog.Init(items, title);
        }

        private void OnNpcChainEventChanged(string slotId, ChainEvent eventData)
        {
            // Only the removal of the shown event, reported as a null value for its slot, sends
            // the player home; updates and other slots are ignored.
            if (slotId != _eventId || eventData != null)
            {
                return;
            }

            _guiManager.CloseAllDialogs();
            GameStateManager.ReturnHome();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            IsDestroying = true;
            _logic.Data.self.squads.ItemChanged -= OnSquadsCountChanged;

            foreach (var squad in _dataCenter.NpcChainsModel.Squads)
            {
                squad.Value.SquadChanged -= OnSquadChanged;
            }
            
            ClearSquadsContainer();

            _npcChainScreenTopPointsView.Dispose();
            _npcButtonsController.Dispose();

            // InitPreparation may have added this handler; removing it here does nothing if it
            // never was added.
            _dataCenter.NpcChainsModel.NpcChainStateChanged -= CheckEventState;
            _logic.Data.self.tutorialStagesDone.ItemChanged -= OnTutorialDone;
            _logic.Data.self.npcChains.ItemChanged -= OnNpcChainEventChanged;
        }

        private void CheckEventState()
        {
            if (_eventStarted)
            {
                InitStarted();
            }
            else
            {
                InitPreparation();
            }

            bool canChangeSquads = _dataCenter.NpcChainsModel.CanChangeSquads(_eventId);
            // After the layout is set, every active squad button is enabled or disabled according
            // to CanChangeSquads.
            _squadsContainer.GetChildren<Button>(z => z.gameObject.activeSelf, z => z.interactable = canChangeSquads);
        }

        public void OnStartEventClicked()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(
                LocalizedStringExtensions.Localize("npcchain_start_alert_title"),
                LocalizedStringExtensions.Localize("npcchain_start_alert_descr"),
                LocalizedStringExtensions.Localize("continue_button"),
                LocalizedStringExtensions.Localize("cancel_button")
            );
            dialog.OnYesCallback += () =>
            {
                // The overlay blocks input while the start command is sent in a batch;
                // OnStartChainBatchComplete hides it.
                _overlay = BlockingOverlay.ShowConnecting(_guiManager);
                _logic.Commands.StartChainEvent(_eventId);
                _logic.SendBatch().Complete += OnStartChainBatchComplete;
            };
        }

        private void OnStartChainBatchComplete(Elravan.Server.IProcessingTask task)
        {
            // Hide is called only when this screen showed the overlay, and the field is reset
            // either way.
            if (_overlay != null)
            {
                BlockingOverlay.Hide(_guiManager, false);
            }
            
            _overlay = null;

            var cellId = _logic.Queries.NpcChain.GetCurrentCellId(_eventId);
            // int.Parse needs the cell id to be a decimal number string. For "12", the map view is
            // asked for item 12, the camera looks there, and that item is highlighted.
            var targetPos = _dataCenter.NpcChainGlobalMapView.GetItemPosition(int.Parse(cellId));
            CameraManager.Instance.SetLookPoint(targetPos);
            _dataCenter.NpcChainGlobalMapView.HighlightItem(int.Parse(cellId), true);

            _hintsController.UpdateHints(_dataCenter, _logic);
        }

        public void OnRefillClicked()
        {
            NpcChainSquadsHelper.OnRefillClicked(_dataCenter, _logic, _guiManager);
        }

        public void OnChangeClicked()
        {
            NpcChainSquadsHelper.OnChangeClicked(_dataCenter, _logic, _guiManager, OnAddClick);
        }

        private void InitStarted()
        {
            _npcChainScreenRestrictions.ClearAndHide();
            
            _eventNameLabel.gameObject.SetActive(false);
            _npcButtonsController.UpdateState();

            _playersScoreCounterContainer.gameObject.SetActive(true);
            var scoreData = _logic.Data.self.npcChainScores[_eventId];
            // The player's current points for the event are shown as plain text.
            _playersScoreCounterValue.text = scoreData.points.ToString();

            _npcChainScreenTopPointsView.Init(_eventId);
            _npcChainStreakTimer.Init(_dataCenter, _logic);
        }

        private void InitPreparation()
        {
            var eventData = _logic.Data.self.npcChains[_eventId];
            
            // Removing before adding keeps exactly one subscription, even though CheckEventState,
            // which is itself the handler, can call this method again.
            _dataCenter.NpcChainsModel.NpcChainStateChanged -= CheckEventState;
            _dataCenter.NpcChainsModel.NpcChainStateChanged += CheckEventState;
            _npcButtonsController.UpdateState();

            _playersScoreCounterContainer.gameObject.SetActive(false);
            // The event name comes from the event definition referenced by the player's event
            // data.
            _eventNameLabel.text = _logic.Defs.npcChains.events[eventData.eventDefId].name.Localize(string.Empty);
            _npcChainScreenRestrictions.Init(_logic, _eventId);
        }

        public override bool OnAndroidBackButton()
        {
            // The hardware back button follows the same path as the on-screen back button.
            _backButton.OnClick();
            return true;
        }

        private void OnTutorialDone(string a, bool? __)
        {
            Elravan.Log.Tracer.Log($"Tutor done ", Elravan.Log.TagType.gui);
            // Any change to the completed tutorial stages reruns the tutorial checker.
            _tutorialChecker.Init();
        }

        /// <summary>
        /// Coroutine: active squad buttons get the refill glow material, keep it for _glowTime
        /// seconds, and then have it reset.
        /// </summary>
        public IEnumerator HighlightSquads()
        {
            _squadsContainer.GetChildren(z => z.activeSelf, z =>
            {
                z.SetCustomMaterial(this, _refillGlowMaterial, true);
            });
            yield return new WaitForSeconds(_glowTime);
            _squadsContainer.GetChildren(z => z.activeSelf, z =>
            {
                z.Reset(this);
            });
        }
    }
}
