/*
 * A GUI view used as tooltip content that exposes its Unity RectTransform.
 */
using UnityEngine;

namespace Rambo.Gui.Tooltips {
    public interface ITooltipContentView : IGuiView
    {
        RectTransform RectTransform { get; }
    }
}
