using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Emits mesh particles from its particle system while the animation runs: up to the spawn
    /// rate per second, scaled by the max spawn value (an effect's density). Done comes when the
    /// emission has ended and the last particle is gone.
    /// </summary>
    public class MeshParticlesAnimator : EffectMeshAnimator
    {
        [SerializeField]
        private ParticleSystem _particles;
        [SerializeField]
        private float _spawnRate = 10f;

        private float _maxSpawnValue = 1f;
        private float _toSpawn;
        private bool _emitting;
        private bool _running;

        public void SetMaxSpawnPropertyValue(float value)
        {
            _maxSpawnValue = value;
        }

        public override void BeginAnimation()
        {
            _toSpawn = 0f;
            _emitting = true;
            _running = true;
        }

        public override void EndAnimation()
        {
            _emitting = false;
        }

        private void Update()
        {
            if (!_running)
                return;

            if (_emitting)
            {
                _toSpawn += _spawnRate * _maxSpawnValue * Time.deltaTime;
                var count = (int) _toSpawn;
                if (count > 0)
                {
                    _particles.Emit(new ParticleSystem.EmitParams { position = transform.position }, count);
                    _toSpawn -= count;
                }
            }
            else if (_particles.particleCount == 0)
            {
                _running = false;
                Done();
            }
        }
    }
}
