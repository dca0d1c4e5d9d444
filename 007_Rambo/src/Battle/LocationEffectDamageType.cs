/*
 * Classifies what a shot hits: the ground, a building or a unit.
 */
namespace Rambo.Battle
{
    public enum LocationEffectDamageType
    {
        Ground,
        Building,
        Unit
    }
}
