using System;
using Elravan.Common;

namespace Rambo.Scenarios
{
    /// <summary>
    /// Runs scenarios: each one walks its steps as the views they wait for are created, closed or
    /// disposed, as custom events arrive or as frames pass.
    /// </summary>
    public interface IScenarioService : IViewService
    {
        /// <summary>
        /// Creates the scenario with the view model (a new one of its own type when null) and
        /// starts it; onFinish is called with it once its last step is done.
        /// </summary>
        T StartScenario<T>(IViewModel viewModel = null, Action<T> onFinish = null) where T : class, IScenario;

        /// <summary>
        /// Creates the scenario with the view model (a new one of its own type when null) without
        /// starting it, so the caller can hand it what it needs first.
        /// </summary>
        T CreateScenario<T>(IViewModel viewModel = null) where T : class, IScenario;

        /// <summary>
        /// Starts a scenario made by CreateScenario; onFinish is called with it once its last step
        /// is done.
        /// </summary>
        void StartScenario(IScenario scenario, Action<IScenario> onFinish = null);

        /// <summary>
        /// Drops the running scenario of that type without finishing it.
        /// </summary>
        void StopScenario(Type scenarioType);

        /// <summary>
        /// Lets the scenarios waiting for a custom event look whether it came.
        /// </summary>
        void CheckCustomCondition();
    }
}
