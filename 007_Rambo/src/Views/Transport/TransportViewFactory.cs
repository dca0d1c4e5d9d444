/*
 * Builds transport views asynchronously. It loads a prefab by name from the resource storage,
 * instantiates it, binds the view to the service container and a view model, and returns the ready
 * view through an RSG promise. View models come from an internal ViewModelFactory that shares the
 * same container. Each view it creates is wired to dispose itself and destroy its GameObject when
 * closed.
 */
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using RSG;
using Rambo.ServcieContainer;
using Rambo.Views.Behaviours;
using System;
using UnityEngine;

namespace Rambo.Views.Transport
{
	public sealed class TransportViewFactory : FactoryBase
    {
        private IResourceStorage _resources;
        private EffectsController _effectsController;

        /// <summary>
        /// Fallback storage used only when Init was not given a resource storage.
        /// </summary>
        private readonly IResourceStorage _defaultResources = new Initialization.LocalResourceStorage();
        private readonly IViewModelFactory _viewModelFactory = new ViewModelFactory();

        public TransportViewFactory()
        {
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // The view model factory needs the container too, or view models it creates cannot
            // reach services.
            _viewModelFactory.SetContainer(Container);
        }

        public void Init(IResourceStorage resource, EffectsController effectsController)
        {
            _resources = resource;
            _effectsController = effectsController;
        }

        /// <summary>
        /// When no view model is passed, one is created from the view's ViewModelType.
        /// </summary>
        public IPromise<TView> CreateViewByPromise<TView> (string prefabName, IViewModel viewModel = null) where TView : ITransportView {
            var promise = CreateObjectByPromise(prefabName);

            return promise.Then(go =>
                {
                    var view = go.GetComponent<TView>();
                    view.InitFx(_effectsController);
                    InitView(view, viewModel);
                    return view;
                });
        }

        public T CreateViewModel<T>() where T : class, IViewModel
        {
            return _viewModelFactory.CreateViewModel<T>();
        }

        private IPromise<GameObject> CreateObjectByPromise(string prefabName)
        {
            var resource = GetResourceSystem().Get<GameObject>(prefabName);
            // A missing resource entry throws at once to the caller, before any promise exists.
            if (resource == null)
            {
                throw new Exception("Couldn't get resource");
            }

            return resource.GetByPromise().Then(prefab =>
            {
                // A null prefab is thrown inside the callback, so it surfaces through the returned
                // promise rather than to the caller.
                if (prefab == null)
                {
                    throw new Exception(string.Format("Prefab for Transport : {0} : is null", prefabName));
                }
                var go = UnityEngine.Object.Instantiate(prefab.gameObject);

                return go;
            });
        }

        private void InitView(IView view, IViewModel vm)
        {
            view.SetContainer(Container);
            // Existing close handlers are dropped, so Close becomes the first handler, and callers
            // such as the transport controller add theirs after it.
            view.ClearCloseHandler();
            view.CloseHandler += Close;
            view.SetViewModel(TryCreateViewModel(view, vm), true);
            view.OnCreate();
        }

        private IViewModel TryCreateViewModel(IView view, IViewModel viewModel)
        {
            return viewModel ?? _viewModelFactory.CreateViewModel(view.ViewModelType);
        }

        private void Close(IView view)
        {
            // The view is disposed before its GameObject is destroyed.
            view.Dispose();
            UnityEngine.GameObject.Destroy(view.Component.gameObject);
        }

        private IResourceStorage GetResourceSystem()
        {
            if (_resources != null)
            {
                return _resources;
            }

            // A warning is logged each time the fallback is used.
            Tracer.LogWarning("Creating view with local resource system!", TagType.rambo);
            return _defaultResources;
        }
    }
}
