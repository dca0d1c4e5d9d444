/*
 * Drives a troop hire as a fixed sequence of five phases: initial checks, hero placement, hiring
 * preparation, the hire itself and the success step. Subclasses fill in each phase, and any phase
 * can stop the run by calling SetResult. The driver checks for a result after a phase's steps are
 * exhausted. When every phase finishes without a result, the scenario records Success. Hero
 * placement starts one child scenario per hero in the troop buffer and waits for each one to
 * close.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public abstract class HireScenario<T> : ScenarioBase<T>
        where T : HireScenarioViewModel
    {
        private HireScenarioResult? _result;

        protected bool HasResult { get { return _result.HasValue; } }

        public HireScenarioResult? Result { get { return _result; } }

        public override IEnumerable<IScenarioStep> Scenario()
        {
            foreach (var stepsFunc in ScenarioSteps())
            {
                foreach (var step in stepsFunc.Invoke())
                {
                    yield return step;
                }
                // The result is checked only between phases, so a phase that sets a result and
                // keeps yielding still runs to its end before the remaining phases are skipped.
                if (HasResult)
                {
                    yield break;
                }
            }

            SetResult(HireScenarioResult.Success);
        }

        private IEnumerable<System.Func<IEnumerable<IScenarioStep>>> ScenarioSteps()
        {
            yield return ExecuteInitialChecks;
            yield return ExecutePlacingHeroScenarios;
            yield return PrepareUnitsHiring;
            yield return ExecuteTroopHire;
            yield return OnHireSuccessful;
        }

        /// <returns>Hire scenario can be aborted by placing hero scenario. In that case result into placing scenario will be returned.</returns>
        private IEnumerable<IScenarioStep> ExecutePlacingHeroScenarios()
        {
            var viewModels = ViewModel.GetPlacingHeroScenarioViewModels();
            foreach (var viewModel in viewModels)
            {
                // A fresh local per hero. The callback writes it, possibly before
                // StartPlacingHeroScenario returns, and it is read only after the placement view
                // is disposed.
                PlacingHeroScenarioResult? placingResult = null;
                var placingScenario = StartPlacingHeroScenario(viewModel,
                    scenario =>
                    {
                        placingResult = scenario.Result;
                    });
                
                yield return new WaitForViewDisposalStep(placingScenario);

                // A placement view that closed without reporting a result counts as a failed hire.
                if (!placingResult.HasValue)
                {
                    SetResult(HireScenarioResult.Fail);
                    yield break;
                }
                
                switch (placingResult.Value)
                {
                    case PlacingHeroScenarioResult.Fail:
                        SetResult(HireScenarioResult.Fail);
                        yield break;
                    // LookAt ends the hire with the matching LookAt result; any other placement
                    // result moves on to the next hero.
                    case PlacingHeroScenarioResult.LookAt:
                        SetResult(HireScenarioResult.LookAt);
                        yield break;
                    // continue hire in other cases
                }
            }
        }

        protected void SetResult(HireScenarioResult result)
        {
            _result = result;
        }
        
        protected abstract IEnumerable<IScenarioStep> ExecuteInitialChecks();

        /// <param name="onFinish">May be called before actual finish (synchronously).</param>
        /// <returns>Scenario that allows user to place hero.</returns>
        protected abstract IPlacingHeroScenario StartPlacingHeroScenario(PlacingHeroScenarioViewModelBase viewModel,
            System.Action<IPlacingHeroScenario> onFinish);

        protected abstract IEnumerable<IScenarioStep> PrepareUnitsHiring();

        protected abstract IEnumerable<IScenarioStep> ExecuteTroopHire();
        
        protected abstract IEnumerable<IScenarioStep> OnHireSuccessful();
    }
}
