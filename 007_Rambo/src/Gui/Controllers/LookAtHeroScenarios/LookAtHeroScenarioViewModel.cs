/*
 * Base contract for the look-at-hero view models. Each subclass supplies the steps that switch to
 * the right map, whether that switch is needed now, and the steps that then show the hero.
 * LookAtHeroScenario reads them in that order.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public abstract class LookAtHeroScenarioViewModel : ViewModelBase
  {
    public abstract IEnumerable<IScenarioStep> SwitchScenarioSteps { get; }

    public abstract IEnumerable<IScenarioStep> ShowHeroScenarioSteps { get; }

    public abstract bool IsSwitchRequired { get; }

    protected LookAtHeroScenarioViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }
  }
}
