/*
 * Pairs a GUI view with the display mode it was opened in; GuiStack stores these pairs and reads
 * the mode when placing them.
 */
using Elravan.Gui;

namespace Rambo.Gui
{
    public class DisplayVO
    {
        public DisplayVO(IGuiView view, DisplayMode displayMode)
        {
            View = view;
            DisplayMode = displayMode;
        }

        public IGuiView View { get; internal set; }

        public DisplayMode DisplayMode { get; internal set; }
    }
}
