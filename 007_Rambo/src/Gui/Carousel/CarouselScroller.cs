using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Carousel
{
    /// <summary>
    /// The scroll view of a carousel: its items sit one after another in the content along the
    /// scroller's axis, and scrolling to an item brings it to the start of the view.
    /// </summary>
    public abstract class CarouselScroller : ScrollRect
    {
        [SerializeField] private RectTransform _viewRect;

        /// <summary>
        /// The size every item is laid out at; each item's own size when not set.
        /// </summary>
        public Vector2? ItemSize { get; set; }

        public RectTransform Content
        {
            get { return content; }
        }

        public RectTransform ViewRect
        {
            get { return _viewRect != null ? _viewRect : (RectTransform) transform; }
        }

        /// <summary>
        /// Where the item at that index starts in the content, along the axis.
        /// </summary>
        public abstract Vector2 GetItemPosition(int index, Vector2 itemSize);

        /// <summary>
        /// Lays the items of the content out in their order.
        /// </summary>
        public void Arrange()
        {
            for (var i = 0; i < Content.childCount; i++)
            {
                var item = (RectTransform) Content.GetChild(i);
                item.anchoredPosition = GetItemPosition(i, ItemSize ?? item.sizeDelta);
            }
        }

        public void ScrollToItem(RectTransform item)
        {
            StopMovement();
            Content.anchoredPosition = -item.anchoredPosition;
        }

        /// <summary>
        /// Destroys the items and goes back to the start.
        /// </summary>
        public void Clear()
        {
            StopMovement();
            if (Content == null)
                return;

            Content.RemoveAllChildren();
            Content.anchoredPosition = Vector2.zero;
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            StopMovement();
        }
    }
}
