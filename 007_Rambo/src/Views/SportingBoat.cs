/*
 * A clickable boat on the player's own location that opens the video offer dialog when clicked. It
 * is shown only while the boat ad placement has an ad available. Init takes the service container
 * from the GUI manager and drops any earlier ad subscription. On any other location it hides
 * itself and stops; otherwise it subscribes to ad availability and sets its first visibility from
 * it.
 */
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui.Controllers;

namespace Rambo.Views
{
    using UnityEngine;
    using Rambo.Views.Behaviours;
    using UnityEngine.EventSystems;
    using Rambo.Services.ViewServices;
    using Ads;

    public class SportingBoat : EventProvider, IContainerDependent
    {
        private IGuiManager _guiManager;
        private IServiceContainer _container;

        public void Init(IGuiManager guiManager)
        {
            // _container is read on the next line, so this call must have set it through
            // SetContainer.
            guiManager.ShareContainer(this);

            // Unsubscribing first keeps a repeated Init from adding a second handler.
            _container.Use<IAdsManager>().OnAdAvailableEvent -= OnAdAvailable;

            if (!GameStateTools.IsOurLocation(GameStateManager.GameState))
            {
                SetVisible(false);
                return;
            }

            // _guiManager is stored only on the own-location path, the only path that can leave
            // the boat visible.
            _guiManager = guiManager;
            
            _container.Use<IAdsManager>().OnAdAvailableEvent += OnAdAvailable;
            SetVisible(_container.Use<IAdsManager>().IsAdAvailable(AdsManager.AdPlacements.Boat));
        }

        protected override void OnDispose()
        {
            // A boat never inited (a battle's location) took no container and subscribed nothing.
            if (_container != null)
                _container.Use<IAdsManager>().OnAdAvailableEvent -= OnAdAvailable;
            base.OnDispose();
        }

        private void OnAdAvailable(string placementType, bool available)
        {
            if (placementType == AdsManager.AdPlacements.Boat.ToString())
            {
                // The location is checked again because the game state can change after Init.
                SetVisible(GameStateTools.IsOurLocation(GameStateManager.GameState) && available);
            }
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            if (UiLockController.Locked)
            {
                return;
            }

            base.OnPointerClick(eventData);

            // A pointer release that ends a drag opens nothing.
            if (((PointerEventData) eventData).dragging)
            {
                return;
            }
            // In the preview state a click opens nothing.
            if (!GameStateTools.IsPreview(GameStateManager.GameState))
            {
                _guiManager.ShowDialog<VideoOfferDialog>();
            }
        }

        private void SetVisible(bool value)
        {
            if (gameObject != null) gameObject.SetActive(value);
        }

        public void SetContainer(IServiceContainer container)
        {
            _container = container;
        }

        public void OnContainerSet()
        {
        }

        public void ShareContainer(IContainerDependent to)
        {
        }
    }
}
