/*
 * A view that yields scenario steps, with a name, a settable busy flag and a check of whether it
 * may destroy a view of a given type.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Scenarios {
    public interface IScenario : IView {
        IEnumerable<IScenarioStep> Scenario();
        bool CanDestroyView(Type type);
        bool IsBusy { get; set; }
        string ScenarioName { get; }
    }
}
