/*
 * A container of scroller items that is given its scroller.
 */
namespace Rambo.Scrollers {
    internal interface IScrollerItemsContainer {
        void SetScroller(IScroller scroller);
    }
}
