/*
 * Gated action that removes the modifier in a current slot for that slot's removal cost.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class RemoveCurrentModifierScenarioViewModel : ModifierSlotScenarioViewModel
    {
        public RemoveCurrentModifierScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override int RequiredAmount
        {
            get
            {
                // Needs SetSlotId first; otherwise _slotId.Value throws InvalidOperationException.
                return Model.GetCurrentModifierRemovalCost(_slotId.Value);
            }
        }

        public override void OnEnergyIsEnough()
        {
            Model.RemoveCurrentModifier(_slotId.Value);
        }
    }
}
