/*
 * Opens and closes a help tooltip on its button's click, creating the content from a prefab and
 * placing it beside the button. Show asks the GUI manager for a tooltip, fills any text content,
 * lets OnTooltipCreated subscribers adjust it, then places it, mirroring the side when RtlFlipped
 * is set. The tooltip's close handler clears the shown state and raises OnTooltipHide. Disabling
 * the component removes the click listener and closes an open tooltip.
 */
using System;
using Elravan.Locale;
using Rambo.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Opens a help tooltip next to its button on click, with the content prefab set in the
    /// inspector; a text set with SetText goes into a text content. A second click or hiding the
    /// button closes it.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonHelpTooltip : MonoBehaviour
    {
        [SerializeField] private HelpTooltipContentBase _contentPrefab;
        [SerializeField] private TooltipPlace _place = TooltipPlace.Auto;
        [SerializeField] private Vector2 _offset;
        [SerializeField] private float _textWidth = 400f;
        [SerializeField] private TextAnchor _textAnchor = TextAnchor.MiddleCenter;

        private Button _button;
        private HelpTooltip _tooltip;
        /// <summary>
        /// Kept so a text set before the tooltip opens is applied when Show creates the content.
        /// </summary>
        private LocalizedString _text;

        /// <summary>
        /// Raised after the content exists and is filled, before it is placed.
        /// </summary>
        public event Action<HelpTooltipContentBase> OnTooltipCreated;
        public event Action<HelpTooltipContentBase, bool> OnTooltipHide;

        public HelpTooltipContentBase Content { get; private set; }

        /// <summary>
        /// Set when the GUI is mirrored for a right-to-left language: left and right swap.
        /// </summary>
        public bool RtlFlipped { get; set; }

        private bool IsShown
        {
            // A tooltip closed elsewhere counts as not shown even before OnTooltipClosed clears
            // the field.
            get { return _tooltip != null && !_tooltip.IsDisposed; }
        }

        public void SetText(LocalizedString text)
        {
            _text = text;
            var textContent = Content as TextTooltipContent;
            // Updates an open text tooltip at once; otherwise Show applies the text later.
            if (textContent != null)
                textContent.Init(_text, _textWidth, _textAnchor);
        }

        /// <summary>
        /// Drops every subscriber of the two events.
        /// </summary>
        public void Unsubscribe()
        {
            OnTooltipCreated = null;
            OnTooltipHide = null;
        }

        public void Show()
        {
            // Does nothing if already open, if the component is disabled or if no content prefab
            // is set.
            if (IsShown || !enabled || _contentPrefab == null)
                return;

            _tooltip = TooltipPlaceHelper.GuiManager.ShowTooltip(false, null, null);
            // Subscribing here is what clears _tooltip and Content when the tooltip closes by any
            // path.
            _tooltip.CloseHandler += OnTooltipClosed;
#pragma warning disable 618
            Content = _tooltip.InitWithPrefab(_contentPrefab, _place);
#pragma warning restore 618

            var textContent = Content as TextTooltipContent;
            if (textContent != null && _text != null)
                textContent.Init(_text, _textWidth, _textAnchor);

            if (OnTooltipCreated != null)
                OnTooltipCreated(Content);

            // The mirrored side is passed as the requested place, and Auto is resolved only after
            // mirroring, so an Auto setting is never flipped.
            var requested = RtlFlipped ? Mirror(_place) : _place;
            var place = requested == TooltipPlace.Auto ? DetermineAutoPlace() : requested;
            Content.PlaceTooltip(this.RectTransform(), GetButtonPosition(), _offset, requested, place, false);
        }

        /// <summary>
        /// Only horizontal sides swap; Top, Bottom, Auto and others stay as set.
        /// </summary>
        private static TooltipPlace Mirror(TooltipPlace place)
        {
            switch (place)
            {
                case TooltipPlace.Left:
                    return TooltipPlace.Right;
                case TooltipPlace.Right:
                    return TooltipPlace.Left;
                case TooltipPlace.CenterLeft:
                    return TooltipPlace.CenterRight;
                case TooltipPlace.CenterRight:
                    return TooltipPlace.CenterLeft;
                default:
                    return place;
            }
        }

        public void Hide()
        {
            Close();
        }

        public void Close()
        {
            if (IsShown)
                _tooltip.Close();
        }

        private void OnTooltipClosed(IView view)
        {
            // Content is saved before clearing so OnTooltipHide subscribers still receive it,
            // while IsShown already reads false for them.
            var content = Content;
            _tooltip = null;
            Content = null;
            if (OnTooltipHide != null)
                OnTooltipHide(content, false);
        }

        protected virtual Camera GetCurrentCamera()
        {
            return CameraManager.Instance.UiCamera;
        }

        /// <summary>
        /// Above the button unless the tooltip would pass the top edge of the canvas.
        /// </summary>
        protected virtual TooltipPlace DetermineAutoPlace()
        {
            var tooltipHeight = _tooltip.RectTransform().sizeDelta.y;
            // Example: a button at y 900 with a 200-high tooltip on a canvas whose top is 1000
            // gives 1100 > 1000, so Bottom.
            return GetButtonPosition().y + tooltipHeight > TooltipPlaceHelper.GuiManager.TopCanvas.CanvasRect.max.y
                ? TooltipPlace.Bottom
                : TooltipPlace.Top;
        }

        /// <summary>
        /// The bottom left corner of the button in top canvas units.
        /// </summary>
        protected Vector2 GetButtonPosition()
        {
            var corners = new Vector3[4];
            // GetWorldCorners fills the corners as bottom left, top left, top right, bottom right,
            // so index 0 is the bottom left.
            this.RectTransform().GetWorldCorners(corners);
            var position = (Vector2) GetCurrentCamera().WorldToViewportPoint(corners[0]);
            // The viewport point runs from 0 to 1 on each axis; scaling by the canvas size turns,
            // for example, (0.5, 0.25) on a 1920 by 1080 canvas into (960, 270).
            position.Scale((TooltipPlaceHelper.GuiManager.TopCanvas.transform as RectTransform).rect.size);
            return position;
        }

        private void Awake()
        {
            // Awake runs before OnEnable, so the button is known when the listener is added.
            _button = GetComponent<Button>();
        }

        /// <summary>
        /// Paired with OnDisable so enabling the component again never adds the listener twice.
        /// </summary>
        private void OnEnable()
        {
            _button.onClick.AddListener(OnClick);
        }

        private void OnDisable()
        {
            if (_button != null)
                _button.onClick.RemoveListener(OnClick);

            // Hiding or disabling the button therefore closes its tooltip.
            Close();
        }

        private void OnClick()
        {
            if (IsShown)
                Close();
            else
                Show();
        }
    }
}
