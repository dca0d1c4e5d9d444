/*
 * Supplies LookAtHeroScenario with the steps that show a hero standing at a clan hero place on the
 * map. Init stores the map item id. The show step reads that item's model and view from DataCenter
 * only when the property is read, so Init must run first. The carrier switch step is used only
 * when the game is not already in the OurCarrier state.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public class LookAtClanHeroPlaceScenarioViewModel : LookAtHeroScenarioViewModel
  {
    private int _heroPlaceMapItemId;

    public LookAtClanHeroPlaceScenarioViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    /// <summary>
    /// A single step object is returned as the whole sequence, so the step type must itself be an
    /// enumerable of steps.
    /// </summary>
    public override IEnumerable<IScenarioStep> SwitchScenarioSteps
    {
      get
      {
        return new PlayerCarrierSwitchScenarioStep();
      }
    }
    
    public override IEnumerable<IScenarioStep> ShowHeroScenarioSteps
    {
      get
      {
        return new ShowHeroViewScenarioStep(HeroPlacePosition, HeroPlaceView);
      }
    }

    private Vector3 HeroPlacePosition
    {
      get
      {
        var mapItem = HeroPlaceModel;
        // The 2D map coords become world X and Z at height 0; for example, coords (12, 7) give
        // (12, 0, 7).
        return new Vector3(mapItem.Coords.x, 0f, mapItem.Coords.y);
      }
    }

    private HeroPlaceModel HeroPlaceModel
    {
      get { return DataCenter.MapModel.GetMapItem<HeroPlaceModel>(_heroPlaceMapItemId); }
    }

    private IMapItemView HeroPlaceView
    {
      get { return DataCenter.MapView.GetMapItemView(_heroPlaceMapItemId); }
    }

    public override bool IsSwitchRequired
    {
      get { return GameStateManager.GameState != GameState.OurCarrier; }
    }

    public void Init(int heroPlaceMapItemId)
    {
      _heroPlaceMapItemId = heroPlaceMapItemId;
    }
  }
}
