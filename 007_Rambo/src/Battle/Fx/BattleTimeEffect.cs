/*
 * Base for effects that run for a set time after an optional delay. Init reads the delay and
 * duration in milliseconds from the data provider and gathers the particle components. StartEffect
 * turns on emission and fires the delayed start. It also ends emission early enough for particles
 * to fade, and it deactivates the object once delay plus duration has passed. Coroutines on this
 * object stop when StopEffect deactivates it, so pending timers are dropped. Update drives an
 * optional progress bar with the share of the duration that remains.
 */
using System.Collections;
using evtedor.battle;
using Rambo.Common;
using Rambo.Fx;
using UnityEngine;
using haxe.root;

namespace Rambo.Battle.Fx
{
    public abstract class BattleTimeEffect : LocationEffect
    {
        [SerializeField]
        private BattleProgressEffect _progressEffect = null!;

        protected float _timeToDie = 0;
        private float _startDelay = 0;

        private ParticleSystem[] _particles = new ParticleSystem[0];
        private MeshParticlesAnimator[] _meshParticles = new MeshParticlesAnimator[0];
        private float _startTime;
        private float _duration;

        protected abstract string DefId { get; }

        public override void Init(State state, Array args, IFxDataProvider fxDataProvider)
        {
            base.Init(state, args, fxDataProvider);
            // A progress bar not set in the inspector is looked up among the children; it can stay
            // null, which Update and OnEffectStarted allow.
            if (_progressEffect == null)
            {
                _progressEffect = GetComponentInChildren<BattleProgressEffect>();
            }

            _particles = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            _meshParticles = gameObject.GetComponentsInChildren<MeshParticlesAnimator>(true);

            _duration = fxDataProvider.getDuration();

            _duration /= 1000.0f;

            _startTime = Time.time;

            // Example: a delay of 1000 and a duration of 5000 give _startDelay 1, _duration 5 and
            // _timeToDie 6 seconds.
            _startDelay = (float) fxDataProvider.getDelay() / 1000.0f;

            // проигрываем, пока хвост затухает
            _timeToDie = _duration + _startDelay;
        }

        public override void StartEffect()
        {
            // The base class would shake the camera at once. The flag is cleared around
            // base.StartEffect and then restored, so the shake happens in OnEffectStarted after
            // the delay.
            var cameraShake = _cameraShake;
            _cameraShake = false;

            base.StartEffect();

            _cameraShake = cameraShake;

            gameObject.SetActive(true);

            // запускаем анимацию при появлении партиклов
            foreach (var particles in _meshParticles)
            {
                particles.BeginAnimation();
            }

            foreach (var particles in _particles)
            {
                var emission = particles.emission;
                emission.enabled = true;
            }

            if (_startDelay > 0)
            {
                StartCoroutine(WaitAndStart(_startDelay));
            }
            else
            {
                OnEffectStarted();
            }

            // A duration of zero or less ends the effect at once, after the start sound and any
            // undelayed OnEffectStarted.
            if (_duration <= 0)
            {
                StopEffect();
            }
            else
            {
                if (_timeToDie > 0)
                {
                    foreach (var particles in _meshParticles)
                    {
                        // Mesh particles end their animation one second before removal; when
                        // _timeToDie is 1 or less, they keep running until the object turns off.
                        if (_timeToDie > 1)
                        {
                            StartCoroutine(StopEmission(particles, _timeToDie - 1));
                        }
                    }

                    foreach (var particle in _particles)
                    {
                        // Each particle system stops emitting one maximum start lifetime before
                        // removal, so its last particles can die out by then. With _timeToDie 6
                        // and a lifetime of 2, emission stops at 4 seconds.
                        if (_timeToDie > particle.main.startLifetime.constantMax)
                        {
                            StartCoroutine(StopEmission(particle, _timeToDie - particle.main.startLifetime.constantMax));
                        }
                    }

                    StartCoroutine(WaitAndRemove(_timeToDie));
                }
            }
        }

        private IEnumerator StopEmission(ParticleSystem particles, float delay)
        {
            yield return new WaitForSeconds(delay);
            var emission = particles.emission;
            emission.enabled = false;
        }

        private IEnumerator StopEmission(MeshParticlesAnimator meshParticles, float delay)
        {
            yield return new WaitForSeconds(delay);
            meshParticles.EndAnimation();
        }

        public override void StopEffect()
        {
            base.StopEffect();
            OnEffectStopped();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Complete once the object is inactive, which StopEffect ensures.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return !gameObject.activeSelf;
            }
        }

        IEnumerator WaitAndStart(float delay)
        {
            yield return new WaitForSeconds(delay);
            OnEffectStarted();
        }

        IEnumerator WaitAndRemove(float delay)
        {
            yield return new WaitForSeconds(delay);
            StopEffect();
        }

        protected virtual void OnEffectStarted()
        {
            if (_cameraShake)
            {
                CameraManager.Instance.ActiveCamera.GetComponent<CameraShake>().BeginShake();
            }

            if (_progressEffect != null)
            {
                _progressEffect.gameObject.SetActive(true);
            }

            PlaySound(SoundType.StartAfferDelay);
        }

        protected virtual void OnEffectStopped()
        {
        }

        /// <summary>
        /// Elapsed fraction of the duration, counted from the end of the delay; it is negative
        /// while the delay runs and above 1 after the duration.
        /// </summary>
        protected float Progress
        {
            get
            {
                return (Time.time - (_startDelay + _startTime)) / _duration;
            }
        }

        protected virtual void Update()
        {
            if (_progressEffect == null)
            {
                return;
            }

            // The bar shows what remains, so 2 seconds into a 5 second duration gives 0.6. It is
            // hidden once the duration is over, and nothing changes during the delay or while the
            // bar is inactive.
            float progress = (Time.time - (_startDelay + _startTime)) / _duration;
            if (progress > 0f && _progressEffect.gameObject.activeSelf)
            {
                if (progress < 1f)
                {
                    _progressEffect.SetProgress(1f - progress);
                }
                else
                {
                    _progressEffect.gameObject.SetActive(false);
                }
            }
        }
    }
}
