/*
 * Scrolls to a target identified by a string.
 */
namespace Rambo.Gui
{
    public interface IScrollable
    {
        void ScrollTo(string target);
    }
}
