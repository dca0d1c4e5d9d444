/*
 * Tank view whose attack shows a damage or a healing projectile depending on the target, and which
 * runs a unit-spawning sequence. SpawnUnits starts the Spawning coroutine when spawning turns on.
 * The coroutine turns toward the target, waits one second and plays Open. It then waits until
 * spawning is switched off, plays Close, and clears the flags in the Close callback. While those
 * flags are set, Update only moves and faces the movement direction instead of running the base
 * update.
 */
using System.Collections;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class ArmoredCarView : TankView
    {
        [SerializeField] private LocationProjectileType _damageProjectileType;
        [SerializeField] private LocationProjectileType _healingProjectileType;

        private bool _isSpawning;
        private bool _isSpawnUnits;

        private MultitypeAttackVisualizer _multitypeAttackVisualizer;

        protected override IAttackVisualizer AttackVisualizer
        {
            get
            {
                // Built on first access from all AttackVisualizer components on this object.
                if (_multitypeAttackVisualizer == null)
                    _multitypeAttackVisualizer = new MultitypeAttackVisualizer(GetComponents<AttackVisualizer>());
                return _multitypeAttackVisualizer;
            }
        }

        private IEnumerator Spawning()
        {
            LookToTarget = true;
            _isSpawnUnits = true;
            yield return new WaitForSeconds(1f);
            SwitchAnimation(AnimationType.Open);

            while (_isSpawning)
                yield return null;

            SwitchAnimation(AnimationType.Close, _ =>
            {
                LookToTarget = false;
                _isSpawnUnits = false;
            });
        }

        private void SwitchEffect(bool isEnemy)
        {
            // Reads the field directly, so the AttackVisualizer getter must have run once before a
            // target is set.
            _multitypeAttackVisualizer.ProjectileType = isEnemy ? _damageProjectileType : _healingProjectileType;
        }

        public override void SetTarget(Transform target, bool movingTarget)
        {
            var unit = target.GetComponent<UnitView>();
            // A target without a UnitView, or one that is not an attacker, gets the damage
            // projectile; an attacker unit gets the healing one.
            SwitchEffect(unit == null || !unit.IsAttacker);
            base.SetTarget(target, movingTarget);
        }

        public override void Update()
        {
            if (_isSpawnUnits)
            {
                Move(Time.deltaTime);
                if (_lookAtController != null)
                    _lookAtController.LookAt(transform.position + MoveDirection);
            }
            else
                base.Update();
        }

        public override void SpawnUnits(GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            base.SpawnUnits(effectPrefab, extraMaterial, apply);

            // Only the change from not spawning to spawning starts the coroutine, so repeated
            // calls with apply true start it only once.
            if (!_isSpawning && apply)
                StartCoroutine(Spawning());

            // Setting this to false ends the coroutine's wait loop, which then plays Close.
            _isSpawning = apply;
        }
    }
}
