using Elravan.Common;

public abstract partial class View<T>
{
    /// <summary>
    /// Binds the view to a new view model: the old one is let go first, the bindings are prepared
    /// and run once with the new model's values.
    /// </summary>
    public void SetViewModel(IViewModel viewModel, bool link = true)
    {
        ReleaseOldViewModel();

        _viewModel = (T) viewModel;
        if (_viewModel == null)
            return;

        _viewModel.OnPropertyChanged += ViewModelOnPropertyChanged;
        _viewModel.OnListChanged += ViewModelOnListChanged;

        PrepareBindings();

        if (link)
            FillForCurrentTransform(transform);

        RefreshBindings();
    }

    /// <summary>
    /// Drops the bindings and the subscriptions to the current view model, then disposes it: the
    /// view model lives as long as its view.
    /// </summary>
    void ReleaseOldViewModel()
    {
        if (!ContainsViewModel)
            return;

        var old = _viewModel;
        old.OnPropertyChanged -= ViewModelOnPropertyChanged;
        old.OnListChanged -= ViewModelOnListChanged;
        _propertyBindings.Clear();
        _listBindings.Clear();
        _viewModel = null;

        old.Dispose();
    }
}
