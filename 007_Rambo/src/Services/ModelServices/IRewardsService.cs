/*
 * Creates a rewards factory for a reward definition under a parent view model.
 */
using Elravan.Common;
using Rambo.Gui.Controllers;
using lanvetor.rambo.defData;

namespace Rambo.Services.ModelServices {
    public interface IRewardsService : IModelService {
        IRewardsFactory CreateFactory(ViewModelBase parentViewModel, CommonRewardDef rewardDef);
    }
}
