/*
 * Wraps one chest info item in a horizontal carousel and scales it by its distance from the
 * carousel centre. The constructor records the item's preferred layout size and sets its minimum
 * size to 85% of that. Init hands the item its data and sets the distance that counts as one full
 * step from the centre. UpdateSize, given the centre's x position, then shrinks and darkens the
 * item. Init must run before UpdateSize, because _halfSize stays zero until then.
 */
using Elravan.EventSystems;
using Rambo.SharedLogic;
using Rambo.Views.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    public class ChestInfoCarouselItem {
        public string Data { get; private set; }
        public RectTransform Rect { get; private set; }
        public Transform View { get { return _chestInfoItem.Rect; } }

        private const float _minScale = 0.85f;

        private readonly IChestInfoItem _chestInfoItem;
        private readonly ISharedLogic _logic;
        private readonly GuiManager _guiManager;

        private float _halfSize;

        private LayoutElement _layoutElement;
        
        private Vector2 _originalSize;
        private readonly float _originalScale;

        public ChestInfoCarouselItem(IChestInfoItem item, ISharedLogic logic, GuiManager guiManager) {
            _logic = logic;
            _guiManager = guiManager;
            _chestInfoItem = item;
            _chestInfoItem.EnableButton(false);
            Rect = _chestInfoItem.Rect;
            _layoutElement = _chestInfoItem.LayoutElement;
            _originalSize = new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
            _layoutElement.minWidth = _originalSize.x * _minScale;
            _layoutElement.minHeight = _originalSize.y * _minScale;

            // Ratio of the preferred layout size to the rect's own size, using the smaller axis so
            // the view fits both.
            _originalScale = Mathf.Min(_originalSize.x / Rect.sizeDelta.x, _originalSize.y / Rect.sizeDelta.y);
        }
        
        public void UpdateSize(float centerPoint) {
            var distance = Mathf.Abs(View.position.x - centerPoint);
            // Example: a containerWidth of 1000 gives _halfSize 400, so an item 200 units from the
            // centre has normalized distance 0.5 and scale 1 - 0.15 × 0.5 = 0.925.
            var normalizedDistance = distance / _halfSize;
            var scale = GetScale(normalizedDistance);

            // The visual scale never drops below 0.85, while the preferred size keeps shrinking
            // beyond one half-size; the minimum sizes set in the constructor hold the layout at
            // 85%.
            View.localScale = Vector3.one * Mathf.Max(_minScale, scale) * _originalScale;
            _layoutElement.preferredWidth = scale * _originalSize.x ;
            _layoutElement.preferredHeight = scale * _originalSize.y;

            // InverseLerp clamps to 0..1, so the item is fully darkened at one half-size from the
            // centre and beyond.
            var t = Mathf.InverseLerp(0, 1f, normalizedDistance);
            _chestInfoItem.Blackout(t);
        }

        private float GetScale(float x) {
            const float p1 = 1;
            const float p2 = 1 - _minScale;

            return p1 - p2 * x;
        }

        public void Init(string data, float containerWidth, params object[] args) {
            _chestInfoItem.Init(_logic, _guiManager, data, args);
            _halfSize = containerWidth * 0.4f;
            Data = data;
        }
        
    }

}
