/*
 * A modifier view model that also carries a decoration state, published through ChangeProperty so
 * a bound view can switch its decorations.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DecoratedModifierViewModel : ModifierViewModel
    {
        public DuelClubModifierState DecorationState { get; private set; }

        public DecoratedModifierViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public void SetState(DuelClubModifierState decorationState)
        {
            ChangeProperty(() => DecorationState, decorationState);
        }
    }
}
