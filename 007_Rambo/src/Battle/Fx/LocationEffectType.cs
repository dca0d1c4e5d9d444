/*
 * Kinds of visual effects shown on a battle location, ranging from touches and deploy marks to
 * explosions, status effects, stat changes and shields.
 */
#region

using evtedor.battle;

#endregion

namespace Rambo.Battle.Fx {
    /// <summary>
    /// Members take implicit values from zero in order, so inserting one shifts every later value;
    /// Shield is the last.
    /// </summary>
    public enum LocationEffectType {
        /// <summary>
        /// None is value zero, so it is the value of any unset field of this type.
        /// </summary>
        None,
        Touch,
        MapItemExplosion,
        Retreat,
        StartRetreat,
        Deploy,
        DeployMark,
        Flare,
        Artillery,
        Medkit,
        Napalm,
        NapalmExplosion,
        Freeze,
        FreezeStun,
        Enrage,
        Smoke,
        Paratroops,
        Burn,
        Healing,
        Shock,
        TankDestroyed,
        HitHeal,
        BuildingShield,
        ArmorIncrease,
        ArmorDecrease,
        AttackIncrease,
        AttackDecrease,
        ActionArmorIncrease,
        Crit,
        DamageStun,
        ReflectDamage,
        MissChance,
        Miss,
        Evade,
        Splash,
        BuildingShieldActive,
        ResurrectActive,
        Resurrect,
        ResurrectHeal,
        ExplosionBullet,
        FreezeBullet,
        TimeLimitedBoost,
        AttackFreeze,
        ActionStunBullet,
        SpawnUnits,
        Target,
        ReflectStun,
        Shield
    }
}
