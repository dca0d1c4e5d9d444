/*
 * Tracks individual particles of one ParticleSystem by writing a unique running id into each
 * emitted particle's start color. Emit returns that color as a handle, and SetParticlePosition
 * queues a position for a handle. Update writes each queued position onto the particles with that
 * start color and then clears the queue, so a caller must set the position again every frame to
 * keep a particle following it.
 */
using System.Collections.Generic;
using UnityEngine;
using Elravan.Log;

namespace Rambo.Battle
{
    public class ProjectileParticleSystem : MonoBehaviour
    {
        private ParticleSystem _particleSystem;
        private uint _currentId;

        /// <summary>
        /// Positions queued since the last Update, keyed by the color id.
        /// </summary>
        private Dictionary<Color32, Vector3> _particlePositions = new Dictionary<Color32, Vector3>();

        private void Awake()
        {
            _currentId = 0;

            if (GetComponent<ParticleSystem>() != null)
            {
                _particleSystem = GetComponent<ParticleSystem>();
            }
            else
            {
                Tracer.LogError("ParticleSystem should be defined", Elravan.Log.TagType.Battle);
            }
        }

        public Color32 Emit(ParticleSystem.EmitParams emitParams)
        {
            UpdateCurrentUniqueId();
            // Overwrites any start color the caller passed, since the color serves as the id.
            emitParams.startColor = UintToColor32(_currentId);

            _particleSystem.Emit(emitParams, 1);

            return emitParams.startColor;
        }

        public Color32 Emit(Vector3 startPos, Vector3 velocity, float size, float lifetime)
        {
            UpdateCurrentUniqueId();

            var emitParams = new ParticleSystem.EmitParams
            {
                startLifetime = lifetime,
                startSize = size,
                position = startPos,
                velocity = velocity,
                startColor = UintToColor32(_currentId)
            };

            _particleSystem.Emit(emitParams, 1);

            return emitParams.startColor;
        }

        private void UpdateCurrentUniqueId()
        {
            // Ids count up from 1, and after uint.MaxValue the counter wraps to 0.
            if (_currentId < uint.MaxValue)
            {
                _currentId++;
            }
            else
            {
                _currentId = 0;
            }
        }

        private Color32 UintToColor32(uint id)
        {
            // Spreads the four bytes of the id over the channels, with the high byte in alpha:
            // 0x01020304 gives a=1, r=2, g=3, b=4.
            var a = (byte) (id >> 24);
            var r = (byte) (id >> 16);
            var g = (byte) (id >> 8);
            var b = (byte) (id >> 0);

            return new Color32(r, g, b, a);
        }

        public void SetParticlePosition(Color32 colorId, Vector3 position)
        {
            _particlePositions[colorId] = position;
        }

        private void Update()
        {
            if (_particlePositions.Count > 0)
            {
                // On each frame with a queued position, copies all live particles, replaces the
                // positions of those whose start color matches, and writes them back.
                var particles = new ParticleSystem.Particle[_particleSystem.particleCount];

                _particleSystem.GetParticles(particles);

                for (var i = 0; i < particles.Length; i++)
                {
                    // Particles with no queued position keep the position the system gave them.
                    if (_particlePositions.ContainsKey(particles[i].startColor))
                    {
                        particles[i].position = _particlePositions[particles[i].startColor];
                    }
                }

                _particleSystem.SetParticles(particles, particles.Length);
                _particlePositions.Clear();
            }
        }
    }
}
