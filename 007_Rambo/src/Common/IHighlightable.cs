/*
 * Switches a highlight on or off, or shows it for a given time.
 */
namespace Rambo.Common
{
    public interface IHighlightable
    {
        void Highlight(bool highlight);
        void Highlight(float time);
    }
}
