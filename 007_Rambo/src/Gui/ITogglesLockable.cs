/*
 * Something whose toggles can be locked or unlocked.
 */
namespace Rambo.Gui
{
    public interface ITogglesLockable
    {
        void LockToggles(bool locked);
    }
}
