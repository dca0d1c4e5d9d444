/*
 * Supplies the icon and tooltip for a hero-part reward by looking the reward's Id up in the hero
 * definitions. It reports the HeroParts category and shows a border without shine.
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
    public class HeroPartRewardViewModel : CommonRewardViewModel
    {
        
        public HeroPartRewardViewModel(IViewModelFactory factory) : base (factory)
        {
            
        }

        protected override string GetIcon(CommonRewardData data)
        {
            var heroDefs = Logic.Defs.heroes;
            
            // When the Id has no hero definition, the Id itself is returned as the icon name, so
            // the indexer is only reached for known ids.
            return heroDefs.ContainsKey(data.Id) ? heroDefs[data.Id].smallIcon : data.Id;
        }

        protected override LocalizedString GetTooltipText(CommonRewardData data)
        {
            var heroDefs = Logic.Defs.heroes;
            
            // Unknown ids get an empty tooltip instead of a lookup.
            return heroDefs.ContainsKey(data.Id) ? heroDefs[data.Id].tooltipText.Localize() : LocalizedString.Empty;
        }


        public override RewardCategory Category
        {
            get { return RewardCategory.HeroParts; }
        }

        public override bool ShowBorder { get { return true; } }
        
        public override bool ShowShine { get { return false; } }
        
    }
}
