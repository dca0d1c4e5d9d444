/*
 * Supplies the look-at-hero steps for a hero at a place on the player's own location map. Init
 * stores the map item id, and the show step reads the model and view for that id later. The home
 * switch steps are used only when the game is not in the Location state.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public class LookAtPlayerHeroPlaceScenarioViewModel : LookAtHeroScenarioViewModel
  {
    private int _heroPlaceMapItemId;

    public LookAtPlayerHeroPlaceScenarioViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    public override IEnumerable<IScenarioStep> SwitchScenarioSteps
    {
      get { return new HomeSwitchScenarioSteps(); }
    }

    public override IEnumerable<IScenarioStep> ShowHeroScenarioSteps
    {
      // The position and view are looked up when this property is read. LookAtHeroScenario reads
      // it only after yielding any switch steps, so the item only needs to exist on the map by
      // then.
      get { return new ShowHeroViewScenarioStep(HeroPlacePosition, HeroPlaceView); }
    }

    private Vector3 HeroPlacePosition
    {
      get
      {
        var mapItem = HeroPlaceModel;
        // Map x and y become world X and Z at height 0; for example, (3, 8) gives (3, 0, 8).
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
      get { return GameStateManager.GameState != GameState.Location; }
    }

    public void Init(int heroPlaceMapItemId)
    {
      _heroPlaceMapItemId = heroPlaceMapItemId;
    }
  }
}
