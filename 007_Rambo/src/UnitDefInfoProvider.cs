/*
 * Works out what one unit type at one level looks like for the player right now. The constructor
 * reads the unit def and its level def once, asks the shared queries which unit mutators are
 * active at the current time, and keeps those mutators plus each one's entry for this level when
 * it has one. Each stat getter walks the mutators in the order the query gave them: the last one
 * with a non-null value wins, and otherwise the level def's value stands. Nothing is cached, so
 * every read recomputes from lists fixed at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;

namespace Rambo
{
    /// <summary>
    /// A unit type at a level as the player has it: its level def, changed by the unit mutators
    /// active now. A mutator's value replaces the unit's own; its icon and ability effects replace
    /// the unit's.
    /// </summary>
    public class UnitDefInfoProvider
    {
        private readonly lanvetor.rambo.defData.UnitDef _def;
        private readonly UnitLevelDef _levelDef;
        private readonly List<UnitMutatorLevelDef> _mutatorLevels = new List<UnitMutatorLevelDef>();
        private readonly List<UnitMutatorDef> _mutators;

        public UnitDefInfoProvider(string defId, int level, ISharedLogic logic)
        {
            Level = level;
            _def = logic.Defs.units[defId];
            _levelDef = _def.levels[level];
            // The mutator set is fixed when the provider is built; a mutator that starts or ends
            // later is only seen by a newly built provider.
            _mutators = logic.Queries.GetActiveUnitMutator(logic.TimeProvider.GetTime(), defId)
                .Select(mutatorId => logic.Defs.unitMutators[mutatorId]).ToList();
            foreach (var mutator in _mutators)
            {
                // A mutator with no levels, or too few for this level, adds no level entry, yet it
                // still takes part in Icon and AbilityEffects, which read the mutator itself.
                if (mutator.levels != null && level < mutator.levels.Length)
                    _mutatorLevels.Add(mutator.levels[level]);
            }
        }

        public int Level { get; private set; }

        public string Name
        {
            get { return _def.name; }
        }

        public string Icon
        {
            get { return _mutators.Select(mutator => mutator.icon).LastOrDefault(icon => icon != null) ?? _def.icon; }
        }

        public string SmallIcon
        {
            get { return _def.smallIcon; }
        }

        public string PrefabId
        {
            get { return _def.prefab; }
        }

        public string PlacementPrefabId
        {
            get { return _def.placementPrefab; }
        }

        public float? Damage
        {
            // Example: with mutator levels A (damage 10) then B (damage null), the result is 10;
            // had B held 20 it would be 20, since the last non-null value wins.
            get { return _mutatorLevels.Select(m => m.damage).LastOrDefault(v => v != null) ?? _levelDef.damage; }
        }

        public float? Heal
        {
            get { return _mutatorLevels.Select(m => m.heal).LastOrDefault(v => v != null) ?? _levelDef.heal; }
        }

        public int Health
        {
            get { return _mutatorLevels.Select(m => m.health).LastOrDefault(v => v != null) ?? _levelDef.health; }
        }

        public int? HitHeal
        {
            get { return _mutatorLevels.Select(m => m.hitHeal).LastOrDefault(v => v != null) ?? _levelDef.hitHeal; }
        }

        public int? ExplodeDamage
        {
            get { return _levelDef.explodeDamage; }
        }

        /// <summary>
        /// Damage per second, after the mutators.
        /// </summary>
        public int DPS
        {
            // The damage is truncated to int first, so 12.9 counts as 12; with no damage at all
            // the rate is worked out from 0.
            get { return DefTools.CalculateDPS((int)(Damage ?? 0), _def.attackTime); }
        }

        /// <summary>
        /// Healing per second, after the mutators.
        /// </summary>
        public int HPS
        {
            get { return DefTools.CalculateDPS((int)(Heal ?? 0), _def.attackTime); }
        }

        public int TrainDuration
        {
            get { return (int)_levelDef.trainDuration; }
        }

        public PlayerResources BuyCost
        {
            get { return PlayerResources.Create(_levelDef.cost); }
        }

        public int UpgradeExp
        {
            get { return _levelDef.upgradeExp; }
        }

        public SpawnUnitsDef SpawningUnits
        {
            get { return _levelDef.spawnUnits; }
        }

        /// <summary>
        /// A mutator's ability effects, or the level's own; null when neither has any.
        /// </summary>
        public string[] AbilityEffects
        {
            get
            {
                var mutated = _mutators.Select(mutator => mutator.abilityEffects).LastOrDefault(effects => effects != null);
                return mutated ?? _levelDef.abilityEffects;
            }
        }

        public bool IsMutatedAbilities
        {
            // True as soon as any active mutator sets ability effects, even an empty array,
            // whether or not the level def has its own.
            get { return _mutators.Any(mutator => mutator.abilityEffects != null); }
        }
    }
}
