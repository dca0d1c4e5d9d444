/*
 * Gives a chest reward entry its icon and tooltip by looking the reward Id up in the chest
 * definitions, and fixes its display flags to the chest category with shine and no border.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Data;

namespace Rambo.Gui.Controllers
{
    public class ChestRewardViewModel : CommonRewardViewModel
    {
        public ChestRewardViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override string GetIcon(CommonRewardData data)
        {
            Dictionary<string, lanvetor.rambo.defData.ChestDef> chestsDefs = Logic.Defs.chests;
            // An Id that matches no chest definition is used directly as the icon name.
            return chestsDefs.ContainsKey(data.Id) ? chestsDefs[data.Id].icon : data.Id;
        }

        protected override Elravan.Locale.LocalizedString GetTooltipText(CommonRewardData data)
        {
            Dictionary<string, lanvetor.rambo.defData.ChestDef> chestsDefs = Logic.Defs.chests;
            // An unknown Id gets an empty tooltip, not a lookup failure.
            return chestsDefs.ContainsKey(data.Id) ? chestsDefs[data.Id].desc.Localize() :
                Elravan.Locale.LocalizedString.Empty;
        }

        public override RewardCategory Category => RewardCategory.Chests;
        public override bool ShowBorder => false;
        public override bool ShowShine => true;
    }
}
