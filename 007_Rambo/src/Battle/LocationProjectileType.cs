/*
 * Kinds of projectiles an attack visualizer can report, from bullets and rockets to grenades,
 * lightning and zones.
 */
namespace Rambo.Battle
{
    public enum LocationProjectileType
    {
        /// <summary>
        /// None is value zero, the value of any unset projectile type.
        /// </summary>
        None,
        SimpleBullet,
        SimpleRocket,
        ArtilleryRocket,
        CannonBullet,
        HeroRocket,
        Shotgun,
        BazookaRocket,
        MortarProjectile,
        Missile,
        Lightning,
        Molotov,
        Arrow,
        Grenade,
        IceInstallation,
        HealZone,
        Neuroparalize,
        Machinegun,
        Volcano,
        BigCannonBullet,
        SniperBullet,
        ArtilleryHalloweenRocket,
        StunRemovingGrenade,
        PiercingBullets
    }

}
