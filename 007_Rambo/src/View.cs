/*
 * Generic base for Unity views bound to a view model of type T. Bind and BindList record bindings
 * keyed by the view-model property name. Change notifications run only the bindings for that name,
 * while RefreshBindings runs them all. Close and Dispose are each one-shot: Close notifies the
 * event dispatcher and close handlers. Dispose runs the dispose handlers, releases event
 * subscriptions, disposes child views and finally the view model. Child views get the same service
 * container and a child view model created from this view's model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JetBrains.Annotations;
using Elravan.Common;
using Elravan.Log;
using Rambo.Gui;
using Rambo.Services.ModelServices.Events;
using UnityEngine;

public abstract partial class View<T> : MonoBehaviour, IView, IEventSubscriber, IDisposable, IContainerDependent where T : class, IViewModel
{
    /// <summary>
    /// Service container used by Use&lt;TQ&gt;() and passed on to child views. Dispose and Close
    /// skip event dispatching while it is unset.
    /// </summary>
    IServiceContainer _container;
    /// <summary>
    /// One view-model property name can map to several bindings.
    /// </summary>
    MultiDictionary<string, BindingRecord<T>> _propertyBindings = new MultiDictionary<string, BindingRecord<T>>();
    MultiDictionary<string, ListBindingRecord<T>> _listBindings = new MultiDictionary<string, ListBindingRecord<T>>();

    readonly BindingsReflectionManager _reflectionManager = new BindingsReflectionManager();
    T _viewModel;

    public IViewModel GetViewModel()
    {
        return ViewModel;
    }

    public event Action<IView> CloseHandler;
    public event Action<IView> DisposeHandler;

    public bool IsDisposed { get; private set; }

    /// <summary>
    /// Used as the view-side target of the default binding. Setting it to true closes the view;
    /// setting it to false does nothing.
    /// </summary>
    bool IsViewModelDisposed
    {
        get { return ContainsViewModel && ViewModel.IsDisposed; }
        set
        {
            if (value)
                Close();
        }
    }

    bool CloseCalled { get; set; }
    public Component Component { get { return this; } }

    /// <summary>
    /// Returns without doing anything when the view model refuses refreshing. Each property binding
    /// runs in its own try/catch, so a failing one is logged as a warning and the rest still run.
    /// List bindings are re-initialized from the current view model.
    /// </summary>
    void RefreshBindings()
    {
        if (!ViewModel.CanRefreshBindings)
            return;

        _propertyBindings.ForEach(a => a.Value.ForEach(b =>
        {
            try
            {
                b.Execute(this, ViewModel);
            }
            catch (Exception e)
            {
                Tracer.LogWarning(string.Format("possible use binding {0} for not existing element; {1}", a.Key, e.ToString().Replace("ception", "-------")), TagType.Gui);
            }
        }));

        _listBindings.Values.ForEach(p =>
        {
            p.Initialize(ViewModel);
        });
    }

    public Type ViewModelType
    {
        get { return typeof(T); }
    }

    public bool ContainsViewModel
    {
        get { return _viewModel != null; }
    }

    /// <summary>
    /// Throws, naming the view type and game object, when read before a view model is set; check
    /// ContainsViewModel first.
    /// </summary>
    public T ViewModel
    {
        get
        {
            if (!ContainsViewModel)
                throw new NullReferenceException(String.Format("Trying to use ViewModel before init {0} {1}", GetType(), gameObject));
            return _viewModel;
        }
    }

    /// <summary>
    /// Walks the transform hierarchy depth-first. Every IView component without a view model gets a
    /// child model of this view's model, the shared container, and an OnCreate call. Views that
    /// already have a model are skipped, but their children are still visited.
    /// </summary>
    protected void FillForCurrentTransform(Transform currentTransform)
    {
        var views = currentTransform.GetComponents(typeof(IView)).Cast<IView>();

        foreach (var view in views)
        {
            if (view.ContainsViewModel)
                continue;

            var viewModel = ViewModel.CreateChildViewModel(view.ViewModelType);

            view.SetContainer(_container);
            view.SetViewModel(viewModel, false);
            view.OnCreate();
        }

        foreach (Transform item in currentTransform)
        {
            FillForCurrentTransform(item);
        }

    }

    /// <summary>
    /// Unity destruction always disposes the view. After an earlier explicit Dispose this call is a
    /// no-op.
    /// </summary>
    protected void OnDestroy()
    {
        Dispose();
    }

    protected virtual void PrepareBindings()
    {
        // Closes the view through the IsViewModelDisposed setter when the view model's IsDisposed
        // property binding runs with true.
        Bind(
            () => IsViewModelDisposed,
            vm => vm.IsDisposed
            );
    }

    private void SetUpChildModel(IView item)
    {
        // The container is shared before the view model is set.
        ShareContainer(item);

        var viewModel = ViewModel.CreateChildViewModel(item.ViewModelType);

        item.SetViewModel(viewModel, true);
    }

    void ViewModelOnPropertyChanged(string propertyName)
    {
        int i = -1;
        // Count is re-read on each pass, so bindings added while executing also run.
        while (++i < _propertyBindings[propertyName].Count)
        {
            _propertyBindings[propertyName][i].Execute(this, ViewModel);
        }
    }

    void ViewModelOnListChanged(ListChangedEventArgs eventargs)
    {
        int i = -1;
        while (++i < _listBindings[eventargs.PropertyName].Count)
        {
            _listBindings[eventargs.PropertyName][i].Execute(ViewModel, eventargs);
        }
    }

    protected TQ Use<TQ>() where TQ : class, IViewService
    {
        return _container.Use<TQ>();
    }

    protected virtual void OnDispose()
    {

    }

    /// <summary>
    /// Order matters here. Dispose handlers run first, each isolated so one exception is logged
    /// without skipping the rest. IsDisposed is set before the dispatcher and OnDispose run, so a
    /// Close triggered from there skips the close handlers.
    /// </summary>
    public void Dispose()
    {
        if (IsDisposed)
            return;

        if (DisposeHandler != null)
        {
            foreach (var del in DisposeHandler.GetInvocationList())
            {
                try
                {
                    del.DynamicInvoke(this);
                }
                catch (Exception e)
                {
                    Tracer.LogException(e, TagType.Gui);
                }
            }
        }

        StopAllCoroutines();
        CloseHandler = null;
        IsDisposed = true;

        if (_container != null)
        {
            Use<IEventDispatcher>().Dispatch(new ViewDisposeEvent(GetType(), this));
            // Releases this subscriber from the dispatcher after the dispose event has been sent.
            Use<IEventDispatcher>().Release(this);
        }

        try
        {
            OnDispose();
        }
        catch (Exception ex)
        {
            Tracer.LogException(ex, TagType.Gui);
        }

        // Includes inactive children and skips views already disposed. It also skips views on this
        // same game object, so only descendants are disposed here; each one's Dispose recurses
        // further.
        var childViews = GetComponentsInChildren<IView>(true)
            .Where(p => !p.IsDisposed)
            .OfType<Component>()
            .Where(p => p != null && !ReferenceEquals(p.gameObject, gameObject))
            .OfType<IView>()
            .ToArray();

        foreach (var item in childViews)
        {
            item.Dispose();
        }

        // The view model is released last, after child views have been disposed.
        ReleaseOldViewModel();

    }

    public void ClearCloseHandler()
    {
        // Drops all existing close subscribers by replacing them with a single no-op.
        CloseHandler = a => { };
    }

    public void SetContainer(IServiceContainer container)
    {
        _container = container;
        OnContainerSet();
    }

    public virtual void OnContainerSet()
    {

    }

    public void ShareContainer(IContainerDependent to)
    {
        to.SetContainer(_container);
    }

    /// <summary>
    /// Guards against reusing a disposed view. Overrides that need this check must call the base.
    /// </summary>
    public virtual void OnCreate()
    {
        if (IsDisposed)
            throw new InvalidOperationException("Who wants to reuse disposed object?");
    }

    /// <summary>
    /// Example: Bind(() =&gt; Title, vm =&gt; Name) stores a record under "Name" that reads Name
    /// from the view model and writes it to this view's Title property whenever "Name" changes.
    /// </summary>
    protected void Bind<TValue>(Expression<Func<TValue>> viewPropertyExpression, Expression<Func<T, TValue>> viewModelPropertyExpression)
    {
        string viewPropertyName = _reflectionManager.GetPropertyName(viewPropertyExpression);
        string viewModelPropertyName = _reflectionManager.GetPropertyName(viewModelPropertyExpression);

        var getter = _reflectionManager.GetterForProperty(typeof(T), viewModelPropertyName);
        var setter = _reflectionManager.SetterForProperty(GetType(), viewPropertyName);

        _propertyBindings.Add(viewModelPropertyName, new BindingRecord<T>(setter, getter));
    }

    /// <summary>
    /// Wraps the typed callbacks into object-based handlers that cast to TValue. A null callback
    /// leaves its handler null.
    /// </summary>
    protected void BindList<TValue>(Expression<Func<T, IList<TValue>>> viewListExpression,
        [CanBeNull] Action<int, TValue> added,
        [CanBeNull] Action<int, TValue> removed,
        [CanBeNull] Action<Func<TValue, int>> sorted)
    {
        var viewModelPropertyName = _reflectionManager.GetPropertyName(viewListExpression);
        var getter = _reflectionManager.GetterForProperty(typeof(T), viewModelPropertyName);

        Action<int, object> addedHandler = null;
        Action<int, object> removedHandler = null;
        Action<Func<object, int>> sortedHandler = null;

        if (added != null)
            addedHandler = (i, p) => { added(i, (TValue)p); };

        if (removed != null)
            removedHandler = (i, p) => { removed(i, (TValue)p); };

        if (sorted != null)
            sortedHandler = p => { sorted(item => p(item)); };

        _listBindings.Add(viewModelPropertyName, new ListBindingRecord<T>(getter, addedHandler, removedHandler, sortedHandler));
    }

    protected virtual void OnClose()
    {

    }

    public void Close()
    {
        // Later calls return immediately, so OnClose, the close event and the handlers run once
        // per view.
        if (CloseCalled)
            return;

        CloseCalled = true;
        OnClose();

        if (_container != null)
            Use<IEventDispatcher>().Dispatch(new ViewClosedEvent(GetType(), this));

        // Close handlers are skipped when the view is already disposed. Each handler is isolated
        // so one exception does not stop the others.
        if (CloseHandler != null && !IsDisposed)
        {
            foreach (var del in CloseHandler.GetInvocationList())
            {
                try
                {
                    del.DynamicInvoke(this);
                }
                catch (Exception e)
                {
                    Tracer.LogException(e, TagType.Gui);
                }
            }
        }
    }
}
