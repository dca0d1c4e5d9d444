/*
 * Creates view models by reflection, passing this factory as the only constructor argument, then
 * gives each one the factory's service container before returning it.
 */
using System;
using Elravan.Common;
using Rambo.ServcieContainer;

public class ViewModelFactory : FactoryBase, IViewModelFactory
{
    public T CreateViewModel<T>() where T : class, IViewModel
    {
        var viewModel = (T) Activator.CreateInstance(typeof (T), new object[] {this});
        viewModel.SetContainer(Container);
        return viewModel;
    }

    public IViewModel CreateViewModel(Type type)
    {
        var viewModel = (IViewModel) Activator.CreateInstance(type, new object[] {this});
        viewModel.SetContainer(Container);
        return viewModel;
    }
}
