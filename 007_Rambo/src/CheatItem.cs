/*
 * Declares an empty class in the Rambo namespace with no members.
 */
namespace Rambo
{
    public class CheatItem
    {
    }
}
