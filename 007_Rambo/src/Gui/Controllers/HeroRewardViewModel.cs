/*
 * Gives a hero-boost reward its view data by looking its defId up in the hero definitions for the
 * icon and tooltip. The shown count is fixed at zero, the category is Heroes, and the item has a
 * border but no shine.
 */
using Rambo.Gui;
using Rambo.Gui.Data;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class HeroRewardViewModel : RewardViewModel<HeroBoostRewardDef>
    {
        
        public HeroRewardViewModel(IViewModelFactory factory) : base (factory)
        {

        }

        protected override int GetCount(HeroBoostRewardDef data)
        {
            // Every hero-boost reward reports a count of zero, whatever the def holds.
            return 0;
        }

        protected override string GetIcon(HeroBoostRewardDef data)
        {
            var heroDefs = Logic.Defs.heroes;
            // An unknown defId is returned unchanged as the icon name.
            return heroDefs.ContainsKey(data.defId) ? heroDefs[data.defId].smallIcon : data.defId;
        }

        protected override LocalizedString GetTooltipText(HeroBoostRewardDef data)
        {
            var heroDefs = Logic.Defs.heroes;
            
            return heroDefs.ContainsKey(data.defId) ? heroDefs[data.defId].tooltipText.Localize() : LocalizedString.Empty;
        }


        public override RewardCategory Category
        {
            get { return RewardCategory.Heroes; }
        }

        public override bool ShowBorder { get { return true; } }
        
        public override bool ShowShine { get { return false; } }
    }
}
