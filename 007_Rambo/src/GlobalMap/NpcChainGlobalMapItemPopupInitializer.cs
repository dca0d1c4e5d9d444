/*
 * Initializer for the regular NPC chain popup. It names the prefab path and, after the base fills
 * the shared fields, passes the item's optional streak reward points; null hides the streak line.
 */
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;

namespace Rambo.GlobalMap 
{
    public class NpcChainGlobalMapItemPopupInitializer : NpcChainGlobalMapItemPopupInitializerBase<NpcChainGlobalItemPopup>
    {
        public NpcChainGlobalMapItemPopupInitializer(NpcChainItem item, IDataCenter dataCenter) : base(item, dataCenter)
        {
        }
        
        private int? StrakRewardPoints
        {
            get { return Item.GetStreakRewardPoints(); }
        }
        
        public override string PrefabId => "Gui/NpcChain/NpcChainGlobalItemPopup";

        protected override void UpdatePopup(NpcChainGlobalItemPopup popup)
        {
            base.UpdatePopup(popup);
            popup.SetStreakRewardPoints(StrakRewardPoints);
        }
    }
}
