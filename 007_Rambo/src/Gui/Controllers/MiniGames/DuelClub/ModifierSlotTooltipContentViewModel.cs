/*
 * Abstract view model for a modifier slot tooltip. A subclass names the slot's modifier, its
 * removal cost and the removal view model to run. SetSlotId stores the slot, then builds the
 * modifier tooltip child and a red remove button priced in energy, announcing each through
 * ChangeProperty. Bindings stay inactive until a slot id is set.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Gui.Controllers.Elements.Resource;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class ModifierSlotTooltipContentViewModel : DuelClubViewModel
    {
        private const string REMOVE_LOCALE_KEY = "remove";

        private const string REMOVE_BUTTON_SPRITE_NAME = "button_red";

        /// <summary>
        /// Empty until SetSlotId runs; subclasses read it to resolve ModifierId and RemovalCost.
        /// </summary>
        protected int? _slotId;

        protected ModifierSlotTooltipContentViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }
        
        protected abstract string ModifierId { get; }

        protected abstract int RemovalCost { get; }

        public override bool CanRefreshBindings
        {
            get
            {
                // Blocks binding refreshes until a slot is chosen, since both children depend on
                // it.
                return base.CanRefreshBindings && _slotId.HasValue;
            }
        }

        public ModifierTooltipContentViewModel ModifierTooltip { get; private set; }

        public ResourceButtonViewModel RemoveButton { get; private set; }
        
        public abstract EnergyScenarioViewModel CreateRemoveScenarioViewModel();

        public void SetSlotId(int slotId)
        {
            _slotId = slotId;
            // _slotId is set before the children are created, because ModifierId and RemovalCost
            // may depend on it.
            this.ChangeProperty(() => ModifierTooltip, CreateModifierTooltip());
            this.ChangeProperty(() => RemoveButton, CreateRemoveButton());
        }

        private ModifierTooltipContentViewModel CreateModifierTooltip()
        {
            var viewModel = CreateChildViewModel<ModifierTooltipContentViewModel>();
            viewModel.SetModifierId(ModifierId);
            return viewModel;
        }

        private ResourceButtonViewModel CreateRemoveButton()
        {
            var viewModel = CreateChildViewModel<ResourceButtonViewModel>();
            viewModel.SetText(REMOVE_LOCALE_KEY.Localize());
            // The button shows RemovalCost with the energy icon, a fixed value not tied to live
            // model changes.
            viewModel.AddResource(new ImmutableResourceDataProvider(RemovalCost, Model.EnergyIcon));
            viewModel.SetButtonSpriteName(REMOVE_BUTTON_SPRITE_NAME);
            return viewModel;
        }
    }
}
