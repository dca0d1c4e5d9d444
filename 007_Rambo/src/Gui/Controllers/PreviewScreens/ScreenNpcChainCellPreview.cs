/*
 * Previews one cell of an NPC chain event. The view draws squads, hints and start/change/refill
 * actions, while the view model reads event state from shared logic and the NPC chains model. Init
 * stores the cell id, subscribes to squad, chain-collection and chain-state events, and raises
 * change notifications. Each of those events, and completion of the start-event batch, calls
 * Reinit, which unsubscribes and runs Init again. If the last opened event no longer exists, Init
 * sets NeedCloseAll and returns home instead.
 */
using System;
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenNpcChainCellPreview : ScreenPreview<ScreenNpcChainCellPreviewViewModel>
    {
        [SerializeField, UsedImplicitly]
        private GameObject _addSquadButton;
        [SerializeField, UsedImplicitly]
        private NpcChainButtonsController _npcButtonsController;
        [SerializeField, UsedImplicitly]
        private NpcChainHintsController _hintsController;
        /// <summary>
        /// Seconds the refill glow material stays on in HighlightSquads.
        /// </summary>
        [SerializeField, UsedImplicitly]
        private float _glowTime = 3f;
        [SerializeField, UsedImplicitly]
        private Material _refillGlowMaterial;

        /// <summary>
        /// Connecting overlay shown after the start-event confirmation; it is hidden on the next
        /// DrawUnits.
        /// </summary>
        private BlockingOverlay _overlay;

        protected override void Start()
        {
            base.Start();
            _npcButtonsController.Init();
        }

        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        private bool EventStarted
        {
            get { throw new NotSupportedException(); }
            set
            {
                // When the event has started, every active Button under the units container
                // becomes non-interactive; otherwise they are enabled again.
                _unitsContainer.GetChildren<Button>(z => z.gameObject.activeSelf, z => z.interactable = !value);
            }
        }

        private bool AttackAvailable
        {
            get { throw new NotSupportedException(); }
            set
            {
                // Attack button and NPC chain buttons are mutually exclusive: the attack button
                // shows only while some squad is ready for battle.
                _attackButton.gameObject.SetActive(value);
                _npcButtonsController.gameObject.SetActive(!value);
            }
        }

        private BackButtonType BackType
        {
            get { throw new NotSupportedException(); }
            set
            {
                _homeButton.Init(value);
            }
        }

        private bool NeedCloseAll
        {
            get { throw new NotSupportedException(); }
            set
            {
                // The value is ignored: each time the binding writes it, all dialogs close.
                GuiManager.CloseAllDialogs();
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => EventStarted, vm => vm.EventStarted);
            Bind(() => AttackAvailable, vm => vm.AttackAvailable);
            Bind(() => NeedCloseAll, vm => vm.NeedCloseAll);
            Bind(() => BackType, vm => vm.BackType);
        }

        protected override void DrawUnits(List<SquadElementParams> parameters)
        {
            // Hide the overlay left by OnStartEventClicked once units are redrawn; the field is
            // cleared either way.
            if (_overlay != null)
            {
                BlockingOverlay.Hide(GuiManager);
            }
            _overlay = null;

            base.DrawUnits(parameters);

            // The helper refreshes squad items using the add button and the unit prefab. Its
            // callback closes this screen and opens a new preview whose Reinit reuses the static
            // cell id stored by the last Init.
            NpcChainSquadsHelper.UpdateSquads(ViewModel.GetDataCenter(), ViewModel.GetLogic(), GuiManager, _unitsContainer, _addSquadButton.GetComponent<Button>(), _unitItemPrefab.GetComponent<Button>(), () =>
                                                                                                                                                    {
                                                                                                                                                        Close();
                                                                                                                                                        GuiManager.ShowScreen<ScreenNpcChainCellPreview>().ViewModel.Reinit();
                                                                                                                                                    });

            // Hidden after the base draw so the header stays off whatever the base did with it.
            _unitsHeader.gameObject.SetActive(false);
            _hintsController.UpdateHints(ViewModel.GetDataCenter(), ViewModel.GetLogic());
        }

        public void OnAddClick()
        {
            var viewModel = ViewModel.CreateUnitsDialogViewModel();
            GuiManager.ShowDialog<NpcChainUnitsDialog>(true, false, viewModel);
        }

        public void OnStartEventClicked()
        {
            var dialog = GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("npcchain_start_alert_title".Localize(), "npcchain_start_alert_descr".Localize(), "yes_button".Localize(), "no_button".Localize());
            // On confirmation, input is blocked by a connecting overlay before the start command
            // is sent.
            dialog.OnYesCallback += () =>
                                    {
                                        _overlay = BlockingOverlay.ShowConnecting(GuiManager);
                                        ViewModel.StartChainEvent();
                                    };
        }

        public void OnChangeClicked()
        {
            NpcChainSquadsHelper.OnChangeClicked(ViewModel.GetDataCenter(), ViewModel.GetLogic(), GuiManager, OnAddClick);
        }

        public void OnRefillClicked()
        {
            NpcChainSquadsHelper.OnRefillClicked(ViewModel.GetDataCenter(), ViewModel.GetLogic(), GuiManager);
        }

        /// <summary>
        /// Coroutine: gives each active child the glow material, waits _glowTime seconds (3 by
        /// default), then resets the children that are still active.
        /// </summary>
        public IEnumerator HighlightSquads()
        {
            _unitsContainer.GetChildren(z => z.activeSelf, z => GuiEffect.SetCustomMaterial(z, this, _refillGlowMaterial));
            yield return new WaitForSeconds(_glowTime);
            _unitsContainer.GetChildren(z => z.activeSelf, z => GuiEffect.Reset(z, this));
        }
    }

    public class ScreenNpcChainCellPreviewViewModel : ScreenPreviewViewModel
    {
        /// <summary>
        /// Static, so every instance shares the cell id and a new screen's Reinit rebuilds the last
        /// initialised cell.
        /// </summary>
        private static int _chainMapCellId;

        public ScreenNpcChainCellPreviewViewModel(IViewModelFactory factory) : base(factory) { }

        public override void Reinit()
        {
            // Unsubscribing first keeps Init's subscriptions from stacking, so each event calls
            // Reinit once.
            Unsubscribe();
            Init(_chainMapCellId, BackType);
        }

        public bool NeedCloseAll { get; private set; }
        
        public IDataCenter GetDataCenter()
        {
            return DataCenter;
        }

        public ISharedLogic GetLogic()
        {
            return Logic;
        }

        /// <summary>
        /// All chain queries below use the last opened event id from the model.
        /// </summary>
        private string EventId
        {
            get { return DataCenter.NpcChainsModel.LastOpenedNpcChainEventId; }
        }

        public bool EventStarted
        {
            get { return Logic.Queries.NpcChain.IsEventStarted(EventId); }
        }

        private bool EventLocked
        {
            get { return Logic.Queries.NpcChain.IsEventLocked(EventId); }
        }

        private bool HasEvent
        {
            get { return Logic.Queries.NpcChain.HasEvent(EventId); }
        }
        
        public bool AttackAvailable
        {
            get { return Logic.Queries.NpcChain.AnySquadsReadyForBattle(EventId); }
        }

        public void Init(int chainMapCellId, BackButtonType backButonType)
        {
            // Without the event, the header cannot be built, so the screen leaves for home.
            if (!HasEvent)
            {
                ReturnHome();
                return;
            }
            
            CanRefreshBindings = true;
            _chainMapCellId = chainMapCellId;
            BackType = backButonType;

            // The cell id maps to a map id, which indexes the NPC base defs; the header shows that
            // base's level and rating 0.
            var baseDef = DataCenter.Defs.npcBases[DataCenter.NpcChainsModel.GetChainCellMapId(_chainMapCellId)];
            var eventDefId = Logic.Data.self.npcChains[EventId].eventDefId;
            var eventNameKey = Logic.Defs.npcChains.events[eventDefId].name;
            // The event name is localized with the one-based cell number, e.g. cell 0 is shown as
            // 1.
            Init(eventNameKey.Localize(_chainMapCellId + 1), baseDef.level, 0, null);

            foreach (var kvp in DataCenter.NpcChainsModel.Squads)
            {
                kvp.Value.SquadChanged += OnSquadChanged;
            }
            Logic.Data.self.npcChains.ItemChanged += OnNpcChainEventChanged;
            Logic.Data.self.npcChains[EventId].stateChanged += OnChainStateChanged;

            // EventStarted and AttackAvailable are computed on each read, so notifications are
            // raised here for the bindings to pick up the current values.
            PropertyChanged(() => EventStarted);
            PropertyChanged(() => AttackAvailable);
            PropertyChanged(() => BackType);
        }

        public override void TryAttack()
        {
            var mapId = DataCenter.NpcChainsModel.GetChainCellMapId(_chainMapCellId);
            GameStateManager.StartNpcChainBattle(_chainMapCellId, mapId, false);
        }

        private void Unsubscribe()
        {
            // Each source is null-checked and the event key checked for presence, so this can run
            // after an early return from Init or after the event was removed.
            if (DataCenter.NpcChainsModel != null && DataCenter.NpcChainsModel.Squads != null)
            {
                foreach (var kvp in DataCenter.NpcChainsModel.Squads)
                {
                    kvp.Value.SquadChanged -= OnSquadChanged;
                }
            }

            if (Logic.Data.self.npcChains != null)
            {
                Logic.Data.self.npcChains.ItemChanged -= OnNpcChainEventChanged;
                if (EventId != null && Logic.Data.self.npcChains.ContainsKey(EventId))
                {
                    Logic.Data.self.npcChains[EventId].stateChanged -= OnChainStateChanged;
                }
            }
        }

        public void StartChainEvent()
        {
            Logic.Commands.StartChainEvent(EventId);
            // When the batch completes, Reinit rebuilds the state, and the redraw removes the
            // overlay.
            Logic.SendBatch().Complete += OnStartChainBatchComplete;
        }

        private void OnStartChainBatchComplete(Elravan.Server.IProcessingTask task)
        {
            Reinit();
        }

        private void OnChainStateChanged(int state)
        {
            Reinit();
        }

        private void OnSquadChanged(int id, SquadModel squad)
        {
            Reinit();
        }
        /// <summary>
        /// An NPC cell gives no win rating and no resource total.
        /// </summary>
        protected override int GetWinRating()
        {
            return 0;
        }

        protected override PlayerResources GetTotalResources()
        {
            return null;
        }

        private void OnNpcChainEventChanged(string slotId, lanvetor.rambo.gameData.ChainEvent eventData)
        {
            Reinit();
        }

        private void ReturnHome()
        {
            // Raising NeedCloseAll makes the bound view close all dialogs before going home.
            ChangeProperty(() => NeedCloseAll, true);
            GameStateManager.ReturnHome();
        }

        public NpcChainUnitsDialogViewModel CreateUnitsDialogViewModel()
        {
            // The units dialog's view model is created as a child and bound to the current event
            // id.
            var viewModel = CreateChildViewModel<NpcChainUnitsDialogViewModel>();
            viewModel.Init(EventId);
            return viewModel;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Unsubscribing on dispose stops model events from calling Reinit on a disposed view
            // model.
            Unsubscribe();
        }
    }
}
