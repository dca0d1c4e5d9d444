/*
 * Scenario step completed by a dispatcher event of type T: the constructor subscribes the view
 * model to T, and each event marks the step raised and asks the scenario service to re-check
 * custom conditions.
 */
using System;
using Elravan.Common;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Scenarios.ScenarioSteps
{
	public class CustomDispatcherEventStep<T> : IScenarioStep where T : class, IEvent
	{
		private readonly IScenarioService _service;

		public CustomDispatcherEventStep(IEventDispatcher dispatcher, IViewModel vm, IScenarioService service)
		{
			_service = service;
			dispatcher.Subscribe(vm as IEventSubscriber, new Action<T>(CustomEventInvoked));
		}

		public bool EventRaised { get; private set; }

		public void CustomEventInvoked(T e)
		{
			EventRaised = true;
			_service.CheckCustomCondition();
		}

		public bool IsStepAffected (StepAffectCondition condition)
		{
			// Only Custom conditions match, and only after an event has arrived; nothing here
			// clears the flag again.
			return condition.Condition == StepCondition.Custom && EventRaised;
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
