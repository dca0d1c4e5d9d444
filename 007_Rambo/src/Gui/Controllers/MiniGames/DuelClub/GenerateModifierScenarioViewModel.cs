/*
 * Gated action that generates a new modifier in the chosen slot, costing the model's generation
 * price.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class GenerateModifierScenarioViewModel : ModifierSlotScenarioViewModel
    {
        public GenerateModifierScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override int RequiredAmount
        {
            get
            {
                return Model.GenerateModifierEnergyCost;
            }
        }

        public override void OnEnergyIsEnough()
        {
            // _slotId.Value throws InvalidOperationException if SetSlotId was never called.
            Model.GenerateNewModifier(_slotId.Value);
        }
    }
}
