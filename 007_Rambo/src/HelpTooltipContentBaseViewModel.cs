/*
 * View model for tooltip content. Its one addition creates reward factories through
 * IRewardsService, passing itself as the first argument.
 */
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
 
public class HelpTooltipContentBaseViewModel : ViewModelBase
{
    public HelpTooltipContentBaseViewModel(IViewModelFactory factory) : base(factory)
    {
    }

    public IRewardsFactory CreateRewardsFactory(CommonRewardDef rewardDef)
    {
        return this.Use<IRewardsService>().CreateFactory(this, rewardDef);
    }
}
