/*
 * A Unity view that shows a strip of tab views and one body view, driven by a
 * TabsManagerViewModel. Subclasses register their tab and body view types in RegisterTabs, which
 * runs from OnContainerSet. Bindings on the view model's Tabs list create a tab view for each tab
 * and hand it to a TabsManager, which is created on first use. That manager's Selected event calls
 * back into ViewModel.SelectTab. The view model's SelectedTab is pushed into the manager to mark a
 * tab, and SelectedBody replaces the body view, closing this whole view when it becomes null.
 */
using System.Linq;
using System.Linq.Expressions;
using Elravan.Common;
using Rambo.Common.Tasks;
using Rambo.Gui.Tabs;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    abstract class TabsManagerView<T> : GuiView<T> where T : TabsManagerViewModel
    {
        [SerializeField]
        Transform _bodyContainer;
        [SerializeField]
        Transform _tabsContainer;

        [SerializeField]
        AudioData _audioData;

        /// <summary>
        /// Maps each tab view model to its tab view; only reached through TabManager so that it
        /// exists before first use.
        /// </summary>
        ITabsManager<IViewModel> _tabManager;
        /// <summary>
        /// The body view shown now, kept so that CloseBody can close it before the next body is
        /// built.
        /// </summary>
        IView    _currentView;

        IViewModel _selectedBody;
        IViewModel _selectedTab;

        /// <summary>
        /// Subclasses register here, through the four Register methods, the view types that the tab
        /// and body creators build.
        /// </summary>
        protected abstract void RegisterTabs();

        readonly ComponentCreator _tabCreator  = new ComponentCreator();
        readonly ComponentCreator _bodyCreator = new ComponentCreator();

        /// <summary>
        /// CreateNewTab casts whatever the tab creator builds to ITab, so tab views must implement
        /// it.
        /// </summary>
        protected void RegisterTabView<TView>() where TView : ITab, IView
        {
            _tabCreator.RegisterView<TView>();
        }

        protected void RegisterTabView<TView, TViewModel>()
            where TView : IView where TViewModel : IViewModel
        {
            _tabCreator.RegisterView<TView, TViewModel>();
        }

        protected void RegisterBodyView<TView>() where TView : IView
        {
            _bodyCreator.RegisterView<TView>();
        }

        protected void RegisterBodyView<TView, TViewModel>()
            where TView : IView where TViewModel : IViewModel
        {
            _bodyCreator.RegisterView<TView, TViewModel>();
        }

        ITabsManager<IViewModel> TabManager
        {
            get
            {
                // The first access builds and stores the manager; later accesses reuse it.
                return _tabManager ?? CreateTabManager();
            }
        }

        ITabsManager<IViewModel> CreateTabManager()
        {
            _tabManager = new TabsManager<IViewModel>();
            // Routes a click on a tab view back into the view model, whose SelectedTab and
            // SelectedBody bindings then update this view.
            _tabManager.Selected += ViewModel.SelectTab;
            _tabManager.SetAudioData(_audioData);
            return _tabManager;
        }

        bool TabsVisible
        {
            // The view model reports TabsVisible only when there are two or more tabs, so a single
            // tab hides the strip.
            get { return _tabsContainer.gameObject.activeSelf; }
            set { _tabsContainer.gameObject.SetActive(value); }
        }

        IViewModel SelectedBody
        {
            get { return _selectedBody; }
            set
            {
                _selectedBody = value;
                // Every assignment rebuilds the body view, even if the same view model is set
                // again.
                DisplayBody(value);
            }
        }

        IViewModel SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                // A null selection is stored, but the manager is not told, so the tab marked
                // earlier keeps its look.
                if (value == null)
                    return;
                // If the tab view raises its Selected event here, the manager calls
                // ViewModel.SelectTab with the same tab, which returns without change once a body
                // exists, so the round trip ends.
                TabManager.SelectTab(value);
            }
        }

        ITab CreateNewTab(int index, IViewModel tabViewModel)
        {
            var tab = _tabCreator.Create(_tabsContainer, GuiManager, tabViewModel);
            // Puts the new tab view at the position it holds in the Tabs list, so the strip order
            // matches the list.
            tab.Component.transform.SetSiblingIndex(index);
            return (ITab)tab;
        }

        void DisplayBody(IViewModel bodyVm)
        {
            // The old body is closed first, even when no new body follows.
            CloseBody();

            if (bodyVm == null)
            {
                // With the default CreateEmptyBody returning null, a view model that has no tab to
                // select closes this view.
                Close();
                return;
            }

            CreateBodyView(bodyVm);
        }

        void CreateBodyView(IViewModel bodyViewModel)
        {
            // The created body view is stored so that the next DisplayBody call closes it.
            _currentView = _bodyCreator.Create(_bodyContainer, Use<IGuiManager>(), bodyViewModel);
        }

        void CloseBody()
        {
            if (_currentView != null)
                _currentView.Close();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Registration comes after the base setup, once the container is known.
            RegisterTabs();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Refresh builds the tab list and picks a selection; the bindings carry the result
            // into this view.
            ViewModel.Refresh();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // Added tabs get a new tab view, removed tabs are closed by the manager, and a reorder
            // moves the existing views.
            BindList<IViewModel>(vm => vm.Tabs, TabAdded, TabRemoved, TabsSorted);
            Bind(() => TabsVisible, vm => vm.TabsVisible);
            Bind(() => SelectedTab, vm => vm.SelectedTab);
            Bind(() => SelectedBody, vm => vm.SelectedBody);
        }

        void TabRemoved(int index, IViewModel viewModel)
        {
            // The index is not used; the manager finds the tab view by its view model.
            TabManager.RemoveTab(viewModel);
        }

        void TabAdded(int index, IViewModel viewModel)
        {
            TabManager.AddTab(viewModel, CreateNewTab(index, viewModel));
        }

        void TabsSorted(System.Func<IViewModel, int> indexOf)
        {
            // A moved tab keeps its view; the strip takes the list's order again.
            SetSiblingIndexes(_tabsContainer.Cast<Transform>().Select(t => t.GetComponent<IView>())
                .Where(v => v != null && v.ContainsViewModel && indexOf(v.GetViewModel()) >= 0)
                .OrderBy(v => indexOf(v.GetViewModel())).ToList());
        }
    }
}
