/*
 * Immutable pair of multipliers for a map item's health and damage, set once in the constructor.
 */
namespace Rambo.Models
{
    public class MapItemStatModifier
    {
        /// <summary>
        /// Used as a factor, so 1.0 keeps the base value and 1.5 turns 200 into 300.
        /// </summary>
        public readonly double HealthModifier;
        public readonly double DamageModifier;

        public MapItemStatModifier(double healthModifier, double damageModifier)
        {
            HealthModifier = healthModifier;
            DamageModifier = damageModifier;
        }

        /// <summary>
        /// Modifier that doesn't change damage or health values
        /// </summary>
        public static readonly MapItemStatModifier Default = new MapItemStatModifier(1.0, 1.0);
    }
}
