using UnityEngine;

namespace Rambo.Gui.Carousel
{
    /// <summary>
    /// Items from left to right.
    /// </summary>
    public class CarouselHorizontalScroller : CarouselScroller
    {
        public override Vector2 GetItemPosition(int index, Vector2 itemSize)
        {
            return new Vector2(index * itemSize.x, 0f);
        }
    }
}
