/*
 * Supplies the look-at-hero steps for a hero in an NPC chain squad, keyed by the event id given to
 * Init. The switch is skipped only when the game is already on the NPC chain global map and that
 * map was last opened for this same event; any other state or event triggers the
 * NpcChainSwitchScenarioStep.
 */
using System.Collections.Generic;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public class LookAtNpcChainSquadHeroScenarioViewModel : LookAtHeroScenarioViewModel
  {
    private string _npcChainEventId;

    public LookAtNpcChainSquadHeroScenarioViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    public override IEnumerable<IScenarioStep> SwitchScenarioSteps
    {
      get
      {
        return new NpcChainSwitchScenarioStep(_npcChainEventId);
      }
    }

    public override IEnumerable<IScenarioStep> ShowHeroScenarioSteps
    {
      get
      {
        return CreateShowHeroScenarioSteps();
      }
    }

    public override bool IsSwitchRequired
    {
      get { return !IsNpcChainGlobalMap; }
    }

    private bool IsNpcChainGlobalMap
    {
      get { return GameStateManager.GameState == GameState.NpcChainGlobalMap && DataCenter.NpcChainsModel.LastOpenedNpcChainEventId == _npcChainEventId; }
    }

    /// <summary>
    /// A new show step is built on every read, and this view model's container is shared into it
    /// before it is returned.
    /// </summary>
    private IEnumerable<IScenarioStep> CreateShowHeroScenarioSteps()
    {
      var showHeroStep = new ShowNpcChainHeroScenarioStep(_npcChainEventId);
      ShareContainer(showHeroStep);
      return showHeroStep;
    }

    public void Init(string npcChainEventId)
    {
      _npcChainEventId = npcChainEventId;
    }
  }
}
