/*
 * Plays projectile sounds: the shot sound at once, and the hit sound after the projectile's hit
 * delay. Delayed sounds wait in a list that is polled each frame through an UpdateProvider
 * subscription, made in the constructor and removed in Dispose. Sound names for each projectile
 * type are read lazily from the links and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Audio;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Battle
{
    public class LocationEffectSoundManager : IDisposable
    {
        /// <summary>
        /// A null link, meaning a type with no configured projectile, leaves both names null, so
        /// neither sound plays.
        /// </summary>
        private class ProjectileSounds
        {
            public ProjectileSounds([CanBeNull] BattleProjectileSoftLink link)
            {
                if (link == null)
                    return;

                ShotSound = link.ShotSound;
                HitSound = link.HitSound;
            }

            public string ShotSound { get; private set; }
            public string HitSound { get; private set; }
        }

        private struct DelayedSound
        {
            public string Sound;
            public float PlayTime;

            public DelayedSound(string sound, float playTime)
            {
                Sound = sound;
                PlayTime = playTime;
            }
        }

        private BattleProjectileSoftLink[] _projectileLinks;

        private Dictionary<LocationProjectileType, ProjectileSounds> _sounds;

        private List<DelayedSound> _delayedSounds;

        private bool _isDisposed;

        public LocationEffectSoundManager(BattleProjectileSoftLink[] projectileLinks)
        {
            _projectileLinks = projectileLinks;
            _sounds = new Dictionary<LocationProjectileType, ProjectileSounds>(new LocationProjectileTypeEqualityComparer());
            _delayedSounds = new List<DelayedSound>();
            UpdateProvider.Instance.SubscribeUpdate(OnUpdate, keepAlive: false);
        }

        /// <summary>
        /// Ignored after Dispose. hitDelay is in milliseconds: with Time.time 5.0 and hitDelay 400,
        /// the hit sound is queued for 5.4 and plays on the first update at or after that time.
        /// </summary>
        public void PlayProjectileSounds(LocationProjectileType projectileType, int hitDelay)
        {
            if (_isDisposed)
                return;

            var sounds = GetProjectileSounds(projectileType);

            if (!string.IsNullOrEmpty(sounds.ShotSound))
            {
                AudioSystem.Instance.PlaySound(sounds.ShotSound, AudioTags.Sound, looping: false, isEffect: false, priority: AudioPriority.Shot);
            }

            if (!string.IsNullOrEmpty(sounds.HitSound))
            {
                _delayedSounds.Add(new DelayedSound(sounds.HitSound, Time.time + hitDelay / 1000f));
            }
        }

        /// <summary>
        /// Unsubscribing stops OnUpdate, and any queued hit sounds that have not played yet are
        /// dropped.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
            _sounds.Clear();
            _delayedSounds.Clear();
            _isDisposed = true;
        }

        /// <summary>
        /// Caches the result, including an empty pair for an unconfigured type, so the link array
        /// is searched only once per type.
        /// </summary>
        private ProjectileSounds GetProjectileSounds(LocationProjectileType projectileType)
        {
            ProjectileSounds result;
            if (!_sounds.TryGetValue(projectileType, out result))
            {
                result = CreateProjectileSounds(projectileType);
                _sounds[projectileType] = result;
            }

            return result;
        }

        private ProjectileSounds CreateProjectileSounds(LocationProjectileType projectileType)
        {
            return new ProjectileSounds(_projectileLinks.FirstOrDefault(link => link.Type == projectileType));
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not skip entries. Sounds that are due in the same
        /// frame all play then, in reverse order of queuing.
        /// </summary>
        private void OnUpdate()
        {
            float now = Time.time;
            for (int i = _delayedSounds.Count - 1; i >= 0; --i)
            {
                var delayedSound = _delayedSounds[i];
                if (now < delayedSound.PlayTime)
                    continue;

                AudioSystem.Instance.PlaySound(delayedSound.Sound, AudioTags.Sound, looping: false, isEffect: false, priority: AudioPriority.Shot);
                _delayedSounds.RemoveAt(i);
            }
        }
    }
}
