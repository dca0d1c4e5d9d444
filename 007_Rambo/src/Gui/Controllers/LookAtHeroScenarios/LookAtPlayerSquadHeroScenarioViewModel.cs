/*
 * Scenario view model that, for the training ground id passed to Init, switches to home when the
 * game is not already in the Location state, then points the camera at that ground's slot and
 * selects its map view. Init must run before the step properties are read, because every lookup
 * goes through the stored id.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Views;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.LookAtHeroScenarios {

    public class LookAtPlayerSquadHeroScenarioViewModel : LookAtHeroScenarioViewModel {

        private int _trainingGroundId;

        public LookAtPlayerSquadHeroScenarioViewModel(IViewModelFactory factory) : base(factory) {
        }

        public override IEnumerable<IScenarioStep> SwitchScenarioSteps {
            get { return new HomeSwitchScenarioSteps(); }
        }

        public override IEnumerable<IScenarioStep> ShowHeroScenarioSteps {
            // The position and view are looked up when this property is read, not when the
            // returned step runs, so the slot and the view must already exist by then.
            get { return new ShowHeroViewScenarioStep(HeroSquadPosition, HeroView); }
        }

        private Vector3 HeroSquadPosition {
            get { return DataCenter.LocationView.LevelLocation.GetSlotPosition(TrainingGroundModel.SlotId).position; }
        }

        private TrainingGroundModel TrainingGroundModel {
            get { return DataCenter.MapModel.GetMapItem<TrainingGroundModel>(_trainingGroundId); }
        }

        private IMapItemView HeroView {
            get { return DataCenter.MapView.GetMapItemView(_trainingGroundId); }
        }

        public override bool IsSwitchRequired {
            get { return GameStateManager.GameState != GameState.Location; }
        }

        public void Init(int trainingGroundId) {
            _trainingGroundId = trainingGroundId;
        }
    }
}
