/*
 * Sets up a tooltip by content view type, with an optional view model factory that defaults to
 * null.
 */
using System;
using Elravan.Common;

namespace Rambo.Gui.Tooltips {
    public interface ITooltipInvoker {
        void Setup<TContent>(Func<IViewModel> viewModelFactory = null) 
            where TContent : ITooltipContentView;
    }
}
