
/*
 * Kinds of clan log entries, numbered from 1, so the default value zero has no name.
 */
namespace Rambo.Gui.Controllers
{
    public enum ClanLogType
    {
        Damage = 1,
        Speedup = 2,
        Donate = 3
    }
}
