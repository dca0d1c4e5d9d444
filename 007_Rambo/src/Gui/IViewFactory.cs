/*
 * Creates views by generic type or by Type, optionally with a view model and an enum condition.
 * Init supplies the resource storage.
 */
using System;
using Elravan.Common;
using Elravan.Common.Resources;

namespace Rambo.Gui
{
    public interface IViewFactory : IServiceBase
    {
        T CreateView<T>(IViewModel viewModel = null, Enum condition = null) where T : IView;
        /// <summary>
        /// needInstantiate defaults to true, so callers opt out explicitly.
        /// </summary>
        IView CreateView(Type guiType, IViewModel viewModel = null, Enum condition = null, bool needInstantiate = true);
        void Init(IResourceStorage resources);
    }
}
