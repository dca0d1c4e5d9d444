/*
 * A daily gifts view model that adds one action, collecting the current reward through the daily
 * gift model.
 */
namespace Rambo.Gui.Controllers
{
    public class CollectDailyGiftsScenarioViewModel : DailyGiftsScenarioViewModel
    {
        public CollectDailyGiftsScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public void CollectReward()
        {
            DailyGiftModel.CollectReward();
        }
    }
}
