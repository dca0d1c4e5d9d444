/*
 * Carries an AbilitiesSlotItem together with the hero id and the slot index it belongs to, so the
 * three values travel as one object.
 */
using AbilitiesSlotItem = Rambo.Gui.Controllers.Elements.AbilitiesSlot.AbilitiesSlotItem;

namespace Rambo.Gui.Data
{
    public class HeroAbilitySlotTransitData
    {
        public AbilitiesSlotItem AbilityItem;
        public int HeroId;
        public int SlotIndex;

        public HeroAbilitySlotTransitData(AbilitiesSlotItem abilityItem, int heroId, int slotIndex)
        {
            AbilityItem = abilityItem;
            HeroId = heroId;
            SlotIndex = slotIndex;
        }

    }
}
