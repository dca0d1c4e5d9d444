/*
 * Answer to a rate-us dialog: now, later or never.
 */
namespace Elravan.Native.Dialogs
{
    public enum RateUsResult
    {
        Now, Later, Never
    }
}
