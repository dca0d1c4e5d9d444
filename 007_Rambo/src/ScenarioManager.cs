/*
 * Scenario framework in which a scenario view yields a sequence of steps. Each step checks a
 * StepAffectCondition, which is a condition plus the view type involved, to decide whether it is
 * affected, and may then receive the matching view. The step types match on a condition alone, a
 * condition with a view type, a custom dispatcher event, the disposal of a given view, or the next
 * frame. Closing a scenario asks the scenario service to stop it by type, and disposing it
 * destroys its game object.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Utils;
using Rambo.Services.ModelServices.Events;
using UnityEngine;

public abstract class ScenarioBase<TViewModel> : View<TViewModel>, IScenario where TViewModel : class, IViewModel
{
    /// <summary>
    /// Types registered through KeepAlive; CanDestroyView returns true only for these, and
    /// duplicates may be added.
    /// </summary>
    private readonly List<Type> _keepedViews = new List<Type>();

    public bool IsBusy { get; set; }

    public string ScenarioName
    {
        // Uses the runtime type's full name, so each subclass reports its own name.
        get { return GetType().ToString(); }
    }

    public abstract IEnumerable<IScenarioStep> Scenario();

    protected override void OnDispose()
    {
        // Unity's Destroy defers the actual removal to the end of the frame, and base disposal
        // then runs immediately.
        UnityEngine.Object.Destroy(gameObject);
        base.OnDispose();
    }

    public virtual void KeepAlive<T>()  where T : class, IView
    {
        _keepedViews.Add(typeof(T));
    }

    public bool CanDestroyView(Type type)
    {
        return _keepedViews.Contains(type);
    }

    protected override void OnClose()
    {
        // Stops the scenario by its concrete type before the base close logic runs.
        this.Use<IScenarioService>().StopScenario(GetType());

        base.OnClose();
    }
}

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

/// <summary>
/// Matches on the condition alone and accepts a view of any type.
/// </summary>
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
        // Throws when the condition differs, so callers must pass a condition for which
        // IsStepAffected is true.
        if (!IsStepAffected(condition))
            throw new ArgumentException("try set view which dont match for condition");
        View = view;
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        return Condition == condition.Condition;
    }
}

public class CustomDispatcherEventStep<T> : IScenarioStep
    where T : class, IEvent
{
    private readonly IScenarioService _service;

    public CustomDispatcherEventStep(IEventDispatcher dispatcher, IViewModel vm, IScenarioService service)
    {
        _service = service;
        // The view model is cast to IEventSubscriber and used as the subscriber; each event of
        // type T sets EventRaised and asks the service to recheck custom conditions.
        dispatcher.Subscribe(vm as IEventSubscriber, new Action<T>(CustomEventInvoked));
    }

    public bool EventRaised { get; private set; }

    public void CustomEventInvoked(T e)
    {
        EventRaised = true;
        _service.CheckCustomCondition();
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        // Affected only for the Custom condition and only after its event has fired; nothing here
        // resets EventRaised.
        return condition.Condition == StepCondition.Custom && EventRaised;
    }

    public IView View { get; private set; }

    /// <summary>
    /// Ignores the given view, so View keeps its default value.
    /// </summary>
    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
    }
}

public class SimpleScenarioStep<T> : IScenarioStep where T : IView
{
    public SimpleScenarioStep(StepCondition condition)
    {
        Condition = condition;
    }

    /// <summary>
    /// The explicit interface property exposes the typed View through IScenarioStep.
    /// </summary>
    IView IScenarioStep.View
    {
        get { return View; }
    }

    public StepCondition Condition { get; private set; }

    public T View { get; set; }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
        if (!IsStepAffected(condition))
            throw new ArgumentException("try set view which dont match for condition");
        View = (T) view;
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        // Matches when the conditions are equal and the condition's view type is T or derives from
        // it; for example, a step for a base dialog type matches a condition raised for a subclass
        // dialog.
        return Condition == condition.Condition && ViewType.IsAssignableFrom(condition.ViewType);
    }

    public Type ViewType
    {
        get { return typeof (T); }
    }
}

public class WaitForViewDisposalStep : IScenarioStep
{
    public WaitForViewDisposalStep(IView view)
    {
        View = view;
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        // Ignores the condition and becomes affected as soon as the given view reports that it is
        // disposed.
        return View.IsDisposed;
    }

    public IView View { get; private set; }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
    }
}

internal class WaitFrameStep : IScenarioStep
{
    public bool IsStepAffected(StepAffectCondition condition)
    {
        // Affected only by the NextFrame condition, and carries no view.
        return condition.Condition == StepCondition.NextFrame;
    }

    public IView View { get { return null; } }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
    }
}
