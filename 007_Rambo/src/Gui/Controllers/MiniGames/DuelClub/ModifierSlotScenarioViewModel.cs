/*
 * Base for energy-gated actions that target one modifier slot, keeping bindings inactive until a
 * slot id is set.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class ModifierSlotScenarioViewModel : EnergyScenarioViewModel
    {
        protected int? _slotId;

        protected ModifierSlotScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override bool CanRefreshBindings
        {
            get
            {
                // Holds bindings back until SetSlotId has run, so subclasses never read
                // _slotId.Value while it is empty.
                return base.CanRefreshBindings && _slotId.HasValue;
            }
        }

        public void SetSlotId(int slotId)
        {
            _slotId = slotId;
            // Announces every property, so values that depend on the slot, such as RequiredAmount,
            // are read again.
            AllPropertiesChanged();
        }
    }
}
