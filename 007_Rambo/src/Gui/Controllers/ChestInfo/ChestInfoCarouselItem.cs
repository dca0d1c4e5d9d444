/*
 * Wraps one chest reward card as a carousel entry. The constructor records the card's preferred
 * size. Init fills the card with ChestItemData and greys it out when locked. UpdateSize takes the
 * carousel's current center position and shrinks and darkens the card the farther it sits from
 * that center. Close and Dispose only mark the entry as disposed, and Clear does nothing.
 */
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ChestInfo
{
    public class ChestInfoCarouselItem : ICarouselItem<ChestItemData>
    {
        /// <summary>
        /// Smallest visual scale factor, and also the fraction of the preferred size used as the
        /// layout minimum.
        /// </summary>
        private const float _minScale= 0.85f;

        private readonly IChestInfoItem _chestInfoItem;
        private readonly ISharedLogic _logic;
        private readonly IGuiManager _guiManager;

        private float _halfSize;

        private LayoutElement _layoutElement;
        private float _containerWidth;
        private Vector2 _originalSize;
        private readonly float _originalScale;
        private readonly int _constraintCount;

        public ChestInfoCarouselItem(IChestInfoItem item, ISharedLogic logic, IGuiManager guiManager, float containerWidth, int constraintCount)
        {
            _logic = logic;
            _guiManager = guiManager;

            _chestInfoItem = item;
            // The card's own button is switched off while it sits in the carousel.
            _chestInfoItem.EnableButton(false);
            Rect = _chestInfoItem.Rect;

            _layoutElement = _chestInfoItem.LayoutElement;
            _originalSize = new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);

            _layoutElement.minWidth = _originalSize.x * _minScale;
            _layoutElement.minHeight = _originalSize.y * _minScale;
            // Ratio that maps the card's own rect onto its layout slot, taking the tighter axis:
            // preferred 200x300 in a 400x400 rect gives min(0.5, 0.75) = 0.5.
            _originalScale = Mathf.Min(_originalSize.x / Rect.sizeDelta.x, _originalSize.y / Rect.sizeDelta.y);

            _containerWidth = containerWidth;
            _constraintCount = constraintCount;

            IsDisposed = false;
        }

        public ChestItemData Data { get; private set; }
        public RectTransform Rect { get; private set; }
        
        public bool IsDisposed { get; private set; }
        public Transform View
        {
            get { return _chestInfoItem.Rect; }
        }

        public void Init(ChestItemData data)
        {
            Data = data;
            var consumableElement = _chestInfoItem as HeroBoostConsumableElement;
            if (consumableElement != null)
            {
                // Only consumable cards show the restriction text, and they get null when the item
                // is unlocked.
                consumableElement.SetLockedState(Data.IsLocked ? Data.ItemRestrictionMessage : null);
            }

            _chestInfoItem.Init(_logic, _guiManager, data);

            if (Data.IsLocked)
            {
                GuiEffect.Desaturate(_chestInfoItem.Rect.gameObject, this);
            }
            else
            {
                GuiEffect.Reset(_chestInfoItem.Rect.gameObject, this);
            }

            // Distance from center, in the same units as View.position.x, at which a card reaches
            // the minimum scale: a container 1000 wide gives 400.
            _halfSize = _containerWidth*0.4f;
        }

        public void Clear()
        { }

        public void UpdateSize(float centerPoint)
        {
            // In grids with more than one row, pivots alternate by sibling index: index 0 gets y
            // pivot 0 (bottom) and index 1 gets y pivot 1 (top). Resizing therefore keeps even
            // cards anchored at the bottom and odd cards at the top. Single-row layouts pivot at
            // the center.
            Rect.pivot = (_constraintCount > 1) ?
                new Vector2(0.5f, 1 - (Rect.GetSiblingIndex() + 1) % 2) : new Vector2(0.5f, 0.5f);

            // Normalized distance. With _halfSize 400, a card 200 from center gives x = 0.5, scale
            // 0.925 and blackout 0.5. At x = 2 the scale is 0.7, so the visual scale clamps to
            // 0.85 while the layout size still shrinks to 70%.
            var x = Mathf.Abs(View.position.x - centerPoint) / _halfSize;
            var scale = GetScale(x);
            View.localScale = Vector3.one * Mathf.Max(_minScale, scale) * _originalScale;
            _layoutElement.preferredWidth = scale * _originalSize.x;
            _layoutElement.preferredHeight = scale * _originalSize.y;

            // InverseLerp clamps, so cards beyond _halfSize stay fully dark at 1.
            var blackoutKoef = Mathf.InverseLerp(0, 1, x); // from 0 to 1
            _chestInfoItem.Blackout(blackoutKoef);
        }

        private float GetScale(float x)
        {
            return 1f + (1f - _minScale) * -x;
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
