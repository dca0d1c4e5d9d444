using System.Collections.Generic;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Compares the enum by value with an explicit comparer, so dictionaries keyed by this type use
    /// it for equality and hashing.
    /// </summary>
    public class AnimationTypeEqualityComparer : IEqualityComparer<AnimationType>
    {
        public bool Equals(AnimationType x, AnimationType y)
        {
            return x == y;
        }

        public int GetHashCode(AnimationType obj)
        {
            return (int) obj;
        }
    }
}
