/*
 * Opponent modifier view model that can build a child tooltip view model for its current
 * ModifierId.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class OpponentModifierViewModel : ModifierViewModel
    {
        public OpponentModifierViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }
        
        public ModifierTooltipContentViewModel CreateTooltip()
        {
            var viewModel = CreateChildViewModel<ModifierTooltipContentViewModel>();
            viewModel.SetModifierId(ModifierId);
            return viewModel;
        }
    }
}
