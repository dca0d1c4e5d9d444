/*
 * Defense item that carries a soldier unit on its rotation point. Init in the "idle" state loads a
 * soldier prefab (the battle variant when battle is true) and attaches it; any other state removes
 * the soldier. Targets, shots and effect materials are passed on to the soldier's UnitView. The
 * soldier's animator follows the local island camera's low-detail switch while the soldier exists.
 * With no target, RotateGun picks random look points and Update turns the tower toward them.
 */
using System;
using System.Collections;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class SniperTower : DefenseMapItem
    {
        [SerializeField]
        private PrefabName _solderPrefab;
        [SerializeField]
        private AnimationType _soldierDefaultAnimation = AnimationType.FirePrepare;

        [SerializeField]
        private PrefabName _battleSolderPrefab;
        
        private AttackVisualizer _solderAttackVisualizer;

        private GameObject _soldier;
        private UnitView _solderView;
        private Vector3 _curLookToPosition;
        /// <summary>
        /// Set when RotateGun picks an idle look point and cleared once a target is present, so
        /// Update only idles between targets.
        /// </summary>
        private bool _mustUpdateCurLookToPosition = false;
        private IResource<GameObject> _resource;

        public string BattleUnitPrefabId
        {
            get { return _battleSolderPrefab.Name; }
        }

        public override void Init(
            LocationEffectManager effectManager,
            Rambo.Fx.HealthBar healthBar,
            evtedor.battle.MapObjectDef def,
            int level,
            string stateId,
            bool battle = false)
        {
            base.Init(effectManager, healthBar, def, level, stateId, battle);

            // The asset is requested with CreateSoldier as its callback; the resource handle is
            // kept until that runs so OnDestroy can dispose a load that has not finished.
            if (stateId == "idle")
            {
                _resource = ResourceStorage.Instance.Get<GameObject>(battle ? BattleUnitPrefabId : _solderPrefab.Name);
                _resource.GetAsset(CreateSoldier);
            }
            else
            {
                DestroySoldier();
            }
        }

        public override void SetTarget(Transform target)
        {
            base.SetTarget(target);
            if (_solderView != null)
            {
                _solderView.SetTarget(target, true);
            }
        }

        /// <summary>
        /// Unsubscribes the animator from the camera's low-detail event before dropping the
        /// soldier, so the camera stops calling into it; with no soldier it only clears the fields.
        /// </summary>
        private void DestroySoldier()
        {
            if (_solderView != null && _solderView.Animator != null && CameraManager.Instance != null)
            {
                var cam = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.LocalIsland);
                cam.SwithToLow -= _solderView.Animator.SwitchToLow;
            }

            if (_soldier != null)
            {
                Destroy(_soldier);
            }

            _soldier = null;
            _solderView = null;
            _solderAttackVisualizer = null;
        }

        private void CreateSoldier(GameObject prefab)
        {
            // The callback may arrive after this tower was destroyed; Unity's destroyed-object
            // check then returns without creating anything.
            if (!this) return;

            if (prefab == null) throw new ArgumentNullException("prefab");

            // An existing soldier is removed first, so repeated idle inits leave only one.
            DestroySoldier();

            _soldier = Instantiate(prefab, _lookAtController.RotationPoint.transform.position, Quaternion.identity);
            // With the handle cleared, OnDestroy does not dispose a load that has already
            // completed.
            _resource = null;

            if (_soldier == null) throw new Exception("Could not instantiate soldier from prefab");

            _soldier.transform.parent = _lookAtController.RotationPoint.transform;
            _solderView = _soldier.GetComponent<UnitView>();

            _solderAttackVisualizer = _soldier.GetComponent<AttackVisualizer>();

            // A prefab without a UnitView stays attached but gets no init, camera hookup or
            // default animation.
            if (_solderView == null)
            {
                return;
            }
                
            _solderView.Init(_effectManager, null, -1, -1, false, false);
            // The soldier starts looking along +X from its own position.
            _solderView.SetInitLookAtPoint(_solderView.transform.position + Vector3.right);

            if (_solderView.Animator != null && CameraManager.Instance != null)
            {
                var cam = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.LocalIsland);
                // Matches the camera's current detail level now, then follows later switches.
                _solderView.Animator.SwitchToLow(!cam.IsHiLod);
                cam.SwithToLow += _solderView.Animator.SwitchToLow;
                _solderView.SwitchAnimation(_soldierDefaultAnimation);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestroySoldier();
            if (_resource != null)
            {
                _resource.Dispose();
            }
            _resource = null;
        }

        public override void MakeShot(GameObject target, LocationEffectDamageType type, int hitDelay)
        {

            // Aims from the soldier's effect point toward the target collider's center and passes
            // the surface hit point to the Vector3 overload, which hands it to the soldier; a miss
            // fires nothing.
            if (_targetCollider != null && _solderAttackVisualizer != null)
            {
                RaycastHit outHit;
                var dir = _targetCollider.bounds.center -  _solderAttackVisualizer.EffectPos;
                dir = dir.normalized;
                var ray = new Ray(_solderAttackVisualizer.EffectPos, dir);
                if (_targetCollider.Raycast(ray, out outHit, Mathf.Infinity))
                MakeShot(outHit.point, type, hitDelay);
            }
            else
            {
                Tracer.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
            }
        }
        
        public override void MakeShot(Vector3 pos, LocationEffectDamageType type, int hitDelay)
        {
            // With no soldier the shot is dropped and the base shot is not called.
            if (_solderView != null)
            {
                _solderView.MakeShot(pos, type, hitDelay);
            }
        }

        protected override void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material material, bool apply)
        {
            if (_solderView != null)
            {
                // Effect materials are applied to the soldier as well as to the tower.
                _solderView.UseExtraMaterial(material, apply);
            }
            base.ApplyEffect(ref target, effectPrefab, material, apply);
        }

        public override void Dead(bool playSound = true)
        {
            // The tower is destroyed through the base method, then the soldier and its camera
            // subscription are removed right away.
            base.Dead(playSound);
            DestroySoldier();
        }

        /// <summary>
        /// With no target, looks at a random point between the edges, or within ±25 on X and Z,
        /// then re-arms itself. With a target it waits until the target is lost, then re-arms.
        /// </summary>
        protected override IEnumerator RotateGun(float delay)
        {
            yield return new WaitForSeconds(delay);
            // A locked rotation ends this run without re-arming.
            if (IsRotationLocked) yield break;
            if (_target == null)
            {
                if (_leftEdge != null && _rightEdge != null)
                {
                    var distVec = _leftEdge.Value - _rightEdge.Value;
                    // Picks a point on the segment from the right edge toward the left edge; for
                    // example, with edges 10 apart and a random 4, the point lies 4 units from the
                    // right edge.
                    _curLookToPosition = _rightEdge.Value + distVec.normalized * UnityEngine.Random.Range(0f, distVec.magnitude);
                }
                else
                {
                    _curLookToPosition =
                        new Vector3(UnityEngine.Random.Range(-25f, 25f), 0, UnityEngine.Random.Range(-25f, 25f));
                }
                _mustUpdateCurLookToPosition = true;
                this.StartCoroutine(RotateGun(UnityEngine.Random.Range(_minRotateDelay, _maxRotateDelay)));
            }
            else
            {
                _mustUpdateCurLookToPosition = false;
                // Polls once per frame until the target is cleared.
                while (_target != null)
                    yield return null;
                this.StartCoroutine(RotateGun(UnityEngine.Random.Range(_minRotateDelay, _maxRotateDelay)));
            }
        }

        public override void Update()
        {
            base.Update();
            // Turns toward the idle point only between targets, after base.Update has run.
            if (_target == null && _lookAtController != null && _mustUpdateCurLookToPosition)
            {
                _lookAtController.LookAt(_curLookToPosition);
            }
        }
    }
}
