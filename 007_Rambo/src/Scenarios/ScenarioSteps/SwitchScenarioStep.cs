/*
 * Base for steps that change game state asynchronously. Enumerating resets the completion flag,
 * starts DoSwitch with a callback, and then yields the one shared wait-frame step every frame
 * until the callback sets the flag. If the callback fires inside DoSwitch, nothing is yielded.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rambo.Scenarios.ScenarioSteps {

    public abstract class SwitchScenarioStep : IEnumerable<IScenarioStep> {

        private IScenarioStep _waitFrameStep = new WaitFrameStep();

        private bool _isSwitchCompleted;

        public IEnumerator<IScenarioStep> GetEnumerator() {
            return Switch();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        private IEnumerator<IScenarioStep> Switch() {
            _isSwitchCompleted = false;
            DoSwitch(OnSwitchCompleted);

            while (!_isSwitchCompleted) {
                yield return _waitFrameStep;
            }
        }

        protected abstract void DoSwitch(Action onSwitchCompleted);

        private void OnSwitchCompleted() {
            _isSwitchCompleted = true;
        }
    }
}
