/*
 * Shared base for clan global map ships. Subclasses call Init, which sets the side first and then
 * sets up the menu manager. That setup covers parent, canvas, GUI anchors, the subclass's popup
 * initializer and the subclass's buttons. Init also tints the ship with the own or enemy material.
 * SwitchState keeps one item selected at a time: the previous selection is switched off, the menu
 * follows the selection, and while selected a camera drag hides the menu. Highlighting and the
 * select animation go through the optional render helper.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using Elravan.Utils;
using Elravan.Log;

using Rambo.Common;
using Rambo.Fx;
using Rambo.GlobalMap;
using Rambo.Gui.Canvases;
using Rambo.Input;
using Rambo.Models;
using Rambo.Views.Behaviours;

using lanvetor.rambo.defData;

namespace Rambo.Views.ClanGlobalMap
{
    public abstract class ClanShip : EventProvider
    {
        [SerializeField]
        protected ClanGlobalMapItemMenuManager _menuManager;

        [SerializeField]
        protected ViewData _viewData;

        [SerializeField]
        protected RenderHelper _renderHelper;

        [SerializeField]
        protected CommonMapItemSettings _settings;

        [SerializeField]
        protected Material _ownClanMaterial;

        [SerializeField]
        protected Material _enemyClanMaterial;

        public bool IsEnemy { get; protected set; }

        protected void Init(DefData defs, bool isEnemy)
        {
            // Set before the menu setup because subclasses read IsEnemy in GetPopupInitializer.
            IsEnemy = isEnemy;

            _menuManager.SetParent(gameObject);

            var canvas = DynamicCanvas.Instance;
            _menuManager.Init(_settings, canvas, transform);
            _menuManager.SetTopGuiAnchor(_viewData.TopGuiAnchor);
            _menuManager.SetBottomGuiAnchor(_viewData.BottomGuiAnchor);
            // Both abstract calls run during this setup, so subclass fields they read must already
            // be assigned.
            _menuManager.Setup(GetPopupInitializer(defs));
            _menuManager.InitButtons(GetMenuButtons());

            _renderHelper.SetRenderMaterial(isEnemy ? _enemyClanMaterial : _ownClanMaterial);
        }

        protected abstract IPopupInitializer GetPopupInitializer(DefData defs);

        protected abstract Dictionary<CanvasButtonType, UnityAction> GetMenuButtons();

        public void SetBubbleInteractable(bool value)
        {
            if (_menuManager != null) {
                _menuManager.SetBubbleInteractable(value);
            }
        }

        public void Hilight()
        {
            if (_renderHelper != null) {
               // Animates the render colours from opaque black to opaque white, with 1f as the
               // third argument.
               _renderHelper.AnimateColors(
                    new Color(0f, 0f, 0f, 1f),
                    new Color(1f, 1f, 1f, 1f),
                    1f
                );
            } else {
                Tracer.LogError("no _renderHelper for map item: " + gameObject.name, TagType.UI);
            }
        }

        public void Unhilight()
        {
            if (_renderHelper != null) {
                _renderHelper.SetDefaultMaterial();
            } else {
                Tracer.LogError("no _renderHelper for map item: " + gameObject.name, TagType.UI);
            }
        }

        public void UpdateItemsOpacity(float opacity)
        {
            _menuManager.UpdateInfoBubleOpacity(opacity);
        }

        private void OnDestroy()
        {
            // Unsubscribing a handler that was never added is harmless, so this runs whether or
            // not the ship is selected.
            CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
        }

        public override void SwitchState(bool clear = false)
        {
            // Switches off any other selected item first, so its menu closes before this one
            // changes.
            if (Selected != null && Selected != this) {
                Selected.SwitchState();
            }

            base.SwitchState(clear);

            _menuManager.ShowMenu(IsThisSelected);

            // While selected, dragging the camera hides the menu; the handler is removed once the
            // ship is no longer selected.
            if (IsThisSelected) {
                EventSystemManager.SetClickedObject(gameObject);
                CameraManager.Instance.ActiveGameCamera.DragStarted += OnDragStarted;
                PlaySelectedAnimation();
            } else {
                CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
            }
        }

        public void PlaySelectedAnimation()
        {
            // Quality level 0 skips the selection animation.
            if (QualitySettings.GetQualityLevel() == 0) {
                return;
            }

            if (_renderHelper != null) {
                _renderHelper.PlaySelectAnimation(_settings);
            }
        }

        private void OnDragStarted()
        {
            // Only hides the menu; the selection itself stays.
            _menuManager.ShowMenu(false);
        }
    }
}
