/*
 * Reward view model for resource rewards: the reward id serves both as the icon key and as the
 * localization key of the tooltip, and the card shows a counter and shine but no border.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers
{
    public class ResourcesRewardViewModel : CommonRewardViewModel
    {
        public ResourcesRewardViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override string GetIcon(CommonRewardData data)
        {
            return data.Id;
        }

        protected override Elravan.Locale.LocalizedString GetTooltipText(CommonRewardData data)
        {
            return data.Id.Localize();
        }

        public override bool CounterVisible => true;
        public override bool ShowBorder => false;
        public override bool ShowShine => true;
        public override RewardCategory Category => RewardCategory.Resources;
    }
}
