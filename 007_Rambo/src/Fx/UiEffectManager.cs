/*
 * Base for full-screen UI effects shown in a modal. The constructor obtains the service container
 * from another container-dependent object. A subclass calls Init, which turns on the UI effect
 * camera, shows UiEffectModal and loads the prefab asynchronously. OnLoaded instantiates the
 * prefab, hands its TController to the subclass, and from then on closes the modal whenever
 * another view becomes top. Clicks on the modal first try to skip the animation, then close it.
 * Teardown in OnClosed runs once per Init and ends by raising Complete.
 */
using System;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Fx
{
    public abstract partial class UiEffectManager<TController> : IContainerDependent where TController : Component, IUiEffectController
    {
        /// <summary>
        /// Set through SetContainer during construction. The service properties below resolve from
        /// it on every access.
        /// </summary>
        private IServiceContainer _container;
        private IResource<GameObject> _res;

        /// <summary>
        /// Prefab loaded by the parameterless Init.
        /// </summary>
        private const string _noChestPrefab = "NoChest";

        protected UiEffectModal _modal { get; private set; }
        private TController _controller;
        /// <summary>
        /// Guards OnClosed against running twice; Init resets it so the manager can be shown again.
        /// </summary>
        private bool _closeCalled;

        protected ISharedLogic Logic { get { return _container.Use<ISharedLogic>(); } }
        protected IDataCenter DataCenter { get { return _container.Use<IDataCenter>(); } }
        protected IGuiManager GuiManager { get { return _container.Use<IGuiManager>(); } }

        public event Action Complete;

        /// <summary>
        /// ShareContainer calls back into SetContainer, which runs the virtual OnContainerSet
        /// before the derived constructor's body.
        /// </summary>
        protected UiEffectManager(IContainerDependent containerDependent)
        {
            containerDependent.ShareContainer(this);
        }

        protected void Init(string prefab)
        {
            CameraManager.Instance.UiEffectCamera.gameObject.SetActive(true);

            // The modal is shown and wired before loading starts. Clicks that arrive before
            // OnLoaded find no controller and do nothing.
            _modal = GuiManager.ShowDialog<UiEffectModal>();
            _modal.Init(OnModalClick, OnClosed);

            _res = ResourceStorage.Instance.Get<GameObject>(prefab);
            _res.GetAsset(OnLoaded);
            _closeCalled = false;
        }

        protected void Init()
        {
            Init(_noChestPrefab);
        }

        /// <summary>
        /// Needs Init to have run first; otherwise _modal is null and only an error is logged.
        /// </summary>
        protected void InitDrum(string chestDefId, lanvetor.rambo.gameData.OpenChestResult[] result)
        {
            if (_modal == null)
            {
                Elravan.Log.Tracer.LogError("no UiEffectModal");
                return;
            }
            _modal.InitDrum(chestDefId, result);
        }

        private bool _modalClickClose = true;

        protected void SetModalClickClose(bool close)
        {
            _modalClickClose = close;
        }

        private void OnModalClick()
        {
            if (_controller == null)
            {
                return;
            }

            // A true result means the click was used up by skipping, so the drum is hidden and the
            // modal stays open.
            if (_controller.SkipAnimation())
            {
                if (_modal != null)
                {
                    _modal.HideDrum();
                }
                return;
            }

            // SetModalClickClose(false) keeps clicks from closing the modal.
            if (_modalClickClose)
            {
                Close();
            }
        }

        /// <summary>
        /// Only asks the modal to close. Teardown is in OnClosed, which was handed to the modal in
        /// Init.
        /// </summary>
        private void Close()
        {
            if (_modal != null)
            {
                _modal.Close();
            }
        }

        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            _container = container;
            OnContainerSet();
        }

        /// <summary>
        /// Passes this manager's container on to another dependent.
        /// </summary>
        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        private void OnLoaded(GameObject prefab)
        {
            var controllerObj = (GameObject) GameObject.Instantiate(prefab, new Vector3(0, 0, -5000), Quaternion.identity);
            _controller = controllerObj.GetComponent<TController>();

            // The subclass configures the controller before the top-change subscription is made.
            OnControllerInited(_controller);

            // From here on, any other dialog taking the top closes this modal, until it is closed.
            GuiManager.TopChanged += OnGuiManagerTopChanged;
        }

        /// <summary>
        /// Runs once when the modal goes: the effect object, its prefab and the effect camera are
        /// released, then Complete is raised.
        /// </summary>
        private void OnClosed()
        {
            if (_closeCalled)
            {
                return;
            }

            _closeCalled = true;
            GuiManager.TopChanged -= OnGuiManagerTopChanged;
            CameraManager.Instance.UiEffectCamera.gameObject.SetActive(false);

            if (_controller != null)
            {
                GameObject.Destroy(_controller.gameObject);
                _controller = null;
            }

            if (_res != null)
            {
                _res.Dispose();
                _res = null;
            }

            // With _modal cleared, later clicks, drum calls and Close do nothing.
            _modal = null;

            if (Complete != null)
            {
                Complete();
            }
        }

        private void OnGuiManagerTopChanged(IGuiView newTop)
        {
            // Any view other than this modal becoming top closes it.
            if (!object.ReferenceEquals(newTop, _modal))
            {
                Close();
            }
        }

        /// <summary>
        /// Called once per load with the component found on the new instance.
        /// </summary>
        protected abstract void OnControllerInited(TController controller);

        /// <summary>
        /// Hook that runs from within the base constructor, before derived constructor code.
        /// </summary>
        public virtual void OnContainerSet()
        {
        }
    }
}
