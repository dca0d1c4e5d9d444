/*
 * A disposable scroller moved by Scroll(amount) or by a settable scroll value. Its state is saved
 * as a ScrollerMemento, and ScrollCompleted carries the scroller itself.
 */
using System;
using Rambo.Common.Memento;

namespace Rambo.Scrollers {
    internal interface IScroller : IDisposable, IOriginator<ScrollerMemento> {
        event Action<IScroller> ScrollCompleted;
        bool IsScrolling { get; }
        bool CanScrollToNext { get; }
        bool CanScrollToPrev { get; }
        float CurrentScrollValue { get; set; }
        void Scroll(float amount);
    }
}
