using UnityEngine;

namespace Rambo.Gui.Carousel
{
    /// <summary>
    /// Items from the top down.
    /// </summary>
    public class CarouselVerticalScroller : CarouselScroller
    {
        public override Vector2 GetItemPosition(int index, Vector2 itemSize)
        {
            return new Vector2(0f, -index * itemSize.y);
        }
    }
}
