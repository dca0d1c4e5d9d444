using System;
using Elravan.Common;

/// <summary>
/// Makes view models and hands them the container.
/// </summary>
public interface IViewModelFactory : IModelService, IContainerDependent
{
    T CreateViewModel<T>() where T : class, IViewModel;

    IViewModel CreateViewModel(Type type);
}
