/*
 * Holds the state behind a current modifier slot, reading its modifier id and state from the model
 * by SlotId. It refreshes on every ModifierRemoved event. On ModifierSlotUpdateRequired it acts
 * only when the event names this slot; it then refreshes and sets ModifierAnimation to Show so the
 * view plays that trigger. An activated slot dispatches that event when its own animation
 * completes.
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
    public class CurrentModifierSlotViewModel : ModifierSlotViewModelBase
    {
        #region Constructor

        public CurrentModifierSlotViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        #endregion

        #region Bindable properties

        public string ModifierAnimation { get; private set; }

        #endregion

        #region ViewModelBase methods

        public override ModifierSlotTooltipContentViewModel CreateTooltipContentViewModel()
        {
            var contentViewModel = CreateMiniGameViewModel<CurrentModifierSlotTooltipContentViewModel>();
            contentViewModel.SetSlotId(SlotId);
            return contentViewModel;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            Subscribe<ModifierSlotUpdateRequired>(OnModifierSlotUpdateRequired);
            Subscribe<ModifierRemoved>(OnModifierRemoved);
        }
        #endregion


        #region Rambo.Gui.Controllers.MiniGames.DuelClub.ModifierSlotViewModelBase methods

        protected override string GetModifierId()
        {
            return Model.GetCurrentModifierId(SlotId);
        }

        protected override DuelClubModifierState GetModifierState()
        {
            return Model.GetCurrentModifierState(SlotId);
        }

        #endregion


        #region Private members

        void OnModifierSlotUpdateRequired(ModifierSlotUpdateRequired args)
        {
            if (args.CurrentModifierSlotId != SlotId)
            {
                return;
            }

            // The refresh comes first so the new modifier is bound before the Show trigger fires.
            SetModifierSlotId(SlotId);
            ChangeProperty(() => ModifierAnimation, "Show");
        }

        void OnModifierRemoved(ModifierRemoved args)
        {
            // Every removal refreshes this slot, whichever slot the event names.
            SetModifierSlotId(SlotId);
        }

        #endregion
    }
}
