/*
 * Supplies the look-at-hero steps for a hero place inside a mine. The switch step targets the mine
 * map and cell given to Init. The show step finds the hero place by its map item id and reads its
 * model and view only after the switch has run.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios
{
  public class LookAtPlayerMineHeroPlaceScenarioViewModel : LookAtHeroScenarioViewModel
  {
    private string _mineMapId;
    private string _cellId;
    private int _heroPlaceMapItemId;

    public LookAtPlayerMineHeroPlaceScenarioViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    public override IEnumerable<IScenarioStep> SwitchScenarioSteps
    {
      get { return new MineSwitchScenarioStep(_mineMapId, _cellId); }
    }

    public override IEnumerable<IScenarioStep> ShowHeroScenarioSteps
    {
      // Read after the mine switch steps, so the map item is looked up on the map that the switch
      // loaded.
      get { return new ShowHeroViewScenarioStep(HeroPlacePosition, HeroPlaceView); }
    }

    private Vector3 HeroPlacePosition
    {
      get
      {
        var mapItem = HeroPlaceModel;
        // Map x and y become world X and Z at height 0.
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
      // The switch to the mine always runs, whatever the current game state.
      get { return true; }
    }

    public void Init(string mineMapId, string cellId, int heroPlaceMapItemId)
    {
      _mineMapId = mineMapId;
      _cellId = cellId;
      _heroPlaceMapItemId = heroPlaceMapItemId;
    }
  }
}
