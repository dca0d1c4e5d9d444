/*
 * Base view model that keeps a parent and child tree, raises property and list change events named
 * from lambda expressions, and reaches services through a container that must be set before Use is
 * called. Views bind through OnPropertyChanged and OnListChanged; ChangeProperty and ChangeItems
 * write through cached reflection delegates and then raise the matching events. Children are
 * created through the factory and attach themselves with SetParent; Dispose detaches the tree,
 * releases event subscriptions and finally nulls reference fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Rambo.Services.ModelServices.Events;

public class ViewModelBase : IViewModel, IEventSubscriber
{
    private Elravan.Common.IServiceContainer _container;
    private IViewModel _parent;
    private HashSet<IViewModel> _children = new HashSet<IViewModel>();

    private readonly BindingsReflectionManager _reflectionManager =
        new BindingsReflectionManager();

    protected IViewModelFactory _viewModelFactory;

    #region IViewModel

    public event PropertyEventHandler OnPropertyChanged;
    public event ListEventHandler OnListChanged;

    public bool IsDisposed { get; private set; }

    public IViewModel Parent
    {
        get { return _parent; }
        private set
        {
            _parent = value;
            OnParentSet();
        }
    }

    public HashSet<IViewModel> Children
    {
        get { return _children; }
    }

    protected virtual void OnParentSet()
    {
    }

    public virtual bool CanRefreshBindings
    {
        get { return true; }
        protected set { throw new NotImplementedException(); }
    }

    public void AddChild(IViewModel child)
    {
        if (!_children.Contains(child))
        {
            _children.Add(child);
        }
        else
        {
            // The set already ignores duplicates; this check only adds the warning.
            Elravan.Log.Tracer.LogWarning("View " + GetType() + " already have child " + child.GetType(), Elravan.Log.TagType.EXCEPTION);
        }
    }

    public void RemoveChild(IViewModel child)
    {
        _children.Remove(child);
    }

    /// <summary>
    /// Leaving the old parent runs OnParentSet with null, and setting the new one runs it again.
    /// </summary>
    public void SetParent(IViewModel parent)
    {
        DetachFromParent();
        Parent = parent;

        if (Parent != null)
            Parent.AddChild(this);
    }

    /// <summary>
    /// Direct matches come first, then each child's matches depth first; order among siblings
    /// follows the HashSet.
    /// </summary>
    public List<T> FindChildren<T>() where T : class, IViewModel
    {
        var list = Children.OfType<T>().ToList();

        foreach (var child in Children)
        {
            list.AddRange(child.FindChildren<T>());
        }

        return list;
    }

    public T FindParent<T>() where T : class, IViewModel
    {
        // Returns the nearest ancestor of type T, or null at the root.
        if (Parent == null)
            return null;

        var result = Parent as T;
        return result ?? Parent.FindParent<T>();
    }

    #endregion

    #region ModelService logic

    protected T Use<T>() where T : class, IModelService
    {
        // _container is null until SetContainer runs, so any service access before that throws.
        return _container.Use<T>();
    }

    protected void AllPropertiesChanged()
    {
        var type = GetType();
        AllPropertiesChanged(type);
        AllPropertiesChangedInInterface(type);
    }

    /// <summary>
    /// Re-raises change events only for names whose getters are already cached for this exact type,
    /// then walks to the base type; exclude keeps a name from being raised twice along one chain.
    /// </summary>
    private void AllPropertiesChanged(Type type, HashSet<string> exclude = null)
    {
        if (OnPropertyChanged == null || type == null)
        {
            return;
        }

        if (exclude == null)
        {
            exclude = new HashSet<string>();
        }

        var properties = _reflectionManager.GetBindedGetters(type);

        foreach (var property in properties)
        {
            if (exclude.Contains(property))
            {
                continue;
            }

            OnPropertyChanged(property);
            exclude.Add(property);
        }

        AllPropertiesChanged(type.BaseType, exclude);
    }

    private void AllPropertiesChangedInInterface(Type type)
    {
        // GetInterfaces returns inherited interfaces too; each gets its own exclude set, so a name
        // cached for two interfaces is raised once for each.
        var inheritedInterfaces = type.GetInterfaces();

        foreach (var inheritedInterface in inheritedInterfaces)
        {
            AllPropertiesChanged(inheritedInterface);
        }
    }

    protected void PropertyChanged(Expression<Func<object>> propertyExpression)
    {
        var property = _reflectionManager.GetPropertyName(propertyExpression);

        if (OnPropertyChanged != null)
            OnPropertyChanged(property);
    }

    protected void ChangeProperty<T>(Expression<Func<T>> propertyExpression, T newValue)
    {
        var property = _reflectionManager.GetPropertyName(propertyExpression);
        // The setter is looked up from the runtime type, so the property may be declared on it or
        // any base class, with any access.
        var setter = _reflectionManager.SetterForProperty(GetType(), property);

        // The value is stored before the event so handlers read the new value.
        setter(this, newValue);

        if (OnPropertyChanged != null)
            OnPropertyChanged(property);
    }

    protected void ItemAdded<TValue>(Expression<Func<IList<TValue>>> listExpression, TValue item, int index)
    {
        var property = _reflectionManager.GetPropertyName(listExpression);

        if (OnListChanged != null)
            OnListChanged(new ListChangedEventArgs {Event = ListChangedEvent.Added, PropertyName = property, Index = index, Item = item});
    }

    protected void ItemRemoved<TValue>(Expression<Func<IList<TValue>>> listExpression, TValue item, int index)
    {
        var property = _reflectionManager.GetPropertyName(listExpression);

        if (OnListChanged != null)
            OnListChanged(new ListChangedEventArgs {Event = ListChangedEvent.Removed, PropertyName = property, Index = index, Item = item});
    }

    protected void ListSorted<TValue>(Expression<Func<IList<TValue>>> listExpression)
    {
        var property = _reflectionManager.GetPropertyName(listExpression);

        if (OnListChanged != null)
            OnListChanged(new ListChangedEventArgs {Event = ListChangedEvent.Reset, PropertyName = property});
    }

    /// <summary>
    /// Edits the existing list in place so that bound views get minimal add and remove events.
    /// Example: old [A,B,C], new [C,A] gives a move of C to front, reported as a reset (resort), then
    /// a removal of B at index 2.
    /// </summary>
    protected void ChangeItems<TValue>(Expression<Func<IList<TValue>>> listExpression, IList<TValue> newItems) where TValue : class
    {
        var name = _reflectionManager.GetPropertyName(listExpression);
        var getter = _reflectionManager.GetterForProperty(GetType(), name);

        // The list object itself is edited, not replaced, so it must be non-null and writable.
        var oldItems = (IList<TValue>) getter(this);

        for (int i = 0; i < newItems.Count; i++)
        {
            var newItem = newItems[i];
            // Past the end of the old list items are appended, e.g. old [A], new [A,B] adds B at
            // index 1.
            if (i >= oldItems.Count)
            {
                oldItems.Add(newItem);
                ItemAdded(listExpression, newItem, oldItems.Count - 1);
            }
            else
            {
                var oldItem = oldItems[i];
                // TValue is a reference type, so this compares references, while the search below
                // uses the list's own IndexOf.
                if (newItem == oldItem)
                    continue;

                // An item found further on is moved forward and reported as a reset, not as a
                // removal and an add: a bound view disposes what is removed.
                var newItemIndexInOldItems = oldItems.IndexOf(newItem);
                if (newItemIndexInOldItems < 0)
                {
                    oldItems.Insert(i, newItem);
                    ItemAdded(listExpression, newItem, i);
                }
                else
                {
                    oldItems.RemoveAt(newItemIndexInOldItems);
                    oldItems.Insert(i, newItem);
                    ListSorted(listExpression);
                }
            }
        }

        // Extra items are removed from the end, so each reported index is the item's last
        // position.
        while (oldItems.Count > newItems.Count)
        {
            var j = oldItems.Count - 1;
            var removedItem = oldItems[j];
            oldItems.RemoveAt(j);
            ItemRemoved(listExpression, removedItem, j);
        }
    }

    #endregion

    public ViewModelBase(IViewModelFactory factory)
    {
        _viewModelFactory = factory;
    }

    public T CreateChildViewModel<T>() where T : class, IViewModel
    {
        var viewModel = _viewModelFactory.CreateViewModel<T>();
        viewModel.SetParent(this);
        return viewModel;
    }

    public IViewModel CreateChildViewModel(Type t)
    {
        var viewModel = _viewModelFactory.CreateViewModel(t);
        viewModel.SetParent(this);
        return viewModel;
    }

    private void DetachFromParent()
    {
        if (Parent != null)
        {
            Parent.RemoveChild(this);
        }

        Parent = null;
    }

    private void ClearChildren()
    {
        // Each child's SetParent(null) removes it from this set, so the loop runs over a copy.
        foreach (var child in _children.ToList())
            child.SetParent(null);

        _children.Clear();
    }

    protected virtual void OnDispose()
    {
    }

    public void Dispose()
    {
        if (IsDisposed)
            return;

        // Goes through the reflection setter so bound views get an IsDisposed change event before
        // teardown.
        ChangeProperty(() => IsDisposed, true);

        DetachFromParent();

        ClearChildren();

        if (_container != null)
        {
            Use<IEventDispatcher>().Release(this);
        }

        // OnDispose runs before the fields are nulled, so subclasses can still use them there.
        OnDispose();

        // Clears class-typed fields, including _children and the event handlers; IsDisposed is a
        // bool and stays true, so a second Dispose returns at once.
        ReflectUtils.Null(this);
    }

    public void SetContainer(IServiceContainer container)
    {
        _container = container;
        OnContainerSet();
    }

    public virtual void OnContainerSet()
    {
    }


    #region IContainerDependent

    public void ShareContainer(IContainerDependent to)
    {
        // Passes this model's container on, so the target resolves the same services.
        to.SetContainer(_container);
    }

    #endregion
    
    protected ISharedLogic Logic
    {
        get { return Use<ISharedLogic>(); }
    }

    protected IDataCenter DataCenter
    {
        get { return Use<IDataCenter>(); }
    }
}
