/*
 * Carousel item holding TData and a rect, which is initialized with data, cleared and closed.
 */
using UnityEngine;

namespace Rambo.Gui
{
    public interface ICarouselItem<TData>
    {
        TData Data { get; }
        RectTransform Rect { get; }

        void Init(TData data);
        void Clear();
        void Close();
    }
}
