/*
 * Step that ignores the condition and counts as affected once the view given at construction
 * reports it is disposed; setting a view does nothing.
 */
using Rambo.Services.ModelServices.Events;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class WaitForViewDisposalStep : IScenarioStep
	{
		public WaitForViewDisposalStep(IView view)
		{
			View = view;
		}

		public bool IsStepAffected (StepAffectCondition condition)
		{
			return View.IsDisposed;
		}

		public IView View {
			get;
			private set;
		}

		public void SetViewForCondition (StepAffectCondition condition, IView view)
		{
		}
	}
}
