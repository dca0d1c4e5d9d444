/*
 * Connects a view model's list to view callbacks. A Getter reads the list from the view model, and
 * the added, removed and sorted callbacks receive its changes.
 */
using System;
using System.Collections;
using Elravan.Common;

public class ListBindingRecord<T> where T : class, IViewModel
{
    private readonly Getter _vmGetter;
    private Action<Func<object, int>> _sorted;
    private Action<int, object> _removed;
    private Action<int, object> _added;

    public ListBindingRecord(Getter vmGetter, Action<int, object> added, Action<int, object> removed, Action <Func<object, int>> sorted)
    {
        _vmGetter = vmGetter;
        _added = added;
        _removed = removed;
        _sorted = sorted;
    }

    /// <summary>
    /// Replays every current item as an add, in index order, and then sorts by index. It does
    /// nothing unless an added callback exists and the list is non-null.
    /// </summary>
    public void Initialize(T vm)
    {
        if (_added != null)
        {
            var list = (IList) _vmGetter(vm);

            if (list != null)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    _added(i, list[i]);
                }

                if (_sorted != null)
                {
                    // The sort key is each item's current position in the list, and IList.IndexOf
                    // gives -1 for an item that is not in it.
                    _sorted(p => list.IndexOf(p));
                }
            }
        }
    }

    public void Execute(T vm, ListChangedEventArgs eventArgs)
    {
        switch (eventArgs.Event)
        {
            case ListChangedEvent.Added:
                if (_added != null)
                {
                    _added(eventArgs.Index, eventArgs.Item);
                }
                break;
            case ListChangedEvent.Removed:
                if (_removed != null)
                {
                    _removed(eventArgs.Index, eventArgs.Item);
                }
                break;
            // Reset does not replay any items. It only re-sorts against a freshly read list.
            case ListChangedEvent.Reset:
                if (_sorted != null)
                {
                    var list = (IList) _vmGetter(vm);
                    _sorted(p => list.IndexOf(p));
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
