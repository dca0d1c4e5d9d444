/*
 * Something whose scrolling can be locked or unlocked.
 */
namespace Rambo.Gui
{
    public interface IScrollLockable
    {
        void LockScroll(bool locked);
    }
}
