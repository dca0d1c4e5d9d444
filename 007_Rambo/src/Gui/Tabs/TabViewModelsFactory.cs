/*
 * Pairs a tab view model with its body view model, and creates each one on first access. A
 * disposed view model is created again on the next access.
 */
using System;
using Elravan.Common;

namespace Rambo.Gui.Tabs
{
    public class TabViewModelsFactory
    {
        readonly LazyViewModel _tabViewModel;
        readonly LazyViewModel _bodyViewModel;

        public TabViewModelsFactory(Func<IViewModel> createTab, Func<IViewModel> createBody)
        {
            _tabViewModel = new LazyViewModel(createTab);
            _bodyViewModel = new LazyViewModel(createBody);
        }

        public IViewModel TabViewModel
        {
            get { return _tabViewModel.Get(); }
        }

        public IViewModel BodyViewModel
        {
            get { return _bodyViewModel.Get(); }
        }

        /// <summary>
        /// Deffered initializing
        /// </summary>
        class LazyViewModel
        {
            readonly Func<IViewModel> _factory;
            IViewModel _viewModel;

            public LazyViewModel(Func<IViewModel> factory)
            {
                _factory = factory;
            }

            public IViewModel Get()
            {
                // Returns the cached instance unless it is null or disposed, and otherwise calls
                // the factory and caches the result; a factory that returns null is called again
                // on every access.
                return _viewModel != null && !_viewModel.IsDisposed ? _viewModel : (_viewModel = _factory());
            }
        }
    }
}
