/*
 * A poolable scroller item with a settable alpha and a source index.
 */
using Rambo.Common.Pool;

namespace Rambo.Scrollers {
    internal interface IScrollerItem : IPoolableObject
    {
        float Alpha { get; set; }
        int SourceIndex { get; }
    }
}
