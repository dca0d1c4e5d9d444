/*
 * Flies a plane across the location and drops projectiles on target points. Init reads target
 * positions and their hit times from args and schedules one coroutine per target, which spawns a
 * projectile at _projectilesPoint and launches it toward the target. StartEffect plays the plane
 * animation facing left. Update calls StopEffect once the animation has finished, which hides the
 * plane, returns it to its start position and deactivates the effect.
 */
using System.Collections;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class BattleNapalmPlaneEffect : LocationEffect
    {
        private const int _projectileDelay = 800; // время прохождения снаряда от самолета до земли

        [SerializeField]
        private Animation _animation;

        [SerializeField]
        private Transform _projectilesPoint;

        [SerializeField]
        private GameObject _projectilePrefab;

        private Vector3 _deployDirection;
        private Vector3 _initPlanePos;
        private bool _stopped;

        public override void Init(State state, haxe.root.Array args, IFxDataProvider fxDataProvider)
        {
            // Starting stopped keeps Update from calling StopEffect before StartEffect runs.
            _stopped = true;
            gameObject.SetActive(true);
            int visualszeStartTime = fxDataProvider.getDelay();
            _deployDirection = Vector3.left;
            haxe.root.Array targetsArray = null;
            if (args.length > 0)
            {
                targetsArray = args[0] as haxe.root.Array;
            }

            haxe.root.Array timingArray = null;
            if (args.length > 1)
            {
                timingArray = args[1] as haxe.root.Array;
            }

            for (int i = 0; i < targetsArray.length; ++i)
            {
                var target = targetsArray[i] as Vec2f;
                int time = (int)timingArray[i];
                // One eighth of the time from the visual start to the hit.
                int targetFlyDelay = (time - visualszeStartTime) / 8;

                if (target != null)
                {
                    // Spawn wait plus flight time add up to the hit time: delay 1000 and time 2600
                    // give a fly delay of 200, a spawn after 0.4 s and a flight of 2200, landing
                    // 2.6 s after Init.
                    StartCoroutine(CreateProjectile((visualszeStartTime + targetFlyDelay - _projectileDelay) / 1000f, _projectileDelay + time - visualszeStartTime - targetFlyDelay, new Vector3((float)target.x, 0f, (float)target.y)));
                }
            }
        }

        private IEnumerator CreateProjectile(float delay, int projectileDelay, Vector3 target)
        {
            yield return new WaitForSeconds(delay);

            var projectileObject = _projectilePrefab.InstantiateInParent<ProjectileObject>(transform, false);
            if (projectileObject != null)
            {
                projectileObject.gameObject.SetActive(true);
                // The drop point's position is read at spawn time, not at Init.
                projectileObject.transform.position = _projectilesPoint.position;
                projectileObject.Init(_projectilesPoint.position, target, projectileDelay);
                projectileObject.Launch();
            }
        }

        public override void StartEffect()
        {
            _stopped = false;

            base.StartEffect();

            gameObject.SetActive(true);

            transform.rotation = Quaternion.LookRotation(_deployDirection);
            // Remembered so StopEffect can return the animated plane to where it started.
            _initPlanePos = _animation.transform.position;
            _animation.gameObject.SetActive(true);
            _animation.Play();
        }

        private void Update()
        {
            // Waits while stopped or while the plane animation plays; the first frame after it
            // ends calls StopEffect.
            if (_stopped || _animation.isPlaying) {
                return;
            }

            StopEffect();
        }

        public override void StopEffect () {
            _stopped = true;
            _animation.gameObject.SetActive(false);
            _animation.transform.position = _initPlanePos;

            gameObject.SetActive(false);
        }
    }
}
