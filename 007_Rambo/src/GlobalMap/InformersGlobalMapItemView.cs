/*
 * NPC cell view for the informers base. On the first show after the base is unlocked, it plays its
 * child particle effects, pans the camera to the cell, zooms in, and sends a command recording
 * that first show. Selecting the cell stops those effects. The menu gets a clear button only while
 * saved damage exists, and it is rebuilt after each menu show and after a wipe. The bubble icon
 * comes from the informers consumable def and loads asynchronously; the bubble is set up in the
 * load callback.
 */
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using lanvetor;
using lanvetor.rambo;
using UnityEngine;
using Elravan.Common;
using Elravan.Common.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public class InformersGlobalMapItemView : NpcView
    {
        private MovementAnimation _cameraAnimation;
        /// <summary>
        /// Duration passed to the camera pan toward this cell.
        /// </summary>
        private float _dragTime = 1.4f;
        /// <summary>
        /// Zoom value applied once the pan finishes.
        /// </summary>
        private float _zoomVal = -1f;
        /// <summary>
        /// Pending bubble icon load. It is cleared when the sprite arrives and disposed on dispose
        /// if still held.
        /// </summary>
        private IResource<Sprite> _loadingBubbleIcon;

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.PreviewBase, PreviewInformersBase);
            buttons.Add(CanvasButtonType.StartBattle, StartBattle);
            if (_logic.Data.self.informers.savedDamage != null)
                buttons.Add(CanvasButtonType.Clear, WipeProgress);
        }

        public override void PlayEffect(System.Action<GameObject> completeCallback)
        {
            // The first-shown command goes out before the effect plays, so later calls find the
            // flag set and only run the base effect.
            if (IsFirstShow())
            {
                SetFirstShown();
                ShowEffect();
            }
            base.PlayEffect(completeCallback);
        }

        private void ShowEffect()
        {
            var effects = GetComponentsInChildren<ParticleSystem>();
            foreach (var effect in effects)
                effect.Play(false);
            // Detaches ZoomIn from any earlier animation so a stale pan cannot trigger a second
            // zoom.
            if (_cameraAnimation != null)
                _cameraAnimation.OnComplete -= ZoomIn;
            _cameraAnimation = CameraManager.Instance.MoveCameraAnimated(transform.position, _dragTime);
            // When the camera manager returns no animation, the zoom is applied at once instead of
            // waiting for a completion event.
            if (_cameraAnimation != null)
            {
                _cameraAnimation.OnComplete += ZoomIn;
            }
            else
            {
                ZoomIn();
            }
        }
        protected override void ShowMenu(bool show)
        {
            base.ShowMenu(show);
            // The buttons are rebuilt after every base show so the clear button follows the
            // current saved damage.
            InitMenuButtons();
        }

        private void ZoomIn()
        {
            CameraManager.Instance.SetZoom(_zoomVal);
        }

        public override void PlaySelectedAnimation()
        {
            base.PlaySelectedAnimation();
            var effects = GetComponentsInChildren<ParticleSystem>();
            foreach (var effect in effects)
                effect.Stop(false);
        }

        private void SetFirstShown()
        {
            _logic.Commands.SetInformersBaseFirstShown(null);
        }

        private bool IsFirstShow()
        {
            // "!= true" treats both a null and a false flag as not yet shown.
            return _logic.Data.self.informers.baseFirstShown != true && IsBaseUnlocked();
        }

        private bool IsBaseUnlocked()
        {
            return _logic.Data != null && _logic.Data.self.informers != null &&
                   _logic.Data.self.informers.baseCellId != null;
        }

        private void WipeProgress()
        {
            _logic.Commands.WipeProgressOnInformersBase(null);
            // The menu is rebuilt after the wipe command, so the clear button is recomputed from
            // the saved damage.
            InitMenuButtons();
        }

        /// <summary>
        /// The bubble timer counts down to the informers event end time, not a per-cell value.
        /// </summary>
        protected override double TimerEnd => _logic.Data.self.informers.endTime;

        private void PreviewInformersBase()
        {
            GameStateManager.InformersBasePreview(_model.CellId, EnemyMapId);
        }

        protected override void OnDispose()
        {
            if (_cameraAnimation != null)
                _cameraAnimation.OnComplete -= ZoomIn;
            _loadingBubbleIcon?.Dispose();
            base.OnDispose();
        }

        public override void UpdateBubble()
        {
            // A cell without a menu has no bubble, as in the other cell views.
            if (_menuManager == null)
                return;

            var informersCoinIcon = _logic.Defs.heroBoostConsumables[_logic.Defs.informersEvent.informersConsumableId].icon;
            _loadingBubbleIcon = ResourceStorage.Instance.Get<Sprite>(informersCoinIcon);
            // If the storage returns no resource, no bubble is drawn.
            _loadingBubbleIcon?.GetAsset(OnLoadBubbleImage);
        }

        private void OnLoadBubbleImage(Sprite sprite)
        {
            var bubble = _menuManager.GetBubble();
            bubble.InitInformersBase(GetCallbacksMap(), sprite);
            // The reference is dropped after the bubble is set, so OnDispose no longer disposes
            // this load.
            _loadingBubbleIcon = null;
        }
    }
}
