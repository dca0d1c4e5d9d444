/*
 * A daily gifts scenario whose free chest step collects the reward directly and returns no
 * follow-up step.
 */
using Rambo.Scenarios.ScenarioSteps;
using evtedor;

namespace Rambo.Gui.Controllers
{
    public class CollectDailyGiftsScenario : DailyGiftsScenario<CollectDailyGiftsScenarioViewModel>
    {
        protected override IScenarioStep ProcessFreeChest()
        {
            ViewModel.CollectReward();
            return null;
        }
    }
}
