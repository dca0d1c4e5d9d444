/*
 * Holds the tab list, the selected tab and the selected body for a tabbed screen. Refresh asks the
 * subclass for factory pairs and rebuilds Tabs from their tab view models. It keeps the current
 * selection if that tab is still listed, and otherwise picks InitialTab or the first tab.
 * SelectTab finds the body for a tab through the same factories and raises the change
 * notifications that TabsManagerView binds to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Tabs;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers
{
    abstract class TabsManagerViewModel : ViewModelBase
    {
        IEnumerable<TabViewModelsFactory> _tabFactories;

        protected TabsManagerViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        protected abstract IEnumerable<TabViewModelsFactory> CreateTabsFactories();

        protected virtual IViewModel InitialTab
        {
            get { return null; }
        }

        public override bool CanRefreshBindings { get { return false; } }

        readonly IList<IViewModel> _tabs = new List<IViewModel>();
        public IList<IViewModel> Tabs
        {
            get { return _tabs; }
        }

        public bool TabsVisible
        {
            // The tab strip is shown only when there are two or more tabs.
            get { return Tabs.Count > 1; }
        }

        public IViewModel SelectedTab    { get; private set; }
        public IViewModel SelectedBody { get; private set; }

        IViewModel CreateBody(IViewModel tab)
        {
            if (tab == null)
                return CreateEmptyBody();

            foreach (var v in _tabFactories)
            {
                // Matched by reference, which holds because each factory caches its tab view model
                // until it is disposed.
                if (tab == v.TabViewModel)
                    return v.BodyViewModel;
            }

            // A tab that did not come from the current factories throws here.
            throw new ArgumentException("Unexpected tab " + tab);
        }

        protected virtual IViewModel CreateEmptyBody()
        {
            return null;
        }

        protected virtual void OnBodyChanged()
        {
        }

        public void Refresh()
        {
            _tabFactories = CreateTabsFactories();
            // Distinct uses the default equality of TabViewModelsFactory, so it only drops repeats
            // of the same factory instance.
            var tabs = _tabFactories == null ? new List<IViewModel>() : _tabFactories.Distinct().Select(f => f.TabViewModel).ToList();
            ChangeItems<IViewModel>(() => Tabs, tabs);
            PropertyChanged(() => TabsVisible);
            // A selection that is still listed is kept, together with its body.
            if (SelectedTab != null && Tabs.Contains(SelectedTab))
                return;

            // With no tabs and no InitialTab, SelectTab(null) leads to CreateEmptyBody.
            SelectTab(InitialTab ?? Tabs.FirstOrDefault());
        }

        public void SelectTab(IViewModel tab)
        {
            if (SelectedTab != tab)
            {
                // Clearing the body on a tab change makes the check below build a new body for the
                // new tab.
                SelectedBody = null;
                ChangeProperty<IViewModel>(() => SelectedTab, tab);
            }
            // The same tab with a body already present is a no-op; the same tab without a body
            // gets one built.
            if (SelectedBody != null)
                return;
            ChangeProperty(() => SelectedBody, CreateBody(SelectedTab));
            OnBodyChanged();
        }
    }
}
