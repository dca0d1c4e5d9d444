/*
 * Reward view model for hero boost consumables: it looks the reward id up in the consumable
 * definitions to get the icon and tooltip, and fixes the category, border and shine flags.
 */
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.SharedLogic;


namespace Rambo.Gui.Controllers
{
	public class ConsumableRewardViewModel : CommonRewardViewModel
    {
        public ConsumableRewardViewModel(IViewModelFactory factory) : base(factory) { }

        protected override string GetIcon(CommonRewardData data)
        {
            var defs = Logic.Defs.heroBoostConsumables;
            // Ids missing from the definitions fall back to the raw id as the icon name.
            return defs.ContainsKey(data.Id) ? defs[data.Id].icon : data.Id;
        }

        protected override LocalizedString GetTooltipText(CommonRewardData data)
        {
            var defs = Logic.Defs.heroBoostConsumables;
            // Unknown ids get an empty tooltip, since the dictionary is checked before it is
            // indexed.
            return defs.ContainsKey(data.Id) ? defs[data.Id].desc.Localize() : LocalizedString.Empty;
        }

        public override RewardCategory Category => RewardCategory.Consumables;

        public override bool ShowBorder => false;

        public override bool ShowShine => true;
    }
}
