using System;
using Elravan.Common;
using UnityEngine;

/// <summary>
/// A view bound to one view model: the factory sets its container and model, and closing or
/// disposing it is announced through the two handlers.
/// </summary>
public interface IView : IContainerDependent, IDisposable
{
    event Action<IView> CloseHandler;
    event Action<IView> DisposeHandler;

    Component Component { get; }
    Type ViewModelType { get; }
    bool ContainsViewModel { get; }
    bool IsDisposed { get; }

    IViewModel GetViewModel();

    /// <summary>
    /// With link set, the child views under the view's transform get child view models of this
    /// one.
    /// </summary>
    void SetViewModel(IViewModel viewModel, bool link = true);

    void ClearCloseHandler();
    void OnCreate();
    void Close();
}
