/*
 * Gated action that removes the modifier in an activated slot for that slot's removal cost.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class RemoveActivatedModifierScenarioViewModel : ModifierSlotScenarioViewModel
    {
        public RemoveActivatedModifierScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override int RequiredAmount
        {
            get
            {
                // Needs SetSlotId first; otherwise _slotId.Value throws InvalidOperationException.
                return Model.GetActivatedModifierRemovalCost(_slotId.Value);
            }
        }

        public override void OnEnergyIsEnough()
        {
            Model.RemoveActivatedModifier(_slotId.Value);
        }
    }
}
