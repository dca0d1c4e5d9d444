/*
 * Abstract base for a modifier slot view model: SetModifierSlotId stores the slot index, then
 * resolves the modifier id and state through subclass lookups.
 */
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class ModifierSlotViewModelBase : DuelClubViewModel
    {
        protected ModifierSlotViewModelBase(IViewModelFactory factory) : base(factory)
        {
        }
        
        public int SlotId { get; private set; }

        public string ModifierId { get; private set; }

        public DuelClubModifierState ModifierState { get; private set; }
        
        public abstract ModifierSlotTooltipContentViewModel CreateTooltipContentViewModel();

        public virtual void SetModifierSlotId(int slotId)
        {
            // SlotId is changed first because GetModifierId and GetModifierState may read it.
            this.ChangeProperty(() => SlotId, slotId);
            this.ChangeProperty(() => ModifierId, GetModifierId());
            this.ChangeProperty(() => ModifierState, GetModifierState());
        }

        protected abstract string GetModifierId();

        protected abstract DuelClubModifierState GetModifierState();
    }
}
