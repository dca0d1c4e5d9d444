/*
 * Show step that, on the first MoveNext, points the camera at the stored position and marks the
 * hero view selected if one was given. It then ends without yielding any further steps.
 */
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Models;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Scenarios.ScenarioSteps {

    public class ShowHeroViewScenarioStep : ShowHeroScenarioStep {

        private Vector3 _position;
        private IMapItemView _heroView;

        public ShowHeroViewScenarioStep(Vector3 position, IMapItemView heroView) {
            _position = position;
            _heroView = heroView;
        }

        protected override IEnumerator<IScenarioStep> ShowHero() {
            CameraManager.Instance.SetLookPoint(_position);

            if (_heroView != null) {
                _heroView.SetSelected();
            }

            yield break;
        }
    }
}
