/*
 * Pairs a step condition with the view type it concerns; scenario steps compare against one or
 * both fields.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class StepAffectCondition
	{
		public StepAffectCondition(StepCondition condition, Type viewType)
		{
			Condition = condition;
			ViewType = viewType;
		}

		public StepCondition Condition { get; set; }

		public Type ViewType { get; set; }
	}
}
