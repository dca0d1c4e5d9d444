/*
 * Scenario step tied to a view type T: it matches when the conditions are equal and the
 * condition's view type is T or derives from it, and then stores the view cast to T.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class SimpleScenarioStep<T> : IScenarioStep where T : IView
	{
		public SimpleScenarioStep(StepCondition condition)
		{
			Condition = condition;
		}

		IView IScenarioStep.View
		{
			get{ return View; }
		}

		public StepCondition Condition { get; private set; }

		public T View { get; set; }

		public void SetViewForCondition(StepAffectCondition condition, IView view)
		{
			if(!IsStepAffected(condition))
			{
				throw new ArgumentException("try set view which dont match for condition");
			}

			View = (T)view;
		}

		public bool IsStepAffected(StepAffectCondition condition)
		{
			// IsAssignableFrom makes this accept subtypes only, e.g. T = IView accepts any view
			// type, while a concrete T rejects its base types.
			return Condition == condition.Condition && ViewType.IsAssignableFrom(condition.ViewType);
		}

		public Type ViewType
		{
			get{ return typeof(T); }
		}
	}
}
