using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Rambo.Gui;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Scenarios
{
    /// <summary>
    /// Keeps the running scenarios with the step each one waits on. View events, custom events and
    /// frames are offered to the waiting steps; a step that takes one gets its view and the
    /// scenario moves on to its next step.
    /// </summary>
    public class ScenarioService : ServiceBase, IScenarioService, IEventSubscriber
    {
        private class RunningScenario
        {
            public IScenario Scenario;
            public IEnumerator<IScenarioStep> Steps;
            public Action<IScenario> OnFinish;
            public bool Moving;
        }

        private readonly List<RunningScenario> _running = new List<RunningScenario>();
        private bool _waitsForFrame;

        public override void OnContainerSet()
        {
            var dispatcher = Use<IEventDispatcher>();
            dispatcher.Subscribe(this, new Action<ViewCreatedEvent>(e => OnViewEvent(StepCondition.ViewCreated, e.ViewType, e.Instance)));
            dispatcher.Subscribe(this, new Action<ViewClosedEvent>(e => OnViewEvent(StepCondition.ViewClosed, e.ViewType, e.Instance)));
            dispatcher.Subscribe(this, new Action<ViewDisposeEvent>(e => OnViewEvent(StepCondition.ViewDisposed, e.ViewType, e.Instance)));
        }

        public T StartScenario<T>(IViewModel viewModel = null, Action<T> onFinish = null) where T : class, IScenario
        {
            var scenario = CreateScenario<T>(viewModel);
            StartScenario(scenario, onFinish == null ? (Action<IScenario>) null : s => onFinish((T) s));
            return scenario;
        }

        public T CreateScenario<T>(IViewModel viewModel = null) where T : class, IScenario
        {
            return (T) Use<IViewFactory>().CreateView(typeof(T), viewModel, null, false);
        }

        public void StartScenario(IScenario scenario, Action<IScenario> onFinish = null)
        {
            var running = new RunningScenario
            {
                Scenario = scenario,
                Steps = scenario.Scenario().GetEnumerator(),
                OnFinish = onFinish
            };

            _running.Add(running);
            Tracer.Log("Scenario started: " + scenario.ScenarioName, TagType.Gui);
            MoveNext(running);
        }

        public void StopScenario(Type scenarioType)
        {
            _running.RemoveAll(r => r.Scenario.GetType() == scenarioType);
        }

        public void CheckCustomCondition()
        {
            Offer(new StepAffectCondition(StepCondition.Custom, null), null);
        }

        private void OnViewEvent(StepCondition condition, Type viewType, IView view)
        {
            Offer(new StepAffectCondition(condition, viewType), view);
        }

        private void OnUpdate()
        {
            Offer(new StepAffectCondition(StepCondition.NextFrame, null), null);
        }

        /// <summary>
        /// Gives the condition to each scenario whose current step takes it; the scenarios are
        /// walked over a copy, since moving on may start, finish or stop scenarios.
        /// </summary>
        private void Offer(StepAffectCondition condition, IView view)
        {
            foreach (var running in _running.ToArray())
            {
                // A scenario whose step is running (a view it opens) is not offered its own events.
                if (!_running.Contains(running) || running.Moving)
                    continue;

                var step = running.Steps.Current;
                if (step == null || !step.IsStepAffected(condition))
                    continue;

                step.SetViewForCondition(condition, view);
                MoveNext(running);
            }

            UpdateFrameSubscription();
        }

        /// <summary>
        /// Runs the scenario up to its next step that has to wait; a scenario with no steps left
        /// is finished and closed.
        /// </summary>
        private void MoveNext(RunningScenario running)
        {
            bool hasStep;
            running.Moving = true;
            do
            {
                hasStep = running.Steps.MoveNext();
            } while (hasStep && running.Steps.Current == null);
            running.Moving = false;

            if (!hasStep)
            {
                _running.Remove(running);
                Tracer.Log("Scenario finished: " + running.Scenario.ScenarioName, TagType.Gui);
                if (running.OnFinish != null)
                    running.OnFinish(running.Scenario);
                running.Scenario.Close();
            }

            UpdateFrameSubscription();
        }

        private void UpdateFrameSubscription()
        {
            var waitsForFrame = _running.Any(r => r.Steps.Current != null
                && r.Steps.Current.IsStepAffected(new StepAffectCondition(StepCondition.NextFrame, null)));
            if (waitsForFrame == _waitsForFrame)
                return;

            _waitsForFrame = waitsForFrame;
            if (waitsForFrame)
                UpdateProvider.Instance.SubscribeUpdate(OnUpdate);
            else
                UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
        }

        protected override void OnDispose()
        {
            if (_waitsForFrame)
                UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
            _running.Clear();
            base.OnDispose();
        }
    }
}
