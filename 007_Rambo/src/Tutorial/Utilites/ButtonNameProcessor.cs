/*
 * Declares an alias-to-name lookup with a HasOverride check.
 */
using Rambo.Utils;

using lanvetor;

namespace Rambo.Tutorial.Utilites
{
    public interface ButtonNameProcessor
    {
        string GetName(string alias);
        bool HasOverride(string alias);
    }
}
