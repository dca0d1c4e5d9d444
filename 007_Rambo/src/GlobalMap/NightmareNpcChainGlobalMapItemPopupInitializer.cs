/*
 * Supplies the nightmare popup prefab path. After the base sets the shared fields, it pushes the
 * item's nightmare gains, level, chest icon and consumable icon into the popup.
 */
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.GlobalMap 
{
    public class NightmareNpcChainGlobalMapItemPopupInitializer : NpcChainGlobalMapItemPopupInitializerBase<NightmareNpcChainGlobalItemPopup>
    {
        public NightmareNpcChainGlobalMapItemPopupInitializer(NpcChainItem item, IDataCenter dataCenter) : base(item, dataCenter)
        {
        }

        /// <summary>
        /// The shown level is one above the stored value, so a stored 0 is displayed as 1.
        /// </summary>
        private int NightmareLevel => Item.NightmareLevel + 1;
        
        public override string PrefabId => "Gui/NpcChain/NightmareNpcChainGlobalItemPopup";

        protected override void UpdatePopup(NightmareNpcChainGlobalItemPopup popup)
        {
            base.UpdatePopup(popup);

            var modifier = Item.NightmareGains;
            popup.SetDamageGain(modifier.damage);
            popup.SetHealthGain(modifier.health);
            popup.SetLevel(NightmareLevel);
            popup.SetChestRewardIcon(Item.NightmareChestIcon);
            popup.SetNightmareConsumableIcon(Item.NightmareConsumableIcon);
        }
    }
}
