/*
 * Creates a carousel item for TData under a given parent RectTransform.
 */
using UnityEngine;

namespace Rambo.Gui
{
    public interface ICarouselFactory<TData>
    {
        ICarouselItem<TData> Create(RectTransform parent);
    }
}
