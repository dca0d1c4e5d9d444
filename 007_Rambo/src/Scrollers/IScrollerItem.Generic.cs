/*
 * A poolable scroller item initialized from a source value and its index.
 */
using Rambo.Common.Pool;

namespace Rambo.Scrollers {
    internal interface IScrollerItem<T> : IScrollerItem {
        void Init(T source, int sourceIndex);
    }
}
