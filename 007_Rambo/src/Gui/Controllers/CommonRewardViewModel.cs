/*
 * Reward view model for common reward data, which reads the count straight from the data.
 */
using Rambo.Gui.Data;

namespace Rambo.Gui.Controllers
{
	public abstract class CommonRewardViewModel : RewardViewModel<CommonRewardData>
	{
		protected CommonRewardViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		protected override int GetCount(CommonRewardData data)
		{
			return data.Count;
		}
	}
}
