/*
 * Step matched only by a NextFrame condition; it holds no view and ignores any view set on it.
 */
namespace Rambo.Scenarios.ScenarioSteps
{
	internal class WaitFrameStep : IScenarioStep
	{
		public bool IsStepAffected (StepAffectCondition condition)
		{
			return condition.Condition == StepCondition.NextFrame;
		}
		
		public IView View {
			get{ return null; }
		}
		
		public void SetViewForCondition (StepAffectCondition condition, IView view)
		{
		}
	}
}
