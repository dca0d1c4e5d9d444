/*
 * Kinds of visual effects, from damage zones and resource grabs to fireworks and chests.
 */
namespace Rambo.Fx
{
    public enum EffectType
    {
        DamageZone,
        Resource,
        Move,
        Healthbar,
        GrabResource,
        Explosion,
        Arrow,
        GrabResourceGui,
        UpgradeDone,
        BuildingDone,
        Fireworks,
        Mutator,
        Chest
    }
}
