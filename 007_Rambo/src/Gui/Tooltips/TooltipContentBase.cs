/*
 * Base for tooltip content views; it exposes the view's own RectTransform as ITooltipContentView
 * requires.
 */
using Elravan.Gui;

namespace Rambo.Gui.Tooltips {
    public abstract class TooltipContentBase<T> : GuiView<T>, ITooltipContentView
        where T : ViewModelBase {
        UnityEngine.RectTransform ITooltipContentView.RectTransform {
            get {
                return this.RectTransform();
            }
        }
    }
}
