/*
 * Entry scenario for daily gifts. When the view model reports the feature available, it opens
 * DailyGiftDialog and ends. Otherwise it yields the free chest step a subclass supplies, or
 * nothing if that step is null.
 */
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers
{
    public abstract class DailyGiftsScenario<TViewModel> : ScenarioBase<TViewModel> where TViewModel : DailyGiftsScenarioViewModel
    {
        protected DailyGiftsScenario()
        {
        }

        public override IEnumerable<IScenarioStep> Scenario()
        {
            if (ViewModel.IsFeatureAvailable)
            {
                this.Use<IGuiManager>().ShowDialog<DailyGiftDialog>(true, false);
                yield break;
            }

            var step = ProcessFreeChest();
            if (step != null)
            {
                yield return step;
            }
        }
        
        protected abstract IScenarioStep ProcessFreeChest();
    }
}
