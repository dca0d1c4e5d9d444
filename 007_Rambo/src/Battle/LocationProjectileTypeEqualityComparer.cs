/*
 * Treats projectile types as equal when their values match and hashes them by their underlying
 * integer, for the dictionaries keyed by LocationProjectileType.
 */
using System.Collections.Generic;

namespace Rambo.Battle
{
    public class LocationProjectileTypeEqualityComparer : IEqualityComparer<LocationProjectileType>
    {
        public LocationProjectileTypeEqualityComparer() { }

        public bool Equals(LocationProjectileType x, LocationProjectileType y)
        {
            return x == y;
        }

        public int GetHashCode(LocationProjectileType obj)
        {
            return (int) obj;
        }
    }
}
