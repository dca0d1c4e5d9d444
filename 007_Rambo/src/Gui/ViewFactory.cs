/*
 * Builds views from prefabs. The view type's resource attributes and an optional condition pick a
 * prefab path, and the prefab is loaded from the injected storage, or from a local one with a
 * warning before Init runs. The prefab is then instantiated and the view component is taken from
 * it. Each view gets the container, a close handler that disposes and destroys it, the given view
 * model or a new default one, OnCreate, and a ViewCreatedEvent when a container is set.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Rambo.Initialization;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.ServcieContainer;
using UnityEngine;

namespace Rambo.Gui
{
    public class ViewFactory : FactoryBase, IViewFactory
    {
        private IResourceStorage _resources;
        private readonly IResourceStorage _defaultResources = new LocalResourceStorage();
        private readonly IViewModelFactory _viewModelFactory = new ViewModelFactory();


        public ViewFactory()
        {
        }

        public void Init(IResourceStorage resource)
        {
            _resources = resource;
        }

        /// <summary>
        /// Passes the same container to the view-model factory, so the view models it creates can
        /// resolve services.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            _viewModelFactory.SetContainer(Container);
        }

        public TView CreateView<TView>(IViewModel viewModel, Enum condition) where TView : IView
        {
            var view = CreateObject(typeof(TView), condition).GetComponent<TView>();
            InitView(view, viewModel);
            return view;
        }

        /// <summary>
        /// With needInstantiate false, no prefab is loaded and condition is ignored: the component
        /// is added to a new empty GameObject.
        /// </summary>
        public virtual IView CreateView(Type viewType, IViewModel viewModel = null, Enum condition = null, bool needInstantiate = true)
        {
            IView view;
            if (needInstantiate)
            {
                view = CreateObject(viewType, condition).GetComponent(viewType) as IView;
            }
            else
            {
                var persistentGo = new GameObject();
                view = persistentGo.AddComponent(viewType) as IView;
            }

            InitView(view, viewModel);
            return view;
        }

        private void InitView(IView view, IViewModel vm)
        {
            view.SetContainer(Container);
            view.ClearCloseHandler();
            view.CloseHandler += Close;
            view.SetViewModel(TryCreateViewModel(view, vm), true);
            view.OnCreate();
            if (Container != null)
            {
                Container.Use<IEventDispatcher>().Dispatch(new ViewCreatedEvent(view.GetType(), view));
            }
        }

        private void Close(IView view)
        {
            view.Dispose();
            UnityEngine.Object.Destroy(view.Component.gameObject);
        }

        private IViewModel TryCreateViewModel(IView view, IViewModel viewModel)
        {
            return viewModel ?? _viewModelFactory.CreateViewModel(view.ViewModelType);
        }

        /// <summary>
        /// Throws when the storage returns no resource, or a resource without an asset; only the
        /// second message names the path.
        /// </summary>
        private GameObject CreateObject(Type viewType, Enum condition)
        {
            var prefabPath = GetPrefabPath(viewType, condition);
            var prefab = GetResourceSystem().Get<GameObject>(prefabPath);
            if (prefab == null)
            {
                throw new Exception("Couldn't get resource");
            }

            var prefabAsset = prefab.Asset;
            if (prefabAsset == null)
            {
                throw new Exception(string.Format("Prefab for UI element {0} is null", prefabPath));
            }

            return UnityEngine.Object.Instantiate(prefabAsset);
        }

        private IResourceStorage GetResourceSystem()
        {
            if (_resources != null)
            {
                return _resources;
            }

            Tracer.LogWarning("Creating view with local resource system!", TagType.Common);
            return _defaultResources;
        }

        /// <summary>
        /// A null condition takes the first attribute. Otherwise the condition goes through
        /// Convert.ToInt32, and the first attribute whose Condition equals that number wins; for
        /// example, a condition with value 2 skips attributes whose Condition is 0 or 1. No match
        /// throws.
        /// </summary>
        private string GetPrefabPath(Type viewType, Enum condition)
        {
            var attributes = ResourceAttrubuteHelper.GetResourceAttributeValues(viewType);
            var attribute = condition == null
                ? attributes.FirstOrDefault()
                : attributes.FirstOrDefault(r => Convert.ToInt32(condition).Equals(r.Condition));

            if (attribute == null)
            {
                throw new Exception(string.Format("Can't get prefab for {0} with condition {1}", viewType, condition));
            }

            return attribute.GetPrefabPath();
        }
    }

    /// <summary>
    /// Carries a view's runtime type and instance; InitView dispatches it after OnCreate.
    /// </summary>
    public class ViewCreatedEvent : IEvent
    {
        public ViewCreatedEvent(Type viewType, IView instance)
        {
            ViewType = viewType;
            Instance = instance;
        }

        public Type ViewType { get; private set; }
        public IView Instance { get; private set; }
    }

    public class ViewClosedEvent : IEvent
    {
        public ViewClosedEvent(Type viewType, IView instance)
        {
            ViewType = viewType;
            Instance = instance;
        }

        public Type ViewType { get; private set; }
        public IView Instance { get; private set; }
    }
}
