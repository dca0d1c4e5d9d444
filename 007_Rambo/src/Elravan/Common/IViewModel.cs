using System;
using System.Collections.Generic;

namespace Elravan.Common
{
    public delegate void PropertyEventHandler(string propertyName);

    public delegate void ListEventHandler(ListChangedEventArgs eventArgs);

    /// <summary>
    /// What happened to a bound list: an item added or removed at Index, or the list reordered.
    /// The other names are the ones view models raise for the same changes.
    /// </summary>
    public enum ListChangedEvent
    {
        Added,
        Removed,
        Reset,
        AddItem = Added,
        RemoveItem = Removed,
        ListSorted = Reset
    }

    public class ListChangedEventArgs : EventArgs
    {
        public ListChangedEvent Event { get; set; }

        public string PropertyName { get; set; }

        public int Index { get; set; }

        public object Item { get; set; }
    }

    /// <summary>
    /// A view model: announces changes of its properties and lists to the views bound to it, and
    /// sits in a tree of parent and child view models.
    /// </summary>
    public interface IViewModel : IContainerDependent, IDisposable
    {
        event PropertyEventHandler OnPropertyChanged;
        event ListEventHandler OnListChanged;

        bool IsDisposed { get; }
        IViewModel Parent { get; }
        HashSet<IViewModel> Children { get; }
        bool CanRefreshBindings { get; }

        void AddChild(IViewModel child);
        void RemoveChild(IViewModel child);
        void SetParent(IViewModel parent);
        List<T> FindChildren<T>() where T : class, IViewModel;
        T FindParent<T>() where T : class, IViewModel;
        T CreateChildViewModel<T>() where T : class, IViewModel;
        IViewModel CreateChildViewModel(Type type);
    }
}
