/*
 * Scenario step that matches any view type: it is affected whenever the incoming condition's
 * StepCondition equals its own, and accepts a view only for such a matching condition.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class AnyScenarioStep : IScenarioStep
	{
		public AnyScenarioStep(StepCondition condition)
		{
			Condition = condition;
		}

		public StepCondition Condition { get; private set; }

		public IView View { get; set; }

		public void SetViewForCondition(StepAffectCondition condition, IView view)
		{
			if(!IsStepAffected(condition))
			{
				throw new ArgumentException("try set view which dont match for condition");
			}

			View = view;
		}

		public bool IsStepAffected(StepAffectCondition condition)
		{
			return Condition == condition.Condition;
		}
	}
}
