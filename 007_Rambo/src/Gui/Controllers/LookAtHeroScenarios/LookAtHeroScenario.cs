/*
 * Runs a look-at-hero sequence. It closes every dialog, yields the view model's switch steps only
 * when a switch is required, and then yields its show-hero steps.
 */
using System.Collections.Generic;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public class LookAtHeroScenario : ScenarioBase<LookAtHeroScenarioViewModel>
  {
    /// <summary>
    /// Because this is an iterator, nothing runs, not even the dialog closing, until the first step
    /// is requested.
    /// </summary>
    public override IEnumerable<IScenarioStep> Scenario()
    {
      CloseCurrentGui();

      if (ViewModel.IsSwitchRequired)
      {
        foreach (var step in ViewModel.SwitchScenarioSteps)
        {
          yield return step;
        }
      }

      foreach (var step in ViewModel.ShowHeroScenarioSteps)
      {
        yield return step;
      }
    }

    private void CloseCurrentGui()
    {
      Use<IGuiManager>().CloseAllDialogs();
    }
  }
}
