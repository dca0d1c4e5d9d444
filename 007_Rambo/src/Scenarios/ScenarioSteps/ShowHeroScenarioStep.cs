/*
 * Base for steps that show a hero. Each enumeration calls ShowHero again, so a derived iterator
 * body runs lazily on the first MoveNext and runs anew on every new enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Scenarios.ScenarioSteps {

    public abstract class ShowHeroScenarioStep : IEnumerable<IScenarioStep> {

        public IEnumerator<IScenarioStep> GetEnumerator() {
            return ShowHero();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        protected abstract IEnumerator<IScenarioStep> ShowHero();
    }
}
