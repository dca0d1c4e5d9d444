/*
 * Attaches a tooltip to a Button: a click shows content built by the factory from Setup,
 * positioned beside the button. Setup must run before the first click, otherwise Show logs an
 * error and does nothing. Only one tooltip is open at a time, and it is closed when the button is
 * disabled or its view closes.
 */
using System;
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Log;
using Rambo.Common;
using Rambo.Gui.Controllers;

namespace Rambo.Gui.Tooltips {
    [RequireComponent(typeof (Button))]
	public class TooltipButton : GuiView<ViewModelBase>, ITooltipInvoker {
        [SerializeField]
        private TooltipPlace _place = TooltipPlace.Auto;
        [SerializeField]
        private Vector2 _offset;

        private ITooltipFactory _tooltipFactory;
        private HelpTooltip _tooltip;
        private Button _button;
        
        public void Setup<TContent>(Func<IViewModel> viewModelFactory = null) 
            where TContent : ITooltipContentView
        {
            _tooltipFactory = new TooltipFactory<TContent>(this.GuiManager, viewModelFactory);
        }

        private bool HasContent {
            get { return _tooltip != null && !_tooltip.IsDisposed; }
        }

        public void Show() {
            if (HasContent) {
                return;
            }
            
            if (_tooltipFactory == null) {
                Tracer.LogError("Setup tooltip button before showing!", TagType.Gui);
                return;
            }
            
            _tooltip = _tooltipFactory.Create();

            // Auto is resolved against the created tooltip's real size, and the configured value
            // is still passed alongside the resolved one.
            var place = _place == TooltipPlace.Auto
                ? DetermineAutoPlace(_place, _tooltip)
                : _place;

            TooltipPlaceHelper.PlaceTooltip(
                this.RectTransform(),
                GetAnchorPosition(),
                _offset,
                _tooltip,
                _place,
                place,
                false
            );
        }

        public void CloseTooltip() {
            if (!HasContent) {
                return;
            }
            _tooltip.Close();
        }

        private TooltipPlace DetermineAutoPlace(TooltipPlace place, HelpTooltip helpTooltip) {
            var tooltipSize = helpTooltip.RectTransform().sizeDelta;
            // Scaling by Vector2.up zeroes the width, so only the height is added to the anchor.
            tooltipSize.Scale(Vector2.up);
            var topY = GetAnchorPosition() + tooltipSize;

            // The tooltip flips below when its top would pass the canvas top: anchor y 900 plus
            // height 200 gives 1100, above a canvas top of 1000, so Bottom is chosen.
            return TooltipPlaceHelper.GuiManager.TopCanvas.CanvasRect.max.y < topY.y
                ? TooltipPlace.Bottom
                : TooltipPlace.Top;
        }
        
        protected virtual Vector2 GetAnchorPosition() {
            var buttonRect = this.RectTransform();
            var corners = new Vector3[4];
            buttonRect.GetWorldCorners(corners);
            // Corner 0 is the bottom-left one. Its viewport coordinates run from 0 to 1 and are
            // scaled to canvas units, so (0.5, 0.25) on a 1920x1080 canvas becomes (960, 270).
            var pos = (Vector2) CameraManager.Instance.UiCamera.WorldToViewportPoint(corners[0]);
            pos.Scale((GuiManager.TopCanvas.transform as RectTransform).rect.size);
            return pos;
        }
		
		void Awake() {
            _button = GetComponent<Button>();
		}

	    void OnEnable() {
            // The listener is added on enable and removed on disable, so enabling the button again
            // does not stack duplicate Show calls.
            _button.onClick.AddListener(Show);
	    }

	    void OnDisable() {
            if (_button != null) {
                _button.onClick.RemoveListener(Show);	                
            }
            CloseTooltip();
        }

        protected override void OnDispose() {
            base.OnDispose();
            _tooltipFactory = null;
        }

        protected override void OnClose() {
            base.OnClose();
            CloseTooltip();
        }
    }
}
