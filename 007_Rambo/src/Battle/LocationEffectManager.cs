/*
 * Turns battle requests into visible and audible effects. It owns an effect provider for pooled
 * location and impact effects, a projectile provider and a sound manager; Initialize builds all
 * three once from the serialized link arrays, and OnDestroy disposes them together. A projectile
 * attack launches its projectile and shot sound at once and queues a DamageEffectData, whose
 * impact effect Update spawns when its hit time passes. Standalone effects are created through
 * promises and get the caller's location state before Init. A static helper also works out
 * projectile-type substitutions from the active ability bonuses of the battle's heroes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using haxe.root;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Battle.View;
using Rambo.SharedLogic;
using RSG;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using UnityEngine;
using evtedor.battle;
using Array = haxe.root.Array;
using MapItem = Rambo.Battle.View.MapItem;

namespace Rambo.Battle
{
    /// Abstract Factory + Flyweight (provider currently just an asset storage and decoupling between data requester and asset implementation)
    public class LocationEffectManager : MonoBehaviour
    {
        /// <summary>
        /// Pending impact queued by ApplyProjectileAttackEffects. _hitTime is an absolute Time.time
        /// value, and _dir points from the hit point back toward the shooter.
        /// </summary>
        private class DamageEffectData
        {
            public LocationProjectileType _attackType;
            public LocationEffectDamageType _damageType;
            public float _hitTime;
            public Vector3 _hitPoint;
            public Vector3 _dir;
            public Array _args;

            public DamageEffectData(LocationProjectileType attackType, LocationEffectDamageType damageType, float hitTime, Vector3 hitPoint, Vector3 dir, Array args)
            {
                _attackType = attackType;
                _damageType = damageType;
                _hitTime = hitTime;
                _hitPoint = hitPoint;
                _dir = dir;
                _args = args;
            }
        }
        
        /// <summary>
        /// Shared by the effect provider, the projectile provider and the sound manager, and also
        /// read directly by GetSoundsList.
        /// </summary>
        [SerializeField] private BattleProjectileSoftLink[] _projectileEffects;
        [SerializeField] private BattleEffectLink[] _baseEffects;
        [SerializeField] private BattleEffectSoftLink[] _loadingEffects;
        
        public const string PrefabName = "LocationEffectManager";
        /// <summary>
        /// Impacts waiting for their hit time, kept in insertion order rather than time order, so
        /// Update scans the whole list each frame.
        /// </summary>
        private List<DamageEffectData> _damageData;
        private string _locationId;

        private bool _initialized = false;

        private LocationEffectProvider _effectProvider;
        private ProjectileEffectProvider _projectileEffectProvider;
        private LocationEffectSoundManager _soundManager;

        public LocationEffectManager()
        {
        }

        /// <summary>
        /// Safe to call more than once because only the first call builds the providers. Callers
        /// that need effects before Start can initialize early, and Start will not create a second
        /// set.
        /// </summary>
        public void Initialize()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            _effectProvider = new LocationEffectProvider(transform, _baseEffects, _loadingEffects, _projectileEffects);
            _projectileEffectProvider = new ProjectileEffectProvider(transform, _projectileEffects);

            _soundManager = new LocationEffectSoundManager(_projectileEffects);

            _damageData = new List<DamageEffectData>();
        }
        
        public void Start()
        {
            Initialize();
        }

        public string GetEffectPrefab(LocationEffectType type)
        {
            return _effectProvider.GetEffectPrefab(type);
        }

        public BattleProjectileSoftLink GetProjectilePrefabs(LocationProjectileType type)
        {
            return _projectileEffectProvider.GetProjectilePrefabs(type);
        }

        /// <summary>
        /// Scans from the last entry down so that RemoveAt only shifts entries already visited. An
        /// impact whose time has come is spawned and dropped in the same pass, and one queued with
        /// hitDelay 0 fires on the first Update that sees it.
        /// </summary>
        public void Update()
        {
            float curTime = Time.time;
            int i = _damageData.Count;

            while ((i--) > 0)
            {
                DamageEffectData effectData = _damageData[i];
                if (curTime >= effectData._hitTime)
                {
                    MakeDamageEffect(effectData);
                    _damageData.RemoveAt(i);
                }
            }
        }

        public void OnDestroy()
        {
            Uninit();
        }

        public void SetLocation(string locationId)
        {
            _locationId = locationId;
        }

        /// <summary>
        /// Effects that are already complete are not found by id, so stopping them does nothing.
        /// </summary>
        public void StopEffect(int id)
        {
            var effect = _effectProvider.GetEffectById(id);
            if (effect == null) return;
            effect.StopEffect();
        }
        
        public IPromise<LocationEffect> CreateEffect(LocationEffectType effectType, bool canLoad = true)
        {
            return _effectProvider.CreateEffect(effectType, canLoad);
        }

        /// <summary>
        /// Passes canLoad false, so an effect loaded on demand must already be in memory. The
        /// setters run before Init so the effect has its map items, units, location and external
        /// state when it initializes.
        /// </summary>
        public IPromise<LocationEffect> CreateEffect(LocationEffectType effectType, UnityEngine.Vector3 position, State state, Dictionary<int, MapItem> mapItems, Dictionary<int, UnitView> units, Array args, IFxDataProvider def = null, ExternalEffectState externalEffectState = null)
        {
            var promise = CreateEffect(effectType, false);
            return promise.Then(effect =>
            {
                effect.transform.position = position;
                effect.SetMapItems(mapItems);
                effect.SetUnits(units);
                effect.SetLocation(_locationId);
                effect.SetExternalState(externalEffectState);
                effect.Init(state, args, def);
            });
        }

        /// <summary>
        /// hitDelay is in milliseconds: at Time.time 10.0, a delay of 250 queues the impact for
        /// 10.25. The same delay is given to the projectile flight and the hit sound.
        /// </summary>
        public void ApplyProjectileAttackEffects(Vector3 startPoint, Vector3 targetPoint, int hitDelay, LocationProjectileType attackType, LocationEffectDamageType damageType, Array damageEffectArgs = null)
        {
            LaunchProjectile(startPoint, targetPoint, hitDelay, attackType);
            _damageData.Add(new DamageEffectData(attackType, damageType, Time.time  + ((float) hitDelay) / 1000f, targetPoint, (startPoint - targetPoint).normalized, damageEffectArgs));
        }

        /// <summary>
        /// A None attack type launches nothing and plays no sound. A type that has no projectile
        /// object still plays its sounds.
        /// </summary>
        private void LaunchProjectile(Vector3 startPoint, Vector3 targetPoint, int hitDelay, LocationProjectileType attackType)
        {
            if (attackType == LocationProjectileType.None) return;

            var projectile = _projectileEffectProvider.GetProjectile(attackType);
            if (projectile != null)
            {
                projectile.Init(startPoint, targetPoint, hitDelay);
                projectile.Launch();
            }

            _soundManager.PlayProjectileSounds(attackType, hitDelay);
        }

        /// <summary>
        /// Each provider is null if Initialize never ran, so each one is checked before disposal.
        /// </summary>
        private void Uninit()
        {
            if (_effectProvider != null)
            {
                _effectProvider.Dispose();
            }

            if (_projectileEffectProvider != null)
            {
                _projectileEffectProvider.Dispose();
            }
            
            if (_soundManager != null)
            {
                _soundManager.Dispose();
            }
        }

        /// <summary>
        /// Collects the active ability bonus ids of every squad's hero into one set, so a bonus
        /// shared by several heroes counts once. Then, for each projectile type, it looks for a
        /// bonus whose visualEffects has a key equal to the type's name and maps the type to the
        /// type named by that key's value. When several bonuses remap the same type, the first one
        /// met while enumerating the set wins. Null squads, squads without heroes and heroes
        /// without bonus ids are skipped, and with no squads the map is empty.
        /// </summary>
        public static Dictionary<LocationProjectileType, LocationProjectileType> GetProjectileTypesSubstitutions(ISharedLogic logic, InitState initState) {
            var result = new Dictionary<LocationProjectileType, LocationProjectileType>(new LocationProjectileTypeEqualityComparer());

            if (initState.squads == null)
                return result;

            var heroBonusesIds = new HashSet<string>();
            for (int i = 0; i < initState.squads.length; i++) {
                var squad = initState.squads[i] as SquadState;
                if (squad == null || squad.hero == null)
                    continue;

                var hero = squad.hero;
                if (hero.activeAbilityBonusesIds == null)
                    continue;

                for (int j = 0; j < hero.activeAbilityBonusesIds.length; j++)
                    heroBonusesIds.Add((string)hero.activeAbilityBonusesIds[j]);
            }

            var bonuses = logic.Defs.heroAbilitySetBonuses;

            foreach (var projectileType in Enum.GetValues(typeof(LocationProjectileType)))
            {
                foreach (var bonusId in heroBonusesIds)
                {
                    if (bonuses[bonusId].visualEffects != null &&
                        bonuses[bonusId].visualEffects.ContainsKey(projectileType.ToString()))
                    {
                        // Parsing the name back gives the same value as projectileType, but typed
                        // as the enum instead of the object that Enum.GetValues enumerates.
                        var from = (LocationProjectileType) Enum.Parse(typeof(LocationProjectileType), projectileType.ToString());
                        var to = (LocationProjectileType) Enum.Parse(typeof(LocationProjectileType), bonuses[bonusId].visualEffects[projectileType.ToString()]);

                        if (!result.ContainsKey(from))
                        {
                            result.Add(from, to);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Takes a free pooled impact object for this attack and surface type and activates it. It
        /// turns the object to the stored direction only when the effect asks for one, moves it to
        /// the hit point, passes the extra arguments to effects that accept damage arguments, and
        /// starts it. It returns without doing anything when the type is None or no prefab exists
        /// for that surface.
        /// </summary>
        private void MakeDamageEffect(DamageEffectData effectData)
        {
            if (effectData == null || effectData._attackType == LocationProjectileType.None)
            {
                return;
            }
            var effectObject =  _effectProvider.GetFreeBattleEffect(effectData._attackType, effectData._damageType);
            if (effectObject == null)
            {
                return;  
            }
            var locationEffect = effectObject.GetComponent<LocationEffect>();
            if (locationEffect == null)
            {
                return;  
            }
        
            effectObject.SetActive(true);
            if (locationEffect._useDir)
            {
                locationEffect.transform.forward = effectData._dir;  
            }
            locationEffect.transform.position = effectData._hitPoint;

            var damageEffect = locationEffect as IDamageBattleEffect;
            if (damageEffect != null)
            {
                damageEffect.InitDamageEffect(effectData._args);
            }
            locationEffect.StartEffect();
        }

        /// <summary>
        /// Gathers every sound name the configured effects can play: the shot and hit sounds from
        /// the projectile links, plus whatever each base effect reports. Empty names are skipped
        /// and the set drops duplicates.
        /// </summary>
        public HashSet<string> GetSoundsList()
        {
            HashSet<string> result = new HashSet<string>();       
            
            foreach (var item in _projectileEffects)
            {
                if (!string.IsNullOrEmpty(item.ShotSound))
                    result.Add(item.ShotSound);
                
                if (!string.IsNullOrEmpty(item.HitSound))
                    result.Add(item.HitSound);
            }

            foreach (var item in _baseEffects)
            {
                foreach (var effectSound in item.Effect.GetSoundsList())
                    result.Add(effectSound);
            }

            return result;
        }
    }
}
