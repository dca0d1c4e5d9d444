/*
 * Base for controllers that place transport vehicles on the location map. It owns a view factory
 * and two lists: view models registered when a vehicle is requested, and views added once their
 * prefab has loaded. Close callbacks keep the two lists in step. Services are resolved lazily
 * through the container passed to SetContainer, so nothing touching DataCenter, Logic or
 * GuiManager may run before it. When every registered view model reports Collected, all views are
 * sent off in order.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using RSG;
using Rambo.Models;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Views.Transport
{
    public abstract class TransportDeliveyController : IContainerDependent
    {
        private IServiceContainer _container;
        protected EffectsController _effectsController;
        private TransportViewFactory _factory;
        private List<BaseTransportViewModel> _viewModels;
        private List<ITransportView> _transports;

        public abstract void TryRunTransport();

        protected abstract TransportPath GetPath();

        public TransportDeliveyController(EffectsController effectsController)
        {
            _effectsController = effectsController;
            _factory = new TransportViewFactory();
            // The factory loads prefabs from the shared resource storage and gives each view the
            // same effects controller.
            _factory.Init(ResourceStorage.Instance, _effectsController);
            _viewModels = new List<BaseTransportViewModel>();
            _transports = new List<ITransportView>();
        }

        protected IDataCenter DataCenter
        {
            get { return Use<IDataCenter>(); }
        }

        protected ISharedLogic Logic
        {
            get { return Use<ISharedLogic>(); }
        }

        protected IGuiManager GuiManager
        {
            get { return Use<IGuiManager>(); }
        }

        /// <summary>
        /// Resolves through the stored container, which is only set by SetContainer.
        /// </summary>
        protected T Use<T>() where T : class, IServiceBase
        {
            return _container.Use<T>();
        }

        protected TViewModel CreateViewModel<TViewModel>() where TViewModel : BaseTransportViewModel
        {
            var viewModel = _factory.CreateViewModel<TViewModel>();

            return viewModel;
        }

        protected IPromise<TView> CreateTransportByPromise<TView>(string prefabName, BaseTransportViewModel viewModel) where TView : ITransportView
        {
            return _factory.CreateViewByPromise<TView>(prefabName, viewModel);
        }

        public void SetContainer(IServiceContainer container)
        {
            // The container is stored first, then shared with the factory, and only then is the
            // subclass hook run. By then, Use and factory calls can resolve services.
            _container = container;
            ShareContainer(_factory);
            OnContainerSet();
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        public virtual void OnContainerSet()
        {
        }

        public virtual void CleanUp()
        {
            ClearAllTransport();
        }

        public void ClearAllTransport()
        {
            // Iterating from the end keeps the loop valid even if closing a view removes it from
            // the list through ViewClosed.
            for (int i = _transports.Count - 1; i >= 0; i--)
            {
                _transports[i].Close();
            }
            _transports.Clear();

            for (int i = _viewModels.Count - 1; i >= 0; i--)
            {
                // Already disposed view models are skipped so each is disposed once.
                if (!_viewModels[i].IsDisposed)
                {
                    _viewModels[i].Dispose();
                }
            }
            _viewModels.Clear();
        }

        protected void AddTransport<T>(bool instantly, string prefabName, BaseTransportViewModel viewModel) where T : MonoBehaviour, ITransportView
        {
            // Registering before the prefab loads lets duplicate checks and
            // IsAllTransportCollected see vehicles that are still loading.
            _viewModels.Add(viewModel);

            viewModel.CollectedChanged += ViewModelCollectedChanged;
            var promise = CreateTransportByPromise<T>(prefabName, viewModel);
            promise.Then(
                view =>
                    {
                        // The view model may have been disposed, for example by ClearAllTransport,
                        // while the prefab was loading. Such a late view is closed instead of
                        // shown.
                        if (!view.ContainsViewModel || (view.GetViewModel() as BaseTransportViewModel).IsDisposed)
                        {
                            view.Close();
                            return;
                        }

                        GameObjectManager.Instance.MoveToParent(GoType.Location, view.transform);
                        // The current count is both the name suffix and the path slot, so the
                        // first view is 0, the next 1, and so on.
                        view.name = prefabName + _transports.Count;

                        view.InitFx(_effectsController);
                        T view3D = view.GetComponent<T>();
                        view3D.Arrive(GetPath(), _transports.Count, instantly);
                        // ViewClosed runs after the factory's own close handler and removes the
                        // view and its view model from both lists.
                        view.CloseHandler += ViewClosed;

                        _transports.Add(view3D);
                    });
        }


        private void ViewClosed(IView view)
        {
            view.CloseHandler -= ViewClosed;
            _viewModels.Remove(view.GetViewModel() as BaseTransportViewModel);
            _transports.Remove(view as ITransportView);
        }

        /// <summary>
        /// Any view model change triggers this, but vehicles only leave once all are collected.
        /// </summary>
        private void ViewModelCollectedChanged(BaseTransportViewModel obj)
        {
            if (IsAllTransportCollected)
            {
                bool slowdown = false;
                int index = 0;
                // Departure indices start at 1, and slowdown persists once a vehicle asks for it.
                // For example, if the second of three has Slowdown set, they depart as (1, false),
                // (2, true), (3, true).
                for (int i = 0; i < _transports.Count; i++)
                {
                    if (_transports[i].Slowdown)
                    {
                        slowdown = true;
                    }
                    _transports[i].Depart(++index, slowdown);
                }
            }
        }

        protected bool IsAllTransportCollected
        {
            get
            {
                // With no view models this stays true, so an empty controller counts as fully
                // collected.
                bool allTransportCollected = true;
                foreach (BaseTransportViewModel m in _viewModels)
                {
                    allTransportCollected &= m.Collected;
                }
                return allTransportCollected;
            }
        }

        protected bool IsTransportViewModelExists(Predicate<BaseTransportViewModel> predicate)
        {
            return _viewModels.Exists(predicate);
        }

    }
}
