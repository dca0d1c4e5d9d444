/*
 * Menu manager for NPC chain map items that places its bubble and per-item UI container under the
 * dynamic canvas's NPC chain persistent container. The container is created lazily and destroyed
 * on Dispose. Cached camera data is cleared when the container is created and again at the end of
 * the frame in which a menu is shown.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices.Events;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.GlobalMap
{
    public class NpcChainGlobalMapItemMenuManager : GlobalMapItemMenuManager
    {
        RectTransform _persistentContainer;

        protected override CameraType CameraType
        {
            get { return CameraType.NpcChainGlobalMap; }
        }

        public GlobalItemBubble CreateBubble()
        {
            // The bubble is created once and reused, but each call still clears _inited.
            // SetAsLastSibling draws it above sibling UI.
            if (_bubble == null)
            {
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(_dynamicCanvas.NpcChainGlobalPersistentContainer, false);
                _bubble.transform.SetAsLastSibling();
                _bubbleTransform = _bubble.transform as RectTransform;
            }

            _inited = false;
            return _bubble;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (_persistentContainer != null)
            {
                Object.Destroy(_persistentContainer.gameObject);
                // Nulling the field lets GetPersistentContainer build a fresh container after
                // disposal.
                _persistentContainer = null;
            }
        }

        protected override RectTransform GetPersistentContainer()
        {
            if (_persistentContainer == null)
            {
                _persistentContainer = CreateContainerObject(
                    "MapItemUI_" + _parentName,
                    _dynamicCanvas.NpcChainGlobalPersistentContainer);
                ClearCameraCache();
            }

            return _persistentContainer;
        }
        
        private RectTransform CreateContainerObject(string containerName, Transform parent)
        {
            var container = new GameObject(containerName, typeof(RectTransform));
            container.transform.InitializeParent(parent);
            var rect = (RectTransform)container.transform;
            // Puts the pivot at the centre, (0.5, 0.5).
            rect.pivot = Vector2.one / 2;
            return rect;
        }

        protected override void UpdateShowMenu()
        {
            base.UpdateShowMenu();
            // Runs LateUpdate immediately instead of waiting for the engine's late update pass.
            LateUpdate();
            if (_menuShown)
            {
                StartCoroutine(OnMenuInitialized());
            }
        }

        IEnumerator OnMenuInitialized()
        {
            yield return new WaitForEndOfFrame();
            ClearCameraCache();
        }
    }
}
