/*
 * Fills a LoadConfiguration with the effect and projectile types a battle needs. The data comes
 * from lists gathered by the preload-data, unit-prefab and map-item-prefab loading tasks passed to
 * the constructor. SetupLoaderConfiguration sets the projectile substitution table and battle
 * sounds first. It then adds effects for battle action ids, battle types, hero ability effect ids
 * and hero skill ids, and finally adds the projectiles listed by the two prefab tasks. Two private
 * helpers translate hero ability and hero skill definitions into effect types; every other source
 * is mapped through BattleAction or BattleTypeEffect.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Battle.Fx;
using Rambo.Initialization;
using lanvetor.rambo.defData;

namespace Rambo.Battle.Initialization {
    public class BattleLocationEffectsLoader : LocationEffectsLoader {
        private readonly ExtractPreloadDataTask _preloadDataTask;
        private readonly LoadUnitPrefabsTask _loadUnitsTask;
        private readonly LoadMapItemPrefabsTask _loadMapItemPrefabsTask;
        /// <summary>
        /// Maps projectile types to replacement types. It is handed unchanged to the configuration.
        /// </summary>
        private readonly Dictionary<LocationProjectileType, LocationProjectileType> _projectileTypesSubstitution;

        public BattleLocationEffectsLoader(
                DefData defs, ExtractPreloadDataTask preloadDataTask, LoadUnitPrefabsTask loadUnitsTask,
                LoadMapItemPrefabsTask loadMapItemPrefabsTask, Dictionary<LocationProjectileType, LocationProjectileType> projectileTypesSubstitution) : base(defs) {
            _preloadDataTask = preloadDataTask;
            _loadUnitsTask = loadUnitsTask;
            _loadMapItemPrefabsTask = loadMapItemPrefabsTask;
            _projectileTypesSubstitution = projectileTypesSubstitution;
        }

        /// <summary>
        /// An unknown skill id gives an empty array. The effects are scanned in order, and the
        /// first one that has an explosion bullet, freeze bullet or time-limited boost decides the
        /// whole result. For example, effects [timeLimitedBoost, explosionBullet] return only
        /// TimeLimitedBoost.
        /// </summary>
        private LocationEffectType[] GetHeroSkillEffect(string skillId) {
            HeroSkillDef heroSkillDef;
            if (!Defs.heroSkills.TryGetValue(skillId, out heroSkillDef)) {
                return new LocationEffectType[0];
            }

            HeroSkillEffectDef[] effects = heroSkillDef.effects;
            foreach (var effect in effects) {
                // Within one effect, the explosion bullet is checked before the freeze bullet, so
                // an effect that has both yields ExplosionBullet only.
                if (effect.explosionBullet != null) {
                    return new [] { LocationEffectType.ExplosionBullet };
                }

                if (effect.freezeBullet != null) {
                    return new[] { LocationEffectType.FreezeBullet, LocationEffectType.AttackFreeze };
                }

                if (effect.timeLimitedBoost != null) {
                    return new[] { LocationEffectType.TimeLimitedBoost };
                }
            }

            return new LocationEffectType[0];
        }

        private LocationEffectType[] GetHeroAbilityEffect(string effectId) {
            // Uses the indexer rather than TryGetValue, unlike GetHeroSkillEffect. The fields are
            // checked in a fixed order and the first non-null one wins; an ability with both crit
            // and evasion returns only Crit.
            var heroAbilityEffect = Defs.heroAbilityEffects[effectId];
            if (heroAbilityEffect.effect.hitHeal != null) {
                return new [] { LocationEffectType.HitHeal };
            }

            if (heroAbilityEffect.effect.buildingImmortality != null) {
                return new[] { LocationEffectType.BuildingShield, LocationEffectType.BuildingShieldActive };
            }

            if (heroAbilityEffect.effect.buildingHitHeal != null) {
                return new[] { LocationEffectType.HitHeal };
            }

            if (heroAbilityEffect.effect.boostMedkit != null) {
                return new[] { LocationEffectType.ArmorIncrease };
            }

            if (heroAbilityEffect.effect.boostFreeze != null) {
                return new[] { LocationEffectType.ArmorDecrease };
            }

            if (heroAbilityEffect.effect.crit != null) {
                return new[] { LocationEffectType.Crit };
            }

            if (heroAbilityEffect.effect.damageStun != null) {
                return new[] { LocationEffectType.DamageStun };
            }

            if (heroAbilityEffect.effect.reflectDamage != null) {
                return new[] { LocationEffectType.ReflectDamage };
            }

            if (heroAbilityEffect.effect.damageMissChance != null) {
                // damageMissChance and boostArtillery load the same pair of miss effects.
                return new[] { LocationEffectType.MissChance, LocationEffectType.Miss };
            }

            if (heroAbilityEffect.effect.boostArtillery != null) {
                return new[] { LocationEffectType.MissChance, LocationEffectType.Miss };
            }

            if (heroAbilityEffect.effect.evasion != null) {
                return new[] { LocationEffectType.Evade };
            }

            if (heroAbilityEffect.effect.splash != null) {
                return new[] { LocationEffectType.Splash };
            }

            if (heroAbilityEffect.effect.buildingActionArmor != null) {
                return new[] { LocationEffectType.ActionArmorIncrease };
            }

            if (heroAbilityEffect.effect.resurrection != null) {
                // Resurrection needs three effect types: the active marker, the resurrect effect
                // and the heal effect.
                return new[] { LocationEffectType.ResurrectActive, LocationEffectType.Resurrect, LocationEffectType.ResurrectHeal };
            }

            // Two different ability fields share AttackIncrease here, and two more share
            // AttackDecrease below.
            if (heroAbilityEffect.effect.berserk != null || heroAbilityEffect.effect.buildingAttackBoost != null) {
                return new[] {LocationEffectType.AttackIncrease};
            }

            if (heroAbilityEffect.effect.boostParatroops != null || heroAbilityEffect.effect.damageAttackSlow != null) {
                return new[] {LocationEffectType.AttackDecrease};
            }

            if (heroAbilityEffect.effect.buildingDamageStun != null) {
                return new[] { LocationEffectType.ActionStunBullet };
            }

            // An ability with none of the listed fields contributes no effects.
            return new LocationEffectType[0];
        }

        protected override void SetupLoaderConfiguration(LoadConfiguration configuration) {
            // The substitution table and battle sounds are set before any effect or projectile is
            // added.
            configuration.ProjectileTypesSubstitution = _projectileTypesSubstitution;
            configuration.CollectBattleSounds();

            foreach (var defId in _preloadDataTask.ActionDefIds) {
                // "enrage" and "freeze" add an extra effect on top of whatever BattleAction
                // provides. The switch has no default, so every id still reaches
                // BattleAction.Create.
                switch (defId) {
                    case "enrage":
                        configuration.AddEffect(LocationEffectType.AttackIncrease);
                        break;
                    case "freeze":
                        configuration.AddEffect(LocationEffectType.DamageStun);
                        break;
                }

                BattleAction action = BattleAction.Create(defId);
                // When Create returns null, the id adds nothing more, but any extra effect from
                // the switch above is already in the configuration.
                if (action == null) {
                    continue;
                }

                configuration.AddEffect(action.Effect);
                // Actions without a projectile only add their effect.
                if (action.Projectile != LocationProjectileType.None) {
                    configuration.AddProjectile(action.Projectile);
                }
            }

            // Battle types from the preload data and from map items are merged, and each one is
            // expanded into its effects by BattleTypeEffect.
            var types = _preloadDataTask.BattleTypes.Concat(_loadMapItemPrefabsTask.BattleTypes);
            foreach (var type in types) {
                foreach (var locationEffectType in BattleTypeEffect.GetEffects(type)) {
                    configuration.AddEffect(locationEffectType);
                }
            }

            foreach (var heroAbilityEffect in _preloadDataTask.HeroAbilityEffects) {
                foreach (var locationEffectType in GetHeroAbilityEffect(heroAbilityEffect)) {
                    configuration.AddEffect(locationEffectType);
                }
            }

            foreach (var heroSkillEffect in _preloadDataTask.HeroSkillEffects) {
                foreach (var locationEffectType in GetHeroSkillEffect(heroSkillEffect)) {
                    configuration.AddEffect(locationEffectType);
                }
            }

            // Projectiles come from both unit prefabs and map item prefabs, and are added without
            // any filtering here.
            foreach (var projectile in _loadUnitsTask.Projectiles) {
                configuration.AddProjectile(projectile);
            }

            foreach (var projectile in _loadMapItemPrefabsTask.Projectiles) {
                configuration.AddProjectile(projectile);
            }
        }
    }
}
