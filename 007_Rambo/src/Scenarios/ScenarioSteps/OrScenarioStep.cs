/*
 * Composite step that is affected when at least one child step is, and passes a view to every
 * child affected by the given condition; with no children it is never affected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class OrScenarioStep : IScenarioStep
	{
		public List<IScenarioStep> Steps;

		public OrScenarioStep(params IScenarioStep[] steps)
		{
			Steps = steps.ToList();
		}

		public bool IsStepAffected (StepAffectCondition condition)
		{
			return Steps.Any(a=>a.IsStepAffected(condition));
		}

		public void SetViewForCondition (StepAffectCondition condition, IView view)
		{
			foreach (var scenarioStep in Steps.Where(scenarioStep=>scenarioStep.IsStepAffected(condition)))
			{
				scenarioStep.SetViewForCondition(condition, view);
			}
		}

		[Obsolete("dont use view for multiple conditional step")]
		public IView View
		{
			get{ return null; }
		}
	}
}
