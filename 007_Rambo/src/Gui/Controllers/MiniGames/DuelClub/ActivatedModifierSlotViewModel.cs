/*
 * Holds the state behind one activated-modifier slot and decides what a click does. The modifier
 * id and state are read from the model by SlotId through the two overrides near the end.
 * SetModifierSlotId passes the id to the base class and then recomputes IsSlotActive. The
 * ModifierGenerated and ModifierRemoved handlers refresh the whole slot when the event names this
 * slot; otherwise they only recompute IsSlotActive, because a change in another slot can change
 * whether generation is allowed. Actions reach the view by setting bindable properties through
 * ChangeProperty.
 */
using Rambo.Models.Competition.DuelClub;
using Elravan.Common;
using Elravan.Log;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Elravan.Locale;
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class ActivatedModifierSlotViewModel : ModifierSlotViewModelBase
    {
        const string ALERT_TEXT_LOCALE_KEY = "duel_club_max_modifiers_alert";


        #region Constructor

        public ActivatedModifierSlotViewModel(IViewModelFactory factory)
            : base(factory)
        {

        }

        #endregion


        #region Own properties

        /// <summary>
        /// True only for an empty slot while the model allows generating a modifier.
        /// </summary>
        public bool CanGenerateModifier
        {
            get { return ModifierId == null && Model.CanGenerateModifier; }
        }

        #endregion


        #region Bindable properties

        public bool IsSlotActive { get; private set; }

        public bool ShowModifierTooltip { get; private set; }

        public GenerateModifierScenarioViewModel GenerateModifierScenarioViewModel { get; private set; }

        public LocalizedString AlertText { get; private set; }

        #endregion


        #region ViewModelBase methods

        protected override void OnInitialized()
        {
            base.OnInitialized();
            Subscribe<ModifierGenerated>(OnModifierGenerated);
            Subscribe<ModifierRemoved>(OnModifierRemoved);
        }

        public override void SetModifierSlotId(int slotId)
        {
            base.SetModifierSlotId(slotId);
            UpdateIsActive();
        }

        #endregion


        #region Public members

        /// <summary>
        /// Finds the current modifier slot that holds this slot's modifier and dispatches
        /// ModifierSlotUpdateRequired for it; the view calls this when its animation completes.
        /// </summary>
        public void DispatchSlotUpdateEvent()
        {
            var currentModifierSlot = Model.FindCurrentModifierSlot(ModifierId);
            var parameters = new ModifierSlotUpdateRequired(GameId, currentModifierSlot.Value);
            Use<IEventDispatcher>().Dispatch(parameters);
        }

        public override ModifierSlotTooltipContentViewModel CreateTooltipContentViewModel()
        {
            var contentViewModel = CreateMiniGameViewModel<ActivatedModifierSlotTooltipContentViewModel>();
            contentViewModel.SetSlotId(SlotId);
            return contentViewModel;
        }

        /// <summary>
        /// Click order: an occupied slot shows its tooltip, an empty slot starts generation when
        /// that is allowed, and otherwise the maximum-modifiers alert is shown.
        /// </summary>
        public void OnClick()
        {
            if (ModifierId != null)
            {
                ShowTooltip();
                return;
            }

            if (CanGenerateModifier)
            {
                GenerateModifier();
                return;
            }

            ShowAlert();
        }

        void ShowTooltip()
        {
            ChangeProperty(() => ShowModifierTooltip, true);
        }
        
        void GenerateModifier()
        {
            ChangeProperty(() => GenerateModifierScenarioViewModel, CreateGenerateModifierScenarioViewModel());
        }

        GenerateModifierScenarioViewModel CreateGenerateModifierScenarioViewModel()
        {
            var viewModel = CreateMiniGameViewModel<GenerateModifierScenarioViewModel>();
            viewModel.SetSlotId(SlotId);
            return viewModel;
        }

        void ShowAlert()
        {
            ChangeProperty(() => AlertText, ALERT_TEXT_LOCALE_KEY.Localize());
        }

        #endregion


        #region Rambo.Gui.Controllers.MiniGames.DuelClub.ModifierSlotViewModelBase methods

        protected override string GetModifierId()
        {
            return Model.GetActivatedModifierId(SlotId);
        }

        protected override DuelClubModifierState GetModifierState()
        {
            return Model.GetActivatedModifierState(SlotId);
        }

        #endregion


        #region Private members

        void OnModifierGenerated(ModifierGenerated args)
        {
            // A modifier generated in another slot only changes whether generation is still
            // allowed, so only IsSlotActive is recomputed; for this slot the full refresh runs.
            if (args.ActivatedModifierSlotId != SlotId)
            {
                UpdateIsActive();
                return;
            }

            SetModifierSlotId(SlotId);
        }

        void OnModifierRemoved(ModifierRemoved args)
        {
            // A removal naming no slot (null) or another slot only recomputes IsSlotActive.
            if (args.ActivatedModifierSlotId != null && args.ActivatedModifierSlotId == SlotId)
            {
                SetModifierSlotId(SlotId);
                return;
            }

            UpdateIsActive();
        }

        void UpdateIsActive()
        {
            // Example: an empty slot while the model reports CanGenerateModifier as false is
            // inactive and greyed by the view; an occupied slot is active either way.
            var isActive = ModifierId != null || Model.CanGenerateModifier;
            ChangeProperty(() => IsSlotActive, isActive);
        }

        #endregion
    }
}
